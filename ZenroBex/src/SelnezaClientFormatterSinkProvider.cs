/*
 * Creates SelnezaClientFormatterSink instances in front of whatever sink the next provider builds;
 * both constructors ignore their arguments.
 */
using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using ZenroBex.IO;

namespace ZenroBex
{
	public class SelnezaClientFormatterSinkProvider : IClientFormatterSinkProvider
	{
		private IClientChannelSinkProvider m_next = null;
		
		public SelnezaClientFormatterSinkProvider()
		{
		}

		public SelnezaClientFormatterSinkProvider(IDictionary inDic, ICollection col)
		{
		}

		public IClientChannelSink CreateSink(IChannelSender channel, String url, Object remoteChannelData)
		{
			try
			{
				// Request는 체인으로 연결되지 않으므로, 연결이 끊긴
				// 체인이 생성되지 않도록 하기 위해 Checking이 필요함
				IClientChannelSink next = null; 
				// With no next provider, the sink is built with a null next sink.
				if(m_next != null)
				{
					next = m_next.CreateSink(channel, url,
						remoteChannelData);
        				// A null from the next provider ends creation with null, so no sink is
        				// built over a missing chain.
        				if(next == null)
						return null;
        			}
				return new SelnezaClientFormatterSink(next);
			} 
			catch(Exception ex)
			{
				FileIO.Write("SelnezaClientFormatterSinkProvider => CreateSink => " + ex.ToString());
				throw new Exception("Exception is occurred at CreateSink in SelnezaClientFormatterSinkProvider", ex);

			}
		}

		public IClientChannelSinkProvider Next
		{
			// Set during chain setup and read only by CreateSink.
			get { return m_next;  }
			set { m_next = value; }
		}	
	}
}
