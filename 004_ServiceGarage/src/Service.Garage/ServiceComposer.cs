/*
 * Gives each WCF instance context its own MEF container over the shared Settings.DefaultCatalog.
 * The container is created when the extension is attached and disposed when it is detached.
 * Compose works only while attached, because the container is null at other times. Current looks
 * up the extension for the running operation, so it works only inside a service call.
 */
using System;
using System.ServiceModel;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition;

namespace Lib.Global
{
    /// <summary>
    /// WCF instance context extension holding a composition container per service instance
    /// </summary>
    public class ServiceComposer : IExtension<InstanceContext>
    {
        #region Fields

        // Composition container per service instance
        private CompositionContainer compositionContainer;

        #endregion

        #region Properties

        public static ServiceComposer Current
        {
            get { return OperationContext.Current.InstanceContext.Extensions.Find<ServiceComposer>(); }
        }

        #endregion

        #region Methods

        public void Compose(Object obj)
        {
            compositionContainer.ComposeParts(obj);
        }

        #endregion

        #region IExtension<InstanceContext> Members

        void IExtension<InstanceContext>.Attach(InstanceContext owner)
        {
            // Create composition container
            compositionContainer = new CompositionContainer(Settings.DefaultCatalog);
            // Exports the container itself, so composed parts can import it and create further
            // parts from the same container.
            compositionContainer.ComposeExportedValue(compositionContainer);
        }

        void IExtension<InstanceContext>.Detach(InstanceContext owner)
        {
            if (compositionContainer != null)
            {
                compositionContainer.Dispose();
                compositionContainer = null;
            }
        }
        #endregion
    }
}
