/*
 * Builds the client compression sink: CreateSink asks the next provider for the rest of the chain,
 * then puts a SelnezaClientChannelSink in front of it.
 */
using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using ZenroBex.IO;

namespace ZenroBex
{
	public class SelnezaClientChannelSinkProvider : IClientChannelSinkProvider
	{
		
		private IClientChannelSinkProvider _nextProvider;

		
		/// <summary>
		/// Both arguments are ignored; the sink takes no settings.
		/// </summary>
		public SelnezaClientChannelSinkProvider(IDictionary properties, ICollection providerData)
		{
		}
		
		public IClientChannelSinkProvider Next 
		{
			get { return _nextProvider; }
			set { _nextProvider = value; }
		}	
		
		public IClientChannelSink CreateSink(IChannelSender channel, string url, object remoteChannelData)
		{
			try
			{
				// A null _nextProvider fails here and is logged and rethrown wrapped.
				IClientChannelSink next = _nextProvider.CreateSink(channel, url, remoteChannelData);
				return new SelnezaClientChannelSink(next);
			}
			catch(Exception ex)
			{
				FileIO.Write("SelnezaClientChannelSinkProvider => CreateSink => " + ex.ToString());
				throw new Exception("Exception is occurred at CreateSink in SelnezaClientChannelSinkProvider", ex);

			}
		}
	}
}
