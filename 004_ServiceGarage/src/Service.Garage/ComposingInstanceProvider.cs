/*
 * Creates service instances for WCF by reflection and fills their imports from a container tied to
 * the instance context. GetInstance adds a fresh ServiceComposer to the context before
 * constructing the object, because adding it calls Attach, which builds the container.
 * ReleaseInstance removes the composer, which calls Detach and disposes the container, then
 * disposes the instance if it is disposable.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;

namespace Lib.Global
{
    /// <summary>
    /// WCF instance provider for composition container
    /// </summary>
    public class ComposingInstanceProvider: IInstanceProvider
    {
        #region Fields

        private Type serviceType;

        #endregion

        #region Constructors

        public ComposingInstanceProvider(Type serviceType)
        {
            this.serviceType = serviceType;
        }

        #endregion

        #region Methods

        public object GetInstance(InstanceContext instanceContext)
        {
            return GetInstance(instanceContext, null);
        }

        public object GetInstance(InstanceContext instanceContext, Message message)
        {
            ServiceComposer composer = new ServiceComposer();
            instanceContext.Extensions.Add(composer);

            // The service type needs a public parameterless constructor; otherwise Activator
            // throws here.
            object service = Activator.CreateInstance(serviceType);
            composer.Compose(service);

            return service;
        }

        public void ReleaseInstance(InstanceContext instanceContext, object instance)
        {
            ServiceComposer composer = instanceContext.Extensions.Find<ServiceComposer>();
            if (composer != null)
                instanceContext.Extensions.Remove(composer);

            if (instance is IDisposable)
                ((IDisposable)instance).Dispose();
        }

        #endregion
    }
}
