/*
 * Settable search, add, save, delete and print permissions, plus generic delegates that return a
 * bool from one or more arguments.
 */
namespace Melralia.Common.Forms
{
	public interface IGrant
	{
		bool CanSearch	{ get; set; }
		bool CanAdd     { get; set; }
		bool CanSave    { get; set; }
		bool CanDelete  { get; set; }
		bool CanPrint   { get; set; }
	}

	public delegate bool BoolHandler<T>(T para);
	public delegate bool BoolParamsHandler<T>(params T[] parameters);
}
