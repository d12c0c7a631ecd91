using System;

namespace Melralia.Common.Forms
{
    /// <summary>
    /// IMainFrame.ShowErrorMessage가 받는 DB 오류
    /// </summary>
    public class coDbException : Exception
    {
    }
}
