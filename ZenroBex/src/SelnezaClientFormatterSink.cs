/*
 * Adds the IClientFormatterSink role to SelnezaClientSink, which supplies every member by
 * forwarding to the next sink.
 */
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting;
using ZenroBex.IO;

namespace ZenroBex
{
	internal class SelnezaClientFormatterSink: SelnezaClientSink, IClientFormatterSink
	{

		public SelnezaClientFormatterSink(IClientChannelSink nextSink):base(nextSink){}	

		
	}
}
