/*
 * Defines a data-access proxy that either talks to a database directly or goes through a web
 * endpoint, runs queries and stored procedures, and moves files on a remote store. The two Init
 * methods pick the route, and CloseConnectionProxy releases it.
 */
using System.Data;
using Melralia.Common.Util;

namespace Melralia.Common.Forms
{
	public enum DatabaseCallType
	{
		Direct = 0,
		Remoting = 1,
		WebService = 2
	}

	/// <summary>
	/// Values start at 0, unlike EnumDbType where MSSQL is 1, so a number from one enum does not
	/// mean the same engine in the other.
	/// </summary>
	public enum DatabaseType
	{
		MSSQL = 0,
		ORACLE = 1
	}

	public interface IConnectionProxy
	{
		#region 프록시 초기화 관련

		void InitConnectionWebProxy( string ip, string certPath );
		void InitConnectionDBProxy( DatabaseType dbType, string connectionString );
		void CloseConnectionProxy();

		#endregion

		#region Invoke, DataSet, DataTable, SP 관련

		object Invoke( string[] sQuerys );
		object Invoke( string sQuery );
		object Invoke( string sProcedureName, object[] oParam );
		object Invoke( string[] sProcedureNames, object[] oParams );
		/// <summary>
		/// Targets a method by assembly, type and method name strings, passing param as its
		/// arguments.
		/// </summary>
		object Invoke( string assemblyName, string classType, string methodName, object[] param );

	    ResultData Save( SpInfo si );
	    ResultData[] Save( SpInfoCollection spCollection );

		DataSet FillDataSet( SpInfoCollection spCollection );
		DataSet FillDataSet( string query );
		DataTable FillDataTable( string query );

		/// <summary>
		/// Shares the FillDataSet name but returns ResultData rather than a DataSet.
		/// </summary>
		ResultData FillDataSet( string spName, object[] paras );
		ResultData FillDataTable( SpInfo si );
        ResultData ExecSp(string spname, object[] parameters);

		//Excute Scalar에 대한 추가
        object ExecuteScalar(SpInfo si);
        object ExecuteScalar(string query);

		#endregion

		#region FTP 관련

		bool UploadFile(string fulllPathLocalFileName);
		bool UploadFile(string fulllPathLocalFileName, string remoteSaveFileName);

		bool DownloadFile(string sSaveDir, string remoteFileName);
		bool DownloadFile(string sSaveDir, string remoteFileName, string localSaveFileName);

		void RenameFile( string remoteFileName, string renameFileName );
		void DeleteFile(string remoteFileName);
		void CopyFile(string sourceFileName, string destFileName, bool overwrite);
		void StopFile();

		string[] GetFileList(string searchPath);
		long GetFileSize( string filename );
		bool IsExistFile(string filename);

		#endregion FTP 관련

        #region Event 처리
        /// <summary>
        /// Typed with BackgroundWorker's progress and completion delegates.
        /// </summary>
        event System.ComponentModel.ProgressChangedEventHandler FileDataProgressChanged;
        event System.ComponentModel.RunWorkerCompletedEventHandler FileDataProgressCompleted;
        #endregion
    }
}
