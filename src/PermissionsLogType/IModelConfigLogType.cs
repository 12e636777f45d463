/*
 * Declares the lone log type IModelConfig with the explicit integer 1000.
 */
namespace Lanravia.PermissionsLogType
{
    public enum IModelConfigLogType
    {
        IModelConfig = 1000
    }
}
