namespace Melralia.Common.Forms
{
    /// <summary>
    /// 원격 메서드 수행결과를 돌려받을 대리자
    /// </summary>
    public delegate void InvokeEventHandler(object sender, InvokeEventArgs e);
}
