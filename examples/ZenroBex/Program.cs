/*
 * Links a client sink chain: the Selneza formatter provider, the binary formatter, then the
 * Selneza channel provider. It registers that chain on an HTTP client channel and calls the remote
 * TextService's ReverseWords twice, once directly and once through a delegate's BeginInvoke and
 * EndInvoke.
 */
using System;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using BusinessServer;
using ZenroBex;

namespace ZenroBexExample
{
    /// <summary>
    /// ZenroBexExample.exe PORT TEXT: calls the business server's TextService through ZenroBex's
    /// client sinks, once synchronously and once asynchronously.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Matches ReverseWords' signature so the remote method can be bound to a delegate and run
        /// asynchronously.
        /// </summary>
        delegate string ReverseWords(string text);

        static void Main(string[] args)
        {
            IClientChannelSinkProvider formatter = new SelnezaClientFormatterSinkProvider();
            formatter.Next = new BinaryClientFormatterSinkProvider();
            formatter.Next.Next = new SelnezaClientChannelSinkProvider(null, null);
            // The providers must be linked before registration, because the channel builds its
            // sinks from this chain; false turns off channel security.
            ChannelServices.RegisterChannel(new HttpClientChannel("ZenroBex", formatter), false);

            TextService service = (TextService)Activator.GetObject(typeof(TextService), string.Format("http://127.0.0.1:{0}/TextService", args[0]));
            Console.WriteLine("sync:  " + service.ReverseWords(args[1]));

            ReverseWords call = service.ReverseWords;
            IAsyncResult result = call.BeginInvoke(args[1], null, null);
            // EndInvoke blocks until the call completes, so "async" always prints after "sync";
            // with TEXT "one two three" both lines read "three two one".
            Console.WriteLine("async: " + call.EndInvoke(result));
        }
    }
}
