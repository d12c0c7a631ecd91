/*
 * Lists the two ways a database connection can be made: remoting or direct.
 */
namespace SqlConverter
{

	public enum DBType
	{
		REMOTING,
		DIRECT
	}

}
