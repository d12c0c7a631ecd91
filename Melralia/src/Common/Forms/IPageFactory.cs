/*
 * Declares one factory call that turns a page load context into a page load result.
 */
namespace Melralia.Common.Forms
{
	public interface IPageFactory
	{
        PageLoadResult CreateInstance(PageLoadContext context);
	}
}
