namespace Melralia.Common.Forms
{
    /// <summary> 액션 타입 </summary>
    public enum MsgActionType
    {
        /// <summary>대기 상태</summary>
        NONE,
        /// <summary>워커</summary>
        WORK,
        /// <summary>파일 로드</summary>
        LOAD,
        /// <summary>도움말 로드</summary>
        HELPLOAD,
        /// <summary>에러</summary>
        ERROR
    }
}
