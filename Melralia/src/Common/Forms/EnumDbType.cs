namespace Melralia.Common.Forms
{
	/// <summary>
	/// Database Type을 나타내는 열거체임.
	/// </summary>
	public enum EnumDbType
	{	
		/// <summary>
		/// These values differ from DatabaseType (MSSQL = 0, ORACLE = 1), so a numeric cast between
		/// the two enums swaps meanings.
		/// </summary>
		MSSQL	= 1,
		ORACLE	= 2
	}
}
