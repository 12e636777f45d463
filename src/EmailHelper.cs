/*
 * Static entry point for sending mail. Type initialisation reads the cached email configuration
 * into Option and creates the configured IEmailService, falling back to SystemNetMailService. Each
 * Send and Notice overload first checks CheckStatus and the recipient. The template overloads load
 * a stored template and replace its placeholders. Each overload then hands the message to Current
 * and records the outcome through EmailLogManager. Results are KeyValuePair<bool,string> pairs,
 * where Key is success and Value is a message; exceptions raised while sending are logged and
 * returned as a failed pair instead of being thrown. Calling InitConfig again rebuilds Option and
 * Current from the configuration it reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lanravia
{
    /// <summary>
    /// 邮件发送助手类
    /// </summary>
    public static class EmailHelper
    {
        /// <summary>
        /// 当前邮件发送服务实例
        /// </summary>
        public static IEmailService Current;

        /// <summary>
        /// 返回可用邮件发送服务的列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetEmailModeList()
        {
            // The list is built by a factory passed to CacheHelper.GetOrSet, under a key formed
            // from EmailParamConfigManager.Command plus a fixed suffix; the factory does the
            // reflection and instantiation.
            return CacheHelper.GetOrSet(EmailParamConfigManager.Command + "_Cache_IEmailService", () =>
            {
                var list = new Dictionary<string, string>();
                // Every type AssemblyHelper reports for IEmailService is a candidate; a null
                // result leaves the dictionary empty.
                IList<Type> types = AssemblyHelper.GetItemClassTypes(typeof(IEmailService));
                if (types != null)
                {
                    foreach (Type type in types)
                    {
                        // Activator.CreateInstance cannot build abstract or open generic types, so
                        // they are skipped. Each remaining type needs a public parameterless
                        // constructor, and there is no catch here, so a failure propagates to the
                        // caller.
                        if (!type.IsAbstract && !type.IsGenericType)
                        {
                            var cacheService = (IEmailService)Activator.CreateInstance(type);
                            // Key is the full type name and value is the display name the service
                            // reports through GetName; SystemNetMailService, for example,
                            // contributes its fixed name.
                            list.Lanravia_AddOrCover(cacheService.GetType().FullName, cacheService.GetName());
                        }
                    }
                }

                // The result is empty when no concrete implementation is found.
                return list;
            });
        }

        /// <summary>
        /// 返回默认配置信息
        /// </summary>
        /// <returns></returns>
        public static EmailServiceOption Option { get; private set; } = new EmailServiceOption {Status = false};

        /// <summary>
        /// 类构造函数
        /// </summary>
        static EmailHelper()
        {
            // Current starts null so that the fallback at the end of InitConfig applies on first
            // load.
            Current = null;
            InitConfig();
        }

        /// <summary>
        /// 初始化相关类的配置
        /// </summary>
        public static void InitConfig()
        {
            // With no configuration, Option gets Status false, so every send method returns the
            // closed-service message from CheckStatus.
            EmailParamConfig model = EmailParamConfigManager.GetConfigByCache();
            // emailMode stays empty when there is no configuration; the lookup below then decides
            // the service, with the fallback as the last resort.
            var emailMode = "";
            if (model != null)
            {
                emailMode = model.EmailMode;
                // The fields are copied one by one into a new option object; Status comes from the
                // lowercase status property of the config model.
                Option = new EmailServiceOption
                {
                    SuperEmail = model.SuperEmail,
                    SmtpPost = model.SmtpPost,
                    SmtpPort = model.SmtpPort,
                    SmtpName = model.SmtpName,
                    SmtpEmail = model.SmtpEmail,
                    SmtpPass = model.SmtpPass,
                    EnableSsl = model.EnableSsl,
                    DefaultCredentials = model.DefaultCredentials,
                    regTemplateID = model.regTemplateID,
                    forgetTemplateID = model.forgetTemplateID,
                    EditEmailTemplateID = model.EditEmailTemplateID,
                    wenjuanTemplateID = model.wenjuanTemplateID,
                    ContactTemplateID = model.ContactTemplateID,
                    CreatTemplateID = model.CreatTemplateID,
                    PayTemplateID = model.PayTemplateID,
                    ShipTemplateID = model.ShipTemplateID,
                    RefundTemplateID = model.RefundTemplateID,
                    SpaceTime = model.SpaceTime,
                    LimitDayCount = model.LimitDayCount,
                    LimitMonthCount = model.LimitMonthCount,
                    IPLimitDayCount = model.IPLimitDayCount,
                    IPLimitMonthCount = model.IPLimitMonthCount,
                    Status = model.status
                };
            }
            else
            {
                Option = new EmailServiceOption {Status = false};
            }

            // Any failure in the type lookup, construction or cast is swallowed. On the first call
            // Current is still null, so the fallback below applies. On a later call, Current keeps
            // the previously created service.
            try
            {
                Current = (IEmailService)Activator.CreateInstance(AssemblyHelper.GetAssemblyType(emailMode));
            }
            catch
            {
            }

            // After this check, InitConfig leaves Current non-null. Current is a public field,
            // though, so other code can still replace it.
            if (Current == null)
            {
                Current = new SystemNetMailService();
            }
        }

        /// <summary>
        /// 检查邮件功能是否开启
        /// </summary>
        /// <returns></returns>
        public static KeyValuePair<bool, string> CheckStatus()
        {
            // A null Option counts as disabled because the null-conditional result coalesces to
            // false.
            if (Option?.Status ?? false)
            {
                return new KeyValuePair<bool, string>(true, "");
            }

            return new KeyValuePair<bool, string>(false, "邮件功能暂时关闭，我们正在努力处理！");
        }

        /// <summary>
        /// 通知管理员
        /// </summary>
        /// <param name="subject">邮件主题</param>
        /// <param name="body">邮件正文</param>
        /// <param name="charset">邮件的编码：可为空</param>
        /// <param name="ishtml">邮件正文是否为html格式：可为空</param>
        /// <param name="fileList">附件地址：可为空</param>
        /// <returns></returns>
        public static KeyValuePair<bool, string> Notice(string subject, string body, string charset = "utf-8", bool ishtml = true, Dictionary<string, string> fileList = null)
        {
            // When the service is off, the pair from CheckStatus is returned unchanged and nothing
            // is logged.
            KeyValuePair<bool, string> result = CheckStatus();
            if (Current == null || !result.Key)
            {
                return result;
            }

            try
            {
                // The recipient is the configured SuperEmail. A blank address fails without
                // sending or logging, and no inline images are passed.
                if (!string.IsNullOrWhiteSpace(Option.SuperEmail))
                {
                    result = Current.Send(Option, new MailAddressModel(Option.SuperEmail), subject, body, charset, ishtml, null, fileList);
                    // The log entry is written whether the send succeeded or not, using the Key
                    // and Value of the result.
                    EmailLogManager.Log(Option.SuperEmail, subject, body, charset, ishtml, null, fileList, result.Key, result.Value);
                    return result;
                }

                return new KeyValuePair<bool, string>(false, "收件人邮箱不能为空!");
            }
            catch (Exception ex)
            {
                // This catch only sees exceptions that escape the service's Send or the logging
                // call; SystemNetMailService catches its own errors and returns a failed pair
                // instead.
                EmailLogManager.Log(Option.SuperEmail, subject, body, charset, ishtml, null, fileList, false, ex.Message);
                return new KeyValuePair<bool, string>(false, "发送失败：" + ex.Message);
            }
        }

        /// <summary>
        /// 通知管理员
        /// </summary>
        /// <param name="ID">模板编号ID</param>
        /// <param name="bodyKey">模板变量值</param>
        /// <param name="charset">邮件的编码：可为空</param>
        /// <param name="ishtml">邮件正文是否为html格式：可为空</param>
        /// <param name="fileList">附件地址：可为空</param>
        /// <returns></returns>
        public static KeyValuePair<bool, string> Notice(long ID, Dictionary<string, string> bodyKey, string charset = "utf-8", bool ishtml = true, Dictionary<string, string> fileList = null)
        {
            KeyValuePair<bool, string> result = CheckStatus();
            if (Current == null || !result.Key)
            {
                return result;
            }

            var subject = "";
            var body = "";
            try
            {
                if (!string.IsNullOrWhiteSpace(Option.SuperEmail))
                {
                    //读取邮件标题和正文中所设置的参数替换起来
                    EmailTemplate model = EmailTemplateManager.GetModelbyCacheId(ID);
                    // A missing template yields a failure pair without sending or logging.
                    if (model == null)
                    {
                        result = new KeyValuePair<bool, string>(false, "未找到该模板信息!");
                    }
                    else
                    {
                        //读取邮件模板内容
                        body = model.TemplateContent ?? "";

                        // Placeholders are replaced literally and case-sensitively, in enumeration
                        // order. For example, body "Hi {name}" with {"{name}": "Li"} becomes "Hi
                        // Li". A null value removes the placeholder. An empty key makes
                        // string.Replace throw, which lands in the catch below.
                        if (bodyKey != null)
                            foreach (KeyValuePair<string, string> m in bodyKey)
                            {
                                body = body.Replace(m.Key, m.Value);
                            }

                        // The subject is the template name and gets no placeholder replacement.
                        subject = model.TemplateName;

                        result = Current.Send(Option, new MailAddressModel(Option.SuperEmail), subject, body, charset, ishtml, null, fileList);
                        EmailLogManager.Log(Option.SuperEmail, subject, body, charset, ishtml, null, fileList, result.Key, result.Value);
                    }

                    return result;
                }

                return new KeyValuePair<bool, string>(false, "收件人邮箱不能为空!");
            }
            catch (Exception ex)
            {
                // subject and body were initialised to empty strings, so the log records whatever
                // had been built when the exception occurred.
                EmailLogManager.Log(Option.SuperEmail, subject, body, charset, ishtml, null, fileList, false, ex.Message);
                return new KeyValuePair<bool, string>(false, "发送失败：" + ex.Message);
            }
        }

        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="ID">模板编号ID</param>
        /// <param name="tomail">邮件的目标邮箱</param>
        /// <param name="bodyKey">模板变量值</param>
        /// <param name="charset">邮件的编码：可为空</param>
        /// <param name="ishtml">邮件正文是否为html格式：可为空</param>
        /// <param name="fileList">附件地址：可为空</param>
        /// <returns></returns>
        public static KeyValuePair<bool, string> Send(long ID, string tomail, Dictionary<string, string> bodyKey, string charset = "utf-8", bool ishtml = true, Dictionary<string, string> fileList = null)
        {
            // Same flow as the template-based Notice, but the mail goes to the caller's address
            // instead of SuperEmail.
            KeyValuePair<bool, string> result = CheckStatus();
            if (Current == null || !result.Key)
            {
                return result;
            }

            var subject = "";
            var body = "";
            try
            {
                // Only a non-blank address is tested here; an address MailAddress cannot parse
                // fails later, inside the service.
                if (!string.IsNullOrWhiteSpace(tomail))
                {
                    //读取邮件标题和正文中所设置的参数替换起来
                    EmailTemplate model = EmailTemplateManager.GetModelbyCacheId(ID);
                    if (model == null)
                    {
                        result = new KeyValuePair<bool, string>(false, "未找到该模板信息!");
                    }
                    else
                    {
                        //读取邮件模板内容
                        body = model.TemplateContent ?? "";

                        if (bodyKey != null)
                            foreach (KeyValuePair<string, string> m in bodyKey)
                            {
                                body = body.Replace(m.Key, m.Value);
                            }

                        subject = model.TemplateName;

                        result = Current.Send(Option, new MailAddressModel(tomail), subject, body, charset, ishtml, null, fileList);
                        EmailLogManager.Log(tomail, subject, body, charset, ishtml, null, fileList, result.Key, result.Value);
                    }

                    return result;
                }

                return new KeyValuePair<bool, string>(false, "收件人邮箱不能为空!");
            }
            catch (Exception ex)
            {
                EmailLogManager.Log(tomail, subject, body, charset, ishtml, null, fileList, false, ex.Message);
                return new KeyValuePair<bool, string>(false, "发送失败：" + ex.Message);
            }
        }

        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="tomail">单个邮件的目标邮箱</param>
        /// <param name="subject">邮件的标题</param>
        /// <param name="body">邮件的正文</param>
        /// <param name="charset">邮件的编码：可为空</param>
        /// <param name="ishtml">邮件正文是否为html格式：可为空</param>
        /// <param name="fileList">附件地址：可为空</param>
        /// <returns></returns>
        public static KeyValuePair<bool, string> Send(string tomail, string subject, string body, string charset = "utf-8", bool ishtml = true, Dictionary<string, string> fileList = null)
        {
            // Same flow as the text-based Notice, with a caller-supplied recipient.
            KeyValuePair<bool, string> result = CheckStatus();
            if (Current == null || !result.Key)
            {
                return result;
            }

            try
            {
                if (!string.IsNullOrWhiteSpace(tomail))
                {
                    result = Current.Send(Option, new MailAddressModel(tomail), subject, body, charset, ishtml, null, fileList);
                    EmailLogManager.Log(tomail, subject, body, charset, ishtml, null, fileList, result.Key, result.Value);
                    return result;
                }

                return new KeyValuePair<bool, string>(false, "收件人邮箱不能为空!");
            }
            catch (Exception ex)
            {
                EmailLogManager.Log(tomail, subject, body, charset, ishtml, null, fileList, false, ex.Message);
                return new KeyValuePair<bool, string>(false, "发送失败：" + ex.Message);
            }
        }

        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="tomail">多个邮件的接收地址</param>
        /// <param name="subject">邮件的标题</param>
        /// <param name="body">邮件的正文</param>
        /// <param name="charset">邮件的编码：可为空</param>
        /// <param name="ishtml">邮件正文是否为html格式：可为空</param>
        /// <param name="imgList">邮件的图片附件列表：可为空</param>
        /// <param name="fileList">附件地址：可为空</param>
        /// <returns></returns>
        public static KeyValuePair<bool, string> Send(Dictionary<string, string> tomail, string subject, string body, string charset = "utf-8", bool ishtml = true, Dictionary<string, string> imgList = null, Dictionary<string, string> fileList = null)
        {
            // This is the only overload that passes inline images (imgList) through to the
            // service.
            KeyValuePair<bool, string> result = CheckStatus();
            if (Current == null || !result.Key)
            {
                return result;
            }

            try
            {
                // Each key is an address and each value its display name. With
                // SystemNetMailService, the first entry enumerated becomes the To recipient and
                // the rest become CC.
                if (tomail != null && tomail.Count > 0)
                {
                    result = Current.Send(Option, tomail.Select(m => new MailAddressModel(m.Key, m.Value)).ToList(), subject, body, charset, ishtml, imgList, fileList);
                    // This Log overload receives the whole recipient dictionary rather than a
                    // single address.
                    EmailLogManager.Log(tomail, subject, body, charset, ishtml, imgList, fileList, result.Key, result.Value);
                    return result;
                }

                return new KeyValuePair<bool, string>(false, "收件人邮箱不能为空!");
            }
            catch (Exception ex)
            {
                EmailLogManager.Log(tomail, subject, body, charset, ishtml, imgList, fileList, false, ex.Message);
                return new KeyValuePair<bool, string>(false, "发送失败：" + ex.Message);
            }
        }
    }
}
