/*
 * Acts as a pass-through server sink for .NET Remoting. ProcessMessage pushes this sink on the
 * stack and hands the request to the next sink, and AsyncProcessResponse later passes the reply on
 * through the stack. Errors are written with FileIO.Write and rethrown, wrapped with the original
 * as inner exception.
 */
using System;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using ICSharpCode.SharpZipLib;
using ZenroBex.IO;

namespace ZenroBex
{
	/// <summary>
	/// Server sink that forwards every call and reply to the next sink unchanged; it never alters
	/// the stream.
	/// </summary>
	public class SelnezaServerChannelSink : BaseChannelSinkWithProperties, IServerChannelSink
	{
		/// <summary>
		/// Set once in the constructor, then used by ProcessMessage and NextChannelSink.
		/// </summary>
		IServerChannelSink _nextSink;

		public SelnezaServerChannelSink(IServerChannelSink next)
		{
			
			try
			{
				_nextSink = next;
			}
			catch(Exception ex)
			{
				FileIO.Write("SelnezaServerChannelSink => SelnezaServerChannelSink => " + ex.ToString());
                throw new Exception("Exception is occurred at Stream2MemStream in SelnezaServerChannelSink", ex);
			}
		}

		public IServerChannelSink NextChannelSink 
		{
			get
			{
				return _nextSink;
			}
		}

		public void AsyncProcessResponse(IServerResponseChannelSinkStack sinkStack, 
			object state, 
			IMessage msg, 
			ITransportHeaders headers, 
			Stream stream) 
		{
			
			try
			{
				// Lets the stack carry on with the sinks above this one, passing msg, headers and
				// stream as received.
				sinkStack.AsyncProcessResponse(msg, headers, stream);
			}
			catch(Exception ex)
			{
				FileIO.Write("SelnezaServerChannelSink => AsyncProcessResponse => " + ex.ToString());
                throw new Exception("Exception is occurred at AsyncProcessResponse in SelnezaServerChannelSink", ex);
			}
		}

		public Stream GetResponseStream(IServerResponseChannelSinkStack sinkStack, 
			object state, 
			IMessage msg, 
			ITransportHeaders headers)
		{
			// Null means this sink offers no stream of its own for the reply.
			return null;
		}

		public ServerProcessing ProcessMessage(IServerChannelSinkStack sinkStack, 
			IMessage requestMsg, 
			ITransportHeaders requestHeaders, 
			Stream requestStream, 
			out IMessage responseMsg, 
			out ITransportHeaders responseHeaders, 
			out Stream responseStream) 
		{
			responseMsg = null;
			responseHeaders = null;
			responseStream = null;
			// The next sink's result replaces this default, and the catch rethrows, so this
			// default is never returned.
			ServerProcessing srvProc = ServerProcessing.OneWay;
			try
			{
				bool bZipRequest = false;

				// Registers this sink so the stack calls AsyncProcessResponse on it for an
				// asynchronous reply; false is the state handed back then.
				sinkStack.Push(this, bZipRequest);

				// Do Next Sink
				srvProc = _nextSink.ProcessMessage(sinkStack, 
					requestMsg, requestHeaders, requestStream, out responseMsg, out responseHeaders, out responseStream);
			}
			catch(Exception ex)
			{
				FileIO.Write("SelnezaServerChannelSink => ProcessMessage => " + ex.ToString());
                throw new Exception("Exception is occurred at ProcessMessage in SelnezaServerChannelSink", ex);
			}

			return srvProc;
		}
	}
}
