/*
 * Server sink that passes each request to the next sink and keeps itself on the sink stack for as
 * long as a reply may still arrive. ProcessMessage pushes it, then pops it for Complete and OneWay
 * results or stores it for Async. In the Async case the stack later calls AsyncProcessResponse,
 * which hands the reply on unchanged.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Metadata;
using System.Runtime.Remoting.Proxies;
using System.Security;
using System.Security.Principal;
using System.Security.Permissions;
using ZenroBex.IO;

namespace ZenroBex
{
	internal class SelnezaServerFormatterSink: IServerChannelSink
	{
		private IServerChannelSink m_nextSink;
		/// <summary>
		/// Never assigned, so Properties returns null.
		/// </summary>
		private Hashtable m_prop;

		#region SelnezaServerFormatterSink Constructors
		public SelnezaServerFormatterSink(IServerChannelSink nextSink)
		{
			m_nextSink = nextSink;
		}
		#endregion //SelnezaServerFormatterSink Constructors

		
		#region SelnezaServerFormatterSink Methods


		public ServerProcessing ProcessMessage(
			IServerChannelSinkStack sinkStack, 
            IMessage reqMsg, 
            ITransportHeaders reqHdrs, 
            Stream reqStream, 
            out IMessage resMsg, 
            out ITransportHeaders resHdrs, 
            out Stream resStream)
		{
			ServerProcessing retVal;
			try
			{
				// The push must come before the call so that this sink is on the stack when the
				// next sink returns Async.
				sinkStack.Push(this, null);
				
				retVal = m_nextSink.ProcessMessage(
					sinkStack, reqMsg, reqHdrs,
					reqStream, out resMsg, out resHdrs,
					out resStream);

				switch (retVal)
				{
					case ServerProcessing.Complete:
						sinkStack.Pop(this);
						break;
					case ServerProcessing.Async:
						// Storing instead of popping keeps this sink for the later asynchronous
						// reply.
						sinkStack.Store(this, null);
						break;
					case ServerProcessing.OneWay:
						sinkStack.Pop(this);
						break;
				}
        		}
			catch(Exception ex)
			{
				FileIO.Write("SelnezaServerFormatterSink => ProcessMessage => " + ex.ToString());
				throw new Exception("Exception is occurred at ProcessMessage in SelnezaServerFormatterSink", ex);
			}
		
			return retVal;
        }
		
		public void AsyncProcessResponse(
			IServerResponseChannelSinkStack sinkStack,
			object state,
			IMessage msg,
			ITransportHeaders hdrs,
			Stream stream)
		{
			try
			{
				sinkStack.AsyncProcessResponse(msg, hdrs,
					stream);
			}
			catch(Exception ex)
			{
				FileIO.Write("SelnezaServerFormatterSink => AsyncProcessResponse => " + ex.ToString());
				throw new Exception("Exception is occurred at AsyncProcessResponse in SelnezaServerFormatterSink", ex);
			}
		}

		
		public Stream GetResponseStream(
			IServerResponseChannelSinkStack sinkStack,
			object state,
			IMessage msg,
			ITransportHeaders hdrs)
		{
			// Null supplies no stream, so the caller creates its own.
			return null;
		}
		
		
		public IServerChannelSink NextChannelSink
		{ 
			get { return m_nextSink; } 
		}
		
		public IDictionary Properties 
		{ 
			get { return m_prop; } 
		}

		#endregion //SelnezaServerFormatterSink Methods
	}
}
