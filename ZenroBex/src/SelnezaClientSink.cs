/*
 * Pass-through client sink that forwards every call to the next sink without changing the message,
 * headers or streams. Message-level calls go to the first sink in the chain that is an
 * IMessageSink, found by NextSink. Channel-level calls go to m_nextSink directly. Failures are
 * logged through FileIO.Write and rethrown wrapped, with the original as the inner exception.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting;
using ZenroBex.IO;

namespace ZenroBex
{
	internal class SelnezaClientSink: IMessageSink, IClientChannelSink
	{
		private IClientChannelSink m_nextSink;
		/// <summary>
		/// Empty table created by the constructor and handed out by Properties; nothing here reads
		/// it.
		/// </summary>
		private Hashtable m_prop;

		public SelnezaClientSink(IClientChannelSink nextSink)
		{
			try
			{
				m_prop = new Hashtable();
				m_nextSink = nextSink;
			}
			catch(Exception ex)
			{
				FileIO.Write("SelnezaClientSink => SelnezaClientSink => " + ex.ToString());
				throw new Exception("Exception is occurred at SelnezaClientSink in SelnezaClientSink", ex);	
			}
		}
		#region IMessageSink Members
		public IMessageCtrl AsyncProcessMessage(IMessage msg, IMessageSink replySink)
		{
			// No catch here: failures pass up unlogged and unwrapped, and a null NextSink raises
			// NullReferenceException.
			return NextSink.AsyncProcessMessage(msg, replySink);
		}
		
		public IMessageSink NextSink
		{
			get
			{
				try
				{
					IMessageSink retVal = null;
					// Walks the chain from m_nextSink, returning the first sink that is also an
					// IMessageSink, or null when the chain ends without one.
					IClientChannelSink sink = m_nextSink;
					while(sink != null)
					{
						if(sink is IMessageSink)
						{
							retVal = (IMessageSink)sink;
							break;
						}
							
						sink = sink.NextChannelSink;
					}
					return retVal;
				}
				catch(Exception ex)
				{
					FileIO.Write("SelnezaClientSink => NextSink => " + ex.ToString());
					throw new Exception("Exception is occurred at NextSink in SelnezaClientSink", ex);	
				}
				
			}
		}
		#endregion IMessageSink Members

		#region IClientChannelSink Members
		public void AsyncProcessRequest(
			IClientChannelSinkStack sinkStack, 
			IMessage msg, 
			ITransportHeaders hdrs, 
			Stream stream)
		{
			try
			{	
				// This sink is not pushed onto sinkStack, so the reply does not come back through
				// AsyncProcessResponse here.
				m_nextSink.AsyncProcessRequest(sinkStack, msg, hdrs, stream);
 			}
			catch(Exception ex)
			{
				FileIO.Write("SelnezaClientSink => AsyncProcessRequest => " + ex.ToString());
				throw new Exception("Exception is occurred at AsyncProcessRequest in SelnezaClientSink", ex);	

			}
		}
		
		public void AsyncProcessResponse(
			IClientResponseChannelSinkStack sinkStack, 
			object state, 
			ITransportHeaders hdrs, 
			Stream stream)
		{
			try
			{
				// Forwards to the next sink with the same arguments; sinkStack is only passed
				// along.
				m_nextSink.AsyncProcessResponse(sinkStack, state, hdrs, stream);
			}
			catch(Exception ex)
			{
				FileIO.Write("SelnezaClientSink => AsyncProcessResponse => " + ex.ToString());
				throw new Exception("Exception is occurred at AsyncProcessResponse in SelnezaClientSink", ex);	
			}
		}
		

		public IMessage SyncProcessMessage(IMessage msg)
		{
			try
			{
				return NextSink.SyncProcessMessage(msg);
			}
			catch (Exception ex)
			{
				FileIO.Write("SelnezaClientSink => SyncProcessMessage => " + ex.ToString());

				throw new Exception("Exception is occurred at SyncProcessMessage in SelnezaClientSink", ex);	
			}
		}
		
		#region Stream-related methods
		public Stream GetRequestStream(IMessage msg, ITransportHeaders hdrs)
		{
			try
			{
				return m_nextSink.GetRequestStream(msg, hdrs);
			}
			catch(Exception ex)
			{
				FileIO.Write("SelnezaClientSink => GetRequestStream => " + ex.ToString());

				throw new Exception("Exception is occurred at GetRequestStream in SelnezaClientSink", ex);	
			}
		}
		public void ProcessMessage(
			IMessage msg, 
			ITransportHeaders reqHdrs, 
			Stream reqStream, 
			out ITransportHeaders resHdrs, 
			out Stream resStream)
		{
			// The outs start null and take whatever the next sink returns.
			resHdrs = null;
			resStream = null;
			try
			{
				m_nextSink.ProcessMessage(msg, reqHdrs, reqStream, out resHdrs, out resStream);
			}
			catch(Exception ex)
			{
				FileIO.Write("SelnezaClientSink => ProcessMessage => " + ex.ToString());

				throw new Exception("Exception is occurred at ProcessMessage in SelnezaClientSink", ex);	
			}
		}
		#endregion //Stream-related methods

		public IDictionary Properties 
		{ 
			get 
			{ 
				return m_prop; 
			} 
		}

		
		/// <summary>
		/// Exposes the chain head so sinks in front of this one can walk through it.
		/// </summary>
		public IClientChannelSink NextChannelSink 
		{ 
			get 
			{ 
				return m_nextSink; 
			} 
		}
		#endregion //IClientChannelSink Members	
	}
}
