/*
 * Declares three log-type registrations for email features. Each RegistTo returns a new one-entry
 * dictionary that maps the string form of its type member to a display label. This first one
 * covers mailbox configuration.
 */
namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 邮箱配置管理
    /// </summary>
    public class EmailParamConfigLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            return new MyDictionary<string, string>
            {
                { EmailParamConfigLogType.EmailParamConfig.ToString(), "邮箱配置管理" },
            };
        }
    }

    /// <summary>
    /// 邮件发送日志管理
    /// </summary>
    public class EmailLogLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            // Labels the email send log.
            return new MyDictionary<string, string>
            {
                { EmailLogLogType.EmailLog.ToString(), "邮件发送日志管理" },
            };
        }
    }

    /// <summary>
    /// 邮件模板管理
    /// </summary>
    public class EmailTemplateLog : IPermissionsLogType
    {
        //注册对应的表名和描述
        public MyDictionary<string, string> RegistTo()
        {
            // Labels email template management.
            return new MyDictionary<string, string>
            {
                { EmailTemplateLogType.EmailTemplate.ToString(), "邮件模板管理" },
            };
        }
    }

}
