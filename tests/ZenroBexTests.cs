/*
 * Tests ZenroBex sinks in two ways. The first is end to end: a remoting HTTP client channel with
 * the Selneza providers calls a Host started on a free loopback port, and the tests read counters
 * that Host keeps. The second drives the server formatter sink alone, with a fake next sink and a
 * sink stack that record what the sink does. Service is created once when the class loads, so
 * every test shares that Host and channel registration. The counter checks therefore compare
 * before and after values, not absolute totals.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Messaging;
using System.Text;
using BusinessServer;
using ZenroBex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ZenroBex's client and server providers in a real HTTP channel pair on loopback, with the
    /// business server stand-in inflating the requests.
    /// </summary>
    public class ZenroBexTests
    {
        /// <summary>
        /// Matches the remote ReverseWords signature so that BeginInvoke and EndInvoke can run the
        /// remote call asynchronously.
        /// </summary>
        delegate string ReverseWords(string text);

        /// <summary>
        /// The static initializer runs Connect once, before the first test that touches Service.
        /// </summary>
        static readonly TextService Service = Connect();

        static TextService Connect()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Host.Start(port);

            // The client chain runs in this order: the Selneza formatter provider, then the binary
            // formatter, then the Selneza channel sink provider.
            IClientChannelSinkProvider formatter = new SelnezaClientFormatterSinkProvider();
            formatter.Next = new BinaryClientFormatterSinkProvider();
            formatter.Next.Next = new SelnezaClientChannelSinkProvider(null, null);
            // The false argument registers the channel without requesting security.
            ChannelServices.RegisterChannel(new HttpClientChannel("ZenroBex", formatter), false);
            // Returns a proxy for the URL, and nothing is sent until the first method call.
            return (TextService)Activator.GetObject(typeof(TextService), string.Format("http://127.0.0.1:{0}/TextService", port));
        }

        [Fact]
        public void SyncCallArrivesDeflatedAndMarkedAndItsDeflatedReplyInflated()
        {
            // Snapshots the counters so that only this call's effect is measured, whatever earlier
            // tests did.
            int inflated = Host.InflatedRequests, marked = Host.MarkedRequests;
            // Reversing word order turns "a b c" into "c b a".
            Assert.Equal("c b a", Service.ReverseWords("a b c"));
            Assert.Equal(inflated + 1, Host.InflatedRequests);
            Assert.Equal(marked + 1, Host.MarkedRequests);
        }

        [Fact]
        public void AsyncCallIsMarkedAndItsDeflatedReplyInflated()
        {
            int marked = Host.MarkedRequests;
            ReverseWords call = Service.ReverseWords;
            // Uses non-ASCII text, so the round trip also checks that the UTF-8 text survives.
            // Reversing its two words gives the expected reply.
            Assert.Equal("비동기 호출", call.EndInvoke(call.BeginInvoke("호출 비동기", null, null)));
            Assert.Equal(marked + 1, Host.MarkedRequests);
        }

        [Fact]
        public void HelperRoundTripsAndRewindsMemoryCopy()
        {
            // "0,1,…,2999" is highly repetitive, so a working compressor must produce fewer bytes
            // than the input.
            byte[] data = Encoding.UTF8.GetBytes(string.Join(",", Enumerable.Range(0, 3000)));
            Stream compressed = ZenroBexHelper.GetCompressedStreamCopy(new MemoryStream(data));
            Assert.Equal(0, compressed.Position);
            Assert.True(compressed.Length < data.Length);
            // Both the compressed copy and the inflated memory copy must come back positioned at
            // 0, or the reads and assertions would start mid-stream.
            MemoryStream copy = (MemoryStream)ZenroBexHelper.Stream2MemStream(ZenroBexHelper.GetUncompressedStreamCopy(compressed));
            Assert.Equal(0, copy.Position);
            Assert.Equal(data, copy.ToArray());
        }

        /// <summary>
        /// Serves as both provider and sink: CreateSink returns itself, and ProcessMessage returns
        /// the configured Processing value with null outputs.
        /// </summary>
        class Next : IServerChannelSinkProvider, IServerChannelSink
        {
            public ServerProcessing Processing;
            IServerChannelSinkProvider IServerChannelSinkProvider.Next { get; set; }
            public IServerChannelSink CreateSink(IChannelReceiver channel) { return this; }
            public void GetChannelData(IChannelDataStore channelData) { }
            public IServerChannelSink NextChannelSink { get { return null; } }
            public IDictionary Properties { get { return null; } }
            public void AsyncProcessResponse(IServerResponseChannelSinkStack sinkStack, object state, IMessage msg, ITransportHeaders headers, Stream stream) { }
            public Stream GetResponseStream(IServerResponseChannelSinkStack sinkStack, object state, IMessage msg, ITransportHeaders headers) { return null; }

            public ServerProcessing ProcessMessage(IServerChannelSinkStack sinkStack, IMessage requestMsg, ITransportHeaders requestHeaders, Stream requestStream,
                out IMessage responseMsg, out ITransportHeaders responseHeaders, out Stream responseStream)
            {
                responseMsg = null;
                responseHeaders = null;
                responseStream = null;
                // -1 is not a defined ServerProcessing value, so here it signals that the call
                // should fail.
                if (Processing == (ServerProcessing)(-1))
                    throw new InvalidOperationException("next sink failed");
                return Processing;
            }
        }

        /// <summary>
        /// Records what a sink does with the stack.
        /// </summary>
        class Stack : IServerChannelSinkStack
        {
            /// <summary>
            /// Each recorded call name is followed by a space, so the order can be compared as one
            /// string.
            /// </summary>
            public string Calls = string.Empty;
            public void Push(IServerChannelSink sink, object state) { Calls += "Push "; }
            public object Pop(IServerChannelSink sink) { Calls += "Pop "; return null; }
            public void Store(IServerChannelSink sink, object state) { Calls += "Store "; }
            public void StoreAndDispatch(IServerChannelSink sink, object state) { Calls += "StoreAndDispatch "; }
            public void ServerCallback(IAsyncResult ar) { }
            public void AsyncProcessResponse(IMessage msg, ITransportHeaders headers, Stream stream) { }
            public Stream GetResponseStream(IMessage msg, ITransportHeaders headers) { return null; }
        }

        /// <summary>
        /// Runs one ProcessMessage with a null message, empty headers and Stream.Null, then returns
        /// the stack calls the sink made.
        /// </summary>
        static string Process(ServerProcessing processing)
        {
            SelnezaServerFormatterSinkProvider provider = new SelnezaServerFormatterSinkProvider();
            provider.Next = new Next { Processing = processing };
            Stack stack = new Stack();
            IMessage msg;
            ITransportHeaders headers;
            Stream stream;
            provider.CreateSink(null).ProcessMessage(stack, null, new TransportHeaders(), Stream.Null, out msg, out headers, out stream);
            return stack.Calls;
        }

        [Fact]
        public void ServerFormatterSinkPopsOnCompleteAndOneWayAndStoresOnAsync()
        {
            // Complete and OneWay must undo the push with Pop. Async must Store instead, which
            // leaves the sink on the stack for the later response.
            Assert.Equal("Push Pop ", Process(ServerProcessing.Complete));
            Assert.Equal("Push Pop ", Process(ServerProcessing.OneWay));
            Assert.Equal("Push Store ", Process(ServerProcessing.Async));
        }

        [Fact]
        public void FailingNextSinkIsLoggedAndRethrownWrapped()
        {
            // Assert.Throws<Exception> passes only when the thrown type is exactly Exception, so
            // the wrapper type is checked too.
            Exception error = Assert.Throws<Exception>(() => Process((ServerProcessing)(-1)));
            Assert.Equal("Exception is occurred at ProcessMessage in SelnezaServerFormatterSink", error.Message);
            Assert.Equal("next sink failed", error.InnerException.Message);
            // The log file name begins with the current local date as eight digits in year, month,
            // day order, followed by "_Sink.log".
            string log = File.ReadAllText(@"C:\ERPU_SinkLog\" + DateTime.Now.ToString("yyyyMMdd") + "_Sink.log");
            Assert.Contains("SelnezaServerFormatterSink => ProcessMessage => System.InvalidOperationException: next sink failed", log);
        }
    }
}
