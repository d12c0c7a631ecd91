/*
 * Lets callers enable or disable a toolbar button by its string ID.
 */
namespace Melralia.Common.Forms
{
	public interface IFloatingForm
	{
		void SetToolBarButtonState( string toolBarID, bool enabled );
	}
}
