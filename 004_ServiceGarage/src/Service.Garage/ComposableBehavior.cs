/*
 * Lets WCF configuration attach the composing service behavior, and holds the shared MEF catalog
 * that every per-instance container is built from. The catalog is built lazily under a lock on
 * first read from the directory in DirectoryPath, so that path must be set before that read;
 * assigning DefaultCatalog replaces the catalog used by containers created afterwards.
 */
using System;
using System.ComponentModel.Composition.Hosting;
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
        /// <summary>
        /// Read only when the catalog is built, so changing it later has no effect unless
        /// DefaultCatalog is first set back to null.
        /// </summary>
        public static string DirectoryPath = ".\\bin";
    
        private static object _syncRoot = new object();
        
        private static AggregateCatalog defaultCatalog;

        public static AggregateCatalog DefaultCatalog
        {
            get
            {
                lock (_syncRoot)
                {
                    if (defaultCatalog == null)
                    {
                        defaultCatalog = new AggregateCatalog();
                        defaultCatalog.Catalogs.Add(new DirectoryCatalog(DirectoryPath));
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
