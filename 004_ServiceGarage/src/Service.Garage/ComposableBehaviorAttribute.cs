/*
 * Whether applied as an attribute on a service class or through the configuration element, this
 * behavior gives every endpoint dispatcher on the host a ComposingInstanceProvider for the host's
 * service type, so each service instance is created and composed by that provider. The
 * binding-parameter and validation hooks do nothing.
 */
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Lib.Global
{
    /// <summary>
    /// WCF service behavior attribute that composes service instances through the composition container.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ComposableBehaviorAttribute : Attribute, IServiceBehavior
    {
        #region IServiceBehavior Members

        void IServiceBehavior.AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        void IServiceBehavior.ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            // Read from the host's own description rather than the serviceDescription argument.
            var serviceType = serviceHostBase.Description.ServiceType;
            foreach (ChannelDispatcher channel in serviceHostBase.ChannelDispatchers)
            {
                foreach (EndpointDispatcher endpoint in channel.Endpoints)
                {
                    // Each endpoint gets its own provider object, but all of them create the same
                    // service type.
                    endpoint.DispatchRuntime.InstanceProvider = new ComposingInstanceProvider(serviceType);
                }
            }
        }

        void IServiceBehavior.Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }

        #endregion
    }
}
