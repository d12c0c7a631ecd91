/*
 * Exposes a help window's returned values as an untyped object array.
 */
namespace Melralia.Common.Forms
{
	public interface IHelpWindow
	{
		object[]	ReturnValues{get;}
	}

}
