/*
 * Declares two log-type registrations for SMS features. Each RegistTo returns a new one-entry
 * dictionary that maps the string form of its type member to a label. This first one covers SMS
 * parameters.
 */
namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 短信参数信息
    /// </summary>
    public class SmsParamConfigLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { SmsParamConfigLogType.SmsParamConfig.ToString(), "短信参数信息" },
            };
        }
    }

    /// <summary>
    /// 短信模板管理
    /// </summary>
    public class SmsTemplateLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            // Labels SMS template management.
            return new MyDictionary<string, string>
            {
                { SmsTemplateLogType.SmsTemplate.ToString(), "短信模板管理" },
            };
        }
    }

}
