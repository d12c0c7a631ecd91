/*
 * Names the four kinds of database object: view, trigger, function and procedure.
 */
namespace SqlConverter.DBConnection
{
    public enum DBObject
    {
        VIEW,
        TRIGGER,
        FUNCTION,
        PROCEDURE
    }
}
