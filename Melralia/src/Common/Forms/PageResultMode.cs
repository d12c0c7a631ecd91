namespace Melralia.Common.Forms
{
    /// <summary>
    /// 화면별 결과 모드
    /// </summary>
    public enum PageResultMode
    {
        /// <summary>조회 오류</summary>
        SearchNoData,
        /// <summary>저장 성공</summary>
        SaveGood,
        /// <summary>저장 오류</summary>
        SaveFail,
        /// <summary>삭제 성공</summary>
        DeleteGood,
        /// <summary>삭제 오류</summary>
        DeleteFail
    }
}
