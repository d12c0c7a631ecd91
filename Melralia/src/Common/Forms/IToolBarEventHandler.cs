/*
 * Declares click handlers for six toolbar buttons, each taking the sender and event arguments in
 * the usual event-handler shape.
 */
using System;

namespace Melralia.Common.Forms
{
    public interface IToolBarEventHandler
    {
        void OnToolBarSearchButtonClicked(object sender, EventArgs args);
        void OnToolBarAddButtonClicked(object sender, EventArgs args);
        void OnToolBarSaveButtonClicked(object sender, EventArgs args);
        void OnToolBarDeleteButtonClicked(object sender, EventArgs args);
        void OnToolBarPrintButtonClicked(object sender, EventArgs args);
        /// <summary>
        /// Only the exit handler returns a value, a bool handed back to the caller; the other five
        /// return nothing.
        /// </summary>
        bool OnToolBarExitButtonClicked(object sender, EventArgs args);
    }
}
