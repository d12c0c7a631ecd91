/*
 * Configures DataHelperManager for the Direct call type with a connection string and registers
 * itself as the observer that prints ConnectionStart and ConnectionEnd. It then lists the names of
 * the stored procedures in sysobjects and prints their count through a scalar query.
 */
using System;
using System.Data;
using Melralia.BravoVex.Erpu.ConnectLib;

namespace ConnectLibExample
{
    /// <summary>
    /// DataHelperManager over the "Direct" plug-in beside this program, against the SQL Server stand-in.
    /// </summary>
    class Program : IDataObserver
    {
        public void ConnectionStart()
        {
            Console.WriteLine("ConnectionStart");
        }

        public void ConnectionEnd()
        {
            Console.WriteLine("ConnectionEnd");
        }

        static void Main(string[] args)
        {
            DataHelperContext context = new DataHelperContext();
            context.DatabaseCallType = "Direct";
            context.StartupPath = AppDomain.CurrentDomain.BaseDirectory;
            // A connection string given as the first argument replaces the built-in one.
            context.Dictionary["ConnectionString"] = args.Length > 0 ? args[0] : "Data Source=127.0.0.1;User ID=SYVALOR;Password=YOUR_PASSWORD;Initial Catalog=SYVALOR";
            DataHelperManager.Initialize(context, new Program());

            DataTable procedures = DataHelperManager.GetDataTable("SELECT O.name FROM sysobjects O WHERE O.type = 'P'");
            foreach (DataRow row in procedures.Rows)
                Console.WriteLine(row["name"]);
            // Uses the same type 'P' filter as the listing above, so the count matches the number
            // of names printed unless procedures change in between.
            Console.WriteLine("count: " + DataHelperManager.ExecuteScalar("SELECT COUNT(O.name) FROM sysobjects O WHERE O.type = 'P'"));
        }
    }
}
