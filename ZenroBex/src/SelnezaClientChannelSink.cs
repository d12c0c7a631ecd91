/*
 * Compresses remoting request bodies on the client side and inflates replies, as one link in a
 * chain of client channel sinks. The provider builds the rest of the chain first and passes its
 * head in. Each request goes to _nextSink with its body swapped for a deflated copy and X-Compress
 * set to yes. Replies carrying that header are wrapped in an inflating stream, and the synchronous
 * path also buffers the whole reply in memory. Failures are written to the log through
 * FileIO.Write and rethrown wrapped, with the original as the inner exception.
 */
using System;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization.Formatters.Soap;
using ZenroBex.IO;

namespace ZenroBex
{
	/// <summary>
	/// Client stage that deflates request bodies, marks requests with X-Compress and inflates
	/// replies that carry that header.
	/// </summary>
	public class SelnezaClientChannelSink : BaseChannelSinkWithProperties, IMessageSink, IClientChannelSink
	{
		/// <summary>
		/// Head of the remaining chain, set once by the constructor and used by every request
		/// method.
		/// </summary>
		IClientChannelSink _nextSink;
		
		public SelnezaClientChannelSink(IClientChannelSink next)
		{
			try
			{
				_nextSink = next;
			}
			catch(Exception ex)
			{
				FileIO.Write("SelnezaClientChannelSink => SelnezaClientChannelSink Construct => " + ex.ToString());
				throw new Exception("Exception is occurred at SelnezaClientChannelSink in SelnezaClientChannelSink", ex);
			}
		}

		public IClientChannelSink NextChannelSink 
		{ 
			get	{ return _nextSink;	} 
		}
	
		public IMessageSink NextSink
		{
			get
			{
				IMessageSink retVal = null;
				try
				{
					// Walks the chain from _nextSink and returns the first sink that also
					// implements IMessageSink, or null when the chain ends without one.
					IClientChannelSink sink = _nextSink;
					while(sink != null)
					{
						if (sink is IMessageSink)
						{
							retVal = (IMessageSink)sink;
							break;
						}
						
						sink = sink.NextChannelSink;
					}
				}
				catch(Exception ex)
				{
					FileIO.Write("SelnezaClientChannelSink => NextSink => " + ex.ToString());
					throw new Exception("Exception is occurred at NextSink in SelnezaClientChannelSink", ex);
				}

				return retVal; 
			} 
		}

		public IMessageCtrl AsyncProcessMessage(IMessage msg, IMessageSink replySink)
		{
			try
			{
				// Message-level calls skip the transport sinks between here and the first
				// IMessageSink found by NextSink.
				return NextSink.AsyncProcessMessage(msg, replySink);
			}
			catch (Exception ex)
			{
				FileIO.Write("SelnezaClientChannelSink => AsyncProcessMessage => " + ex.ToString());
				throw new Exception("Exception is occurred at AsyncProcessMessage in SelnezaClientChannelSink", ex);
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
				FileIO.Write("SelnezaClientChannelSink => SyncProcessMessage => " + ex.ToString());
				throw new Exception("Exception is occurred at SyncProcessMessage in SelnezaClientChannelSink", ex);
			}
		}

		
		public void AsyncProcessRequest(IClientChannelSinkStack sinkStack,
			IMessage msg,
			ITransportHeaders headers,
			Stream stream)
		{
			try
			{
				// The header goes out with the request, so the far end learns the body is
				// deflated.
				headers["X-Compress"] = "yes";
				// The copy is a MemoryStream rewound to 0, so the next sink reads the deflated
				// bytes from the start.
				stream = ZenroBexHelper.GetCompressedStreamCopy(stream);
				// Pushing this sink with null state makes the stack route the reply back to
				// AsyncProcessResponse below.
				sinkStack.Push(this, null);
				_nextSink.AsyncProcessRequest(sinkStack, msg, headers, stream);
			}
			catch (Exception ex)
			{
				FileIO.Write("SelnezaClientChannelSink => AsyncProcessRequest => " + ex.ToString());
				throw new Exception("Exception is occurred at AsyncProcessRequest in SelnezaClientChannelSink", ex);
			}
		}
		
	
		public void AsyncProcessResponse(IClientResponseChannelSinkStack sinkStack,
			Object state,
			ITransportHeaders headers,
			Stream stream)
		{	
			try
			{
				// A missing header gives null, and any value but yes leaves the stream as it is.
				String checkHeader = (String) headers["X-Compress"];
				if(checkHeader != null)
					if(checkHeader == "yes")
						stream = ZenroBexHelper.GetUncompressedStreamCopy(stream);
				
				// The inflating wrapper is passed on as is; unlike ProcessMessage, the async reply
				// is not copied into memory.
				sinkStack.AsyncProcessResponse(headers, stream);
			}
			catch (Exception ex)
			{
				FileIO.Write("SelnezaClientChannelSink => AsyncProcessResponse => " + ex.ToString());
				throw new Exception("Exception is occurred at AsyncProcessResponse in SelnezaClientChannelSink", ex);
			}
		}
		
		
		public System.IO.Stream GetRequestStream(IMessage msg, ITransportHeaders headers)
		{
			// Passes the request straight through, with no compression and no header.
			return _nextSink.GetRequestStream(msg, headers);
		}	
		
		
		public void ProcessMessage(IMessage msg,
			ITransportHeaders requestHeaders,
			Stream requestStream,
			out ITransportHeaders responseHeaders,
			out Stream responseStream)
		{
			responseHeaders = null;
			responseStream = null;
			try
			{
				// Marks the request as carrying a deflated body, as the async path does.
				requestHeaders["X-Compress"] = "yes";
				requestStream = ZenroBexHelper.GetCompressedStreamCopy(requestStream);
		 		
				_nextSink.ProcessMessage(msg, requestHeaders, requestStream, out responseHeaders, out responseStream);

				// A reply marked the same way comes back deflated, as on the async path.
				if((String) responseHeaders["X-Compress"] == "yes")
					responseStream = ZenroBexHelper.GetUncompressedStreamCopy(responseStream);

				// Cannot Support seeking 에러
				// The reply handed back is the whole response buffered in memory, rewound to 0.
				responseStream = ZenroBexHelper.Stream2MemStream(responseStream);
			}
			catch (Exception ex)
			{	
				FileIO.Write("SelnezaClientChannelSink => ProcessMessage => " + ex.ToString());
				throw new Exception("Exception is occurred at ProcessMessage in SelnezaClientChannelSink", ex);
			}
		}
	}
}
