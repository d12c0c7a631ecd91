namespace Melralia.Common.Forms
{
    /// <summary>화면별 액션</summary>
    public enum PageActionMode
    {
        /// <summary>조회</summary>
        Search,
        /// <summary>저장</summary>
        Save,
        /// <summary>삭제</summary>
        Delete,
        /// <summary>인쇄</summary>
        Print,
        /// <summary>종료</summary>
        Exit
    }
}
