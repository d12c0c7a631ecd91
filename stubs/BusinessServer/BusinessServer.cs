// Stand-in for the business server (not the real one): the server side a ZenroBex client talks to.
// An HTTP remoting channel on 127.0.0.1 whose first sink inflates each request body, then
// ZenroBex's server providers, then the binary formatter; it hosts TextService.
using System;
using System.Collections;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using ZenroBex;

namespace BusinessServer
{
    /// <summary>
    /// The hosted object: reverses the words of a text.
    /// </summary>
    public class TextService : MarshalByRefObject
    {
        public string ReverseWords(string text)
        {
            string[] words = text.Split(' ');
            Array.Reverse(words);
            return string.Join(" ", words);
        }
    }

    public static class Host
    {
        /// <summary>
        /// Requests inflated, and those of them marked X-Compress: yes.
        /// </summary>
        public static int InflatedRequests, MarkedRequests;

        /// <summary>
        /// Registers the channel on 127.0.0.1:port and TextService at http://127.0.0.1:port/TextService.
        /// </summary>
        public static void Start(int port)
        {
            IServerChannelSinkProvider formatter = new BinaryServerFormatterSinkProvider();
            IServerChannelSinkProvider serverFormatter = new SelnezaServerFormatterSinkProvider();
            serverFormatter.Next = formatter;
            IServerChannelSinkProvider serverChannel = new SelnezaServerChannelSinkProvider(null, null);
            serverChannel.Next = serverFormatter;
            InflatingSinkProvider inflating = new InflatingSinkProvider();
            inflating.Next = serverChannel;

            Hashtable properties = new Hashtable();
            properties["name"] = "BusinessServer";
            properties["port"] = port;
            properties["bindTo"] = "127.0.0.1";
            properties["machineName"] = "127.0.0.1";
            ChannelServices.RegisterChannel(new HttpServerChannel(properties, inflating), false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(TextService), "TextService", WellKnownObjectMode.SingleCall);
        }

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8085;
            Start(port);
            Console.WriteLine("BusinessServer stand-in: http://127.0.0.1:{0}/TextService", port);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    class InflatingSinkProvider : IServerChannelSinkProvider
    {
        public IServerChannelSinkProvider Next { get; set; }

        public IServerChannelSink CreateSink(IChannelReceiver channel)
        {
            return new InflatingSink(Next.CreateSink(channel));
        }

        public void GetChannelData(IChannelDataStore channelData)
        {
        }
    }

    /// <summary>
    /// Inflates every request body; deflates the reply and marks it when the request was marked.
    /// </summary>
    class InflatingSink : BaseChannelSinkWithProperties, IServerChannelSink
    {
        readonly IServerChannelSink _next;

        public InflatingSink(IServerChannelSink next)
        {
            _next = next;
        }

        public IServerChannelSink NextChannelSink
        {
            get { return _next; }
        }

        public ServerProcessing ProcessMessage(IServerChannelSinkStack sinkStack, IMessage requestMsg, ITransportHeaders requestHeaders, Stream requestStream,
            out IMessage responseMsg, out ITransportHeaders responseHeaders, out Stream responseStream)
        {
            bool marked = "yes".Equals(requestHeaders["X-Compress"]);
            requestStream = ZenroBexHelper.Stream2MemStream(ZenroBexHelper.GetUncompressedStreamCopy(requestStream));
            Interlocked.Increment(ref Host.InflatedRequests);
            if (marked)
                Interlocked.Increment(ref Host.MarkedRequests);
            ServerProcessing processing = _next.ProcessMessage(sinkStack, requestMsg, requestHeaders, requestStream, out responseMsg, out responseHeaders, out responseStream);
            if (marked && processing == ServerProcessing.Complete)
            {
                responseStream = ZenroBexHelper.GetCompressedStreamCopy(responseStream);
                responseHeaders["X-Compress"] = "yes";
            }
            return processing;
        }

        public void AsyncProcessResponse(IServerResponseChannelSinkStack sinkStack, object state, IMessage msg, ITransportHeaders headers, Stream stream)
        {
            sinkStack.AsyncProcessResponse(msg, headers, stream);
        }

        public Stream GetResponseStream(IServerResponseChannelSinkStack sinkStack, object state, IMessage msg, ITransportHeaders headers)
        {
            return null;
        }
    }
}
