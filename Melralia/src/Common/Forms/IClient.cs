using Melralia.Common.Forms;

namespace Melralia.Common.Forms
{
	public interface IClient
	{
		void SetMainFrameInterface(IMainFrame mainFrameInterface, string pageID, string pageName);
		void SetGrant(IGrant grant);
		void SetToolBarButtonState();
		PageEventHandler GetPageEventHandler();
		void SetArgs(string args);

		string Args { get;}
        string PageID { get;}
        string PageName { get;}
    }
}

namespace Melralia
{
	/// <summary>
	/// Declared in the root Melralia namespace, not Melralia.Common.Forms, so callers need that
	/// namespace imported.
	/// </summary>
	public delegate void ToolbarEventHandler(object sender, ToolbarEventArgs e);
}
