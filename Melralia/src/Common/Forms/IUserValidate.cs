/*
 * Declares a check of a company, group and user triple that returns a UserValidateErrorType.
 */
namespace Melralia.Common.Forms
{
    public interface IUserValidate
    {
        UserValidateErrorType Validate(string company, string group, string user);
    }
}
