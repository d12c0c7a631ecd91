/*
 * Declares delegates that return nothing and take a string params array, one T, or a T params
 * array.
 */
namespace Melralia.Common.Forms
{
    public delegate void VoidDelegate(params string[] parameters);

    public delegate void VoidHandler<T>(T para);

    public delegate void VoidParamsHandler<T>(params T[] parameters);
}
