/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * FileUploadConfigLogType.FileUploadConfig, labelled upload parameters.
 */
namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 上传参数信息
    /// </summary>
    public class FileUploadConfigLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { FileUploadConfigLogType.FileUploadConfig.ToString(), "上传参数信息" },
            };
        }
    }

}
