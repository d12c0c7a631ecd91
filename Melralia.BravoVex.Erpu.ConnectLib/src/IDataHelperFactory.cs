/*
 * Implemented by each plug-in's entry type, which DataHelperFactory finds by this interface's full
 * name.
 */
namespace Melralia.BravoVex.Erpu.ConnectLib
{
    public interface IDataHelperFactory
    {
        DataHelperBase CreateInstance(DataHelperContext context);
    }
}
