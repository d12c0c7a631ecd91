/*
 * Adds a sink to the server chain: CreateSink asks the next provider for its sink first and wraps
 * it in a SelnezaServerChannelSink.
 */
using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using ZenroBex.IO;

namespace ZenroBex
{
	public class SelnezaServerChannelSinkProvider : IServerChannelSinkProvider
	{
		private IServerChannelSinkProvider _nextProvider;
	
		/// <summary>
		/// Both arguments are ignored.
		/// </summary>
		public SelnezaServerChannelSinkProvider(IDictionary properties, ICollection providerData)
		{
		}
		
	
		public IServerChannelSinkProvider Next 
		{ 
			get { return _nextProvider; }
			set { _nextProvider = value; }
		}
		
		public IServerChannelSink CreateSink(IChannelReceiver channel)
		{
			try
			{
				// A null _nextProvider fails here and is logged and rethrown wrapped.
				IServerChannelSink next = _nextProvider.CreateSink(channel);
				return new SelnezaServerChannelSink(next);
			}
			catch(Exception ex)
			{
				FileIO.Write("SelnezaServerChannelSinkProvider => CreateSink => " + ex.ToString());
				throw new Exception("Exception is occurred at CreateSink in SelnezaServerChannelSinkProvider", ex);
			}
		}
		/// <summary>
		/// Adds nothing to the channel data.
		/// </summary>
		public void GetChannelData(IChannelDataStore channelData)
		{
		}

	}
}
