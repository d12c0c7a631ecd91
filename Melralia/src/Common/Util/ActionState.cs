namespace Melralia.Common.Util
{
    /// <summary>
    /// 저장 프로시저 파라미터의 기본값을 구분하는 작업 종류
    /// </summary>
    public enum ActionState
    {
        Insert,
        Update,
        Delete
    }
}
