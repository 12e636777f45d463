/*
 * Registers one log type: RegistTo keys an entry by the string form of WebInfoLogType.WebInfo,
 * labelled site information.
 */
namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 网站信息
    /// </summary>
    public class WebInfoLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { WebInfoLogType.WebInfo.ToString(), "网站信息" },
            };
        }
    }

}
