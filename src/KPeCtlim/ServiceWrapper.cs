using System.ServiceModel;

namespace KactusDiscovery
{
    public class ServiceWrapper<T>
    {
        private ChannelFactory<T> factory;

        public ServiceWrapper(string servidor, string puerto)
        {
            factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.Transport), new EndpointAddress("net.tcp://" + servidor + ":" + puerto + "/"));
        }

        public T Channel
        {
            // Every read creates a new channel; nothing here reuses or closes them.
            get { return factory.CreateChannel(); }
        }
    }
}
