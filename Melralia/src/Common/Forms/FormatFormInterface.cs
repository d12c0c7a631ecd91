namespace Melralia.Common.Forms
{	
	/// <summary>
	/// FormatFg 타입을 나타내는 열거체임.
	/// </summary>
	public enum FormatFgType
	{
		INSERT=0,
		SELECT=1
	}
	
	/// <summary>
	/// FormatTp 타입을 나타내는 열거체임.
	/// </summary>
	public enum FormatTpType
	{
		/// <summary>
		/// Values are implicit from 0, so NONE is the default of an unset field.
		/// </summary>
		NONE,
		QUANTITY,
		UNIT_COST,
		MONEY,
		FOREIGN_UNIT_COST,
		FOREIGN_MONEY,
		EXCHANGE_RATE,
		YEAR_MONTH_DAY,
		YEAR_MONTH
	}

	/// <summary>
	/// FormatFgUpDown 타입을 나타내는 열거체임.
	/// </summary>
	public enum FormatFgUpdownType
	{
		/// <summary>
		/// NOTUSED is 0, the value an uninitialized field takes.
		/// </summary>
		NOTUSED = 0,
		HALF_UP = 1,
		UP = 2,
		DOWN = 3
	}
}
