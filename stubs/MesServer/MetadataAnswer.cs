// Part of the middleware server stand-in (see Program.cs): the metadata endpoint <Svc>/mex.
// Mono's own metadata publishing (ServiceMetadataBehavior, mex, ?wsdl) is broken, so this answers
// the WS-MetadataExchange Get itself with the WSDL that WsdlExporter makes for one endpoint.
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Threading.Tasks;
using System.Xml;

namespace MesServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class MetadataAnswer : IMetadataExchange
    {
        private const string GetResponseAction = "http://schemas.xmlsoap.org/ws/2004/09/transfer/GetResponse";

        private readonly MetadataSet _metadata;

        public MetadataAnswer(ServiceEndpoint endpoint)
        {
            WsdlExporter exporter = new WsdlExporter();
            exporter.ExportEndpoint(endpoint);
            _metadata = exporter.GetGeneratedMetadata();
        }

        public Message Get(Message request)
        {
            return Message.CreateMessage(request.Version, GetResponseAction, new MetadataWriter(_metadata));
        }

        public IAsyncResult BeginGet(Message request, AsyncCallback callback, object state)
        {
            TaskCompletionSource<Message> done = new TaskCompletionSource<Message>(state);
            done.SetResult(Get(request));
            if (callback != null)
            {
                callback(done.Task);
            }
            return done.Task;
        }

        public Message EndGet(IAsyncResult result)
        {
            return ((Task<Message>)result).Result;
        }

        /// <summary>
        /// Writes the metadata set as the body of the Get response.
        /// </summary>
        private class MetadataWriter : BodyWriter
        {
            private readonly MetadataSet _metadata;

            public MetadataWriter(MetadataSet metadata) : base(true)
            {
                _metadata = metadata;
            }

            protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
            {
                _metadata.WriteTo(writer);
            }
        }
    }
}
