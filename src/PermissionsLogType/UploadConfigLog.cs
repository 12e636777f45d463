/*
 * Registers one log type: RegistTo keys an entry by the string form of
 * UploadConfigLogType.UploadConfig, labelled upload configuration.
 */
namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 上传配置管理
    /// </summary>
    public class UploadConfigLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { UploadConfigLogType.UploadConfig.ToString(), "上传配置管理" },
            };
        }
    }

}
