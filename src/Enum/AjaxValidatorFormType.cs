/*
 * Two request methods, get as 0 and post as 1, in lowercase.
 */
namespace Lanravia.Enum
{
    public enum AjaxValidatorFormType
    {
        get,
        post
    }
}
