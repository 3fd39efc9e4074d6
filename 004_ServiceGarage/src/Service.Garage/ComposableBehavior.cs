using System;
using System.ServiceModel.Configuration;

namespace Lib.Global
{
    public sealed class ComposableBehavior : BehaviorExtensionElement
    {
        #region Properties

        public override Type BehaviorType
        {
            get { return typeof(ComposableBehaviorAttribute); }
        }

        #endregion

        #region Methods

        protected override object CreateBehavior()
        {
            return new ComposableBehaviorAttribute();
        }

        #endregion
    }

    public static class Settings
    { 
        public static string DirectoryPath = ".\\bin";
    
        private static object _syncRoot = new object();
        
        private static System.ComponentModel.Composition.Hosting.AggregateCatalog defaultCatalog;

        public static System.ComponentModel.Composition.Hosting.AggregateCatalog DefaultCatalog
        {
            get
            {
                lock (_syncRoot)
                {
                    if (defaultCatalog == null)
                    {
                        defaultCatalog = new System.ComponentModel.Composition.Hosting.AggregateCatalog();
                        defaultCatalog.Catalogs.Add(new System.ComponentModel.Composition.Hosting.DirectoryCatalog(DirectoryPath));
                    }
                    return defaultCatalog;
                }
            }
            set
            {
                lock (_syncRoot)
                {
                    defaultCatalog = value;
                }
            }
        }
    }
}
