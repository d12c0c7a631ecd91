/*
 * Sets up a database connection over remoting by filling a DataHelperContext with fixed server
 * settings and the application's startup folder, then passing it to DataHelperManager.Initialize.
 * This instance is registered as the observer. Disconnecting does nothing and reports success.
 */
namespace SqlConverter.DBConnection
{
	using System;
	using System.Diagnostics;
	using System.Windows.Forms;
	using Melralia.BravoVex.Erpu.ConnectLib;

	internal class RemotingConnection : DBConnection, IDataObserver
	{
		public RemotingConnection(String connectionString)
			: base(connectionString)
		{
		}

		public override bool ConnectDatabase()
		{
			try
			{
				DataHelperContext dataHelperCtx = new DataHelperContext();

				// The server entries are hard-coded, so pointing at another server means editing
				// these three lines.
				dataHelperCtx.Dictionary.Add("BusinessServer", "http://203.0.113.10/ERP-U");
				dataHelperCtx.Dictionary.Add("AssemblyServer", "http://203.0.113.10/ERP-U");
				dataHelperCtx.Dictionary.Add("ServerKey", "DZSQL");

				dataHelperCtx.DatabaseCallType = "Remoting";
				dataHelperCtx.StartupPath = Application.StartupPath;

				// Passes this instance as the observer, but its ConnectionStart and ConnectionEnd
				// callbacks are empty.
				DataHelperManager.Initialize(dataHelperCtx, this);

				return true;
			}
			catch (System.Exception ex)
			{
				// Any failure, including one thrown by Initialize, goes only to debug output and
				// is reported as false.
				System.Diagnostics.Debug.Write(ex.ToString());

				return false;
			}

		}

		public override bool DisconnectDatabase()
		{
			try
			{
				return true;
			}
			catch
			{
				return false;
			}

		}

		public void ConnectionEnd()
		{
		}

		public void ConnectionStart()
		{
		}
	}
}
