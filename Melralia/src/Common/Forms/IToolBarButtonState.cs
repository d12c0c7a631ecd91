/*
 * Declares read-write enabled flags for five toolbar buttons: search, add, save, delete and print.
 */
namespace Melralia.Common.Forms
{
    public interface IToolBarButtonState
    {
        bool ToolBarSearchButtonEnabled { get; set; }
        bool ToolBarAddButtonEnabled { get; set; }
        bool ToolBarSaveButtonEnabled { get; set; }
        bool ToolBarDeleteButtonEnabled { get; set; }
        bool ToolBarPrintButtonEnabled { get; set; }
    }
}
