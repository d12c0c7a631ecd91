namespace Melralia.Common.Forms
{
    /// <summary>
    /// IPageFactory.CreateInstance의 결과
    /// </summary>
    public class PageLoadResult
    {
    }
}
