/*
 * Creates SelnezaServerFormatterSink instances in front of the sink the next provider builds; both
 * constructors ignore their arguments and GetChannelData adds nothing.
 */
using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using ZenroBex.IO;

namespace ZenroBex
{
	public class SelnezaServerFormatterSinkProvider : IServerChannelSinkProvider
	{
		private IServerChannelSinkProvider m_next = null;
		
		public SelnezaServerFormatterSinkProvider()
		{
		}

		public SelnezaServerFormatterSinkProvider(IDictionary dict, ICollection col)
		{
		}

		public void GetChannelData(IChannelDataStore channelData)
		{
		}

		public IServerChannelSink CreateSink(IChannelReceiver channel)
		{
			try
			{
				// We are not a terminating sink, so we must delegate to the next sink
				IServerChannelSink next = null;
				// With no next provider, the sink is built with a null next sink.
				if(m_next != null)
				{
					next = m_next.CreateSink(channel);
					// A null from the next provider ends creation with null, so no sink is built
					// over a missing chain.
					if(next == null)
					{
						return null;
					}
				}

				return new SelnezaServerFormatterSink(next);
			}
			catch(Exception ex)
			{
				FileIO.Write("SelnezaServerFormatterSinkProvider => CreateSink => " + ex.ToString());
				throw new Exception("Exception is occurred at CreateSink in SelnezaServerFormatterSinkProvider", ex);


			}
		}

		public IServerChannelSinkProvider Next
		{
			get { return m_next; }
			set { m_next = value; }
		}	
	}
}
