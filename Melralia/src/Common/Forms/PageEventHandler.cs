namespace Melralia.Common.Forms
{
    /// <summary>
    /// 화면 이벤트 대리자
    /// </summary>
    public delegate void PageEventHandler(object sender, PageEventArgs e);
}
