/*
 * MEF-exported WCF proxy whose Invoke property exposes the ILogicService channel for calls.
 */
using System.ComponentModel.Composition;
using System.ServiceModel;
using LogicService.Contract;

namespace ConsoleClient
{
    [Export]
    public class LogicServiceClient : ClientBase<ILogicService>
    {
        public virtual ILogicService Invoke => Channel;
    }
}
