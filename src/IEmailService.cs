/*
 * Mail settings, address models, an abstract mail service and a System.Net.Mail implementation.
 * EmailBaseOption carries the SMTP connection settings. EmailServiceOption adds template ids, an
 * on/off Status and sending limits, and is what EmailHelper passes as the option. Implementations
 * supply GetName and the list-based Send; the single-recipient Send wraps its address in a
 * one-element list. SystemNetMailService builds a MailMessage with inline images and attachments
 * taken from URLs or local paths, then sends it over SmtpClient, turning any exception into a
 * failed result.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Text;

namespace Lanravia
{
    [Serializable]
    public class EmailBaseOption
    {
        /// <summary>
        /// EmailHelper.Notice sends to this address; SystemNetMailService never reads it.
        /// </summary>
        public string SuperEmail { get; set; } = "";

        /// <summary>
        /// SMTP服务器
        /// </summary>
        public string SmtpPost { get; set; } = "";

        /// <summary>
        /// SMTP端口
        /// </summary>
        public int SmtpPort { get; set; }

        /// <summary>
        /// SMTP邮箱服务器
        /// </summary>
        public string SmtpName { get; set; } = "";

        /// <summary>
        /// SMTP邮件地址
        /// </summary>
        public string SmtpEmail { get; set; } = "";

        /// <summary>
        /// SMTP邮箱密码
        /// </summary>
        public string SmtpPass { get; set; } = "";

        /// <summary>
        /// SSL加密连接 
        /// </summary>
        public bool EnableSsl { get; set; }

        /// <summary>
        /// 指定是否使用网络凭据
        /// </summary>
        public bool DefaultCredentials { get; set; }
    }

    [Serializable]
    public class MailAddressModel
    {
        public string Address { get; set; }
        public string Name { get; set; }

        public MailAddressModel()
        {
        }

        public MailAddressModel(string address, string name)
        {
            Address = address;
            Name = name;
        }

        public MailAddressModel(string address)
        {
            Address = address;
            Name = address;
        }
    }

    [Serializable]
    public class EmailServiceOption : EmailBaseOption
    {
        public long regTemplateID { get; set; }
        public long forgetTemplateID { get; set; }
        public long EditEmailTemplateID { get; set; }
        public long wenjuanTemplateID { get; set; }
        public long ContactTemplateID { get; set; }
        public long CreatTemplateID { get; set; }
        public long PayTemplateID { get; set; }
        public long ShipTemplateID { get; set; }
        public long RefundTemplateID { get; set; }
        /// <summary>
        /// This is the master switch read by EmailHelper.CheckStatus; false blocks every send and
        /// notice there.
        /// </summary>
        public bool Status { get; set; }

        /// <summary>
        /// 限制发送时间间隔
        /// 60秒=1分钟
        /// </summary>
        public int SpaceTime { get; set; }

        /// <summary>
        /// 限制同一邮箱的日最大发送次数
        /// </summary>
        public int LimitDayCount { get; set; }

        /// <summary>
        /// 限制同一邮箱的月最大发送次数
        /// </summary>
        public int LimitMonthCount { get; set; }

        /// <summary>
        /// 限制同一IP的日最大发送次数
        /// </summary>
        public int IPLimitDayCount { get; set; }

        /// <summary>
        /// 限制同一IP的月最大发送次数
        /// </summary>
        public int IPLimitMonthCount { get; set; }
    }

    /// <summary>
    /// EmailHelper.GetEmailModeList creates subclasses through Activator, so each concrete subclass
    /// needs a public parameterless constructor.
    /// </summary>
    public abstract class IEmailService
    {
        /// <summary>
        /// 获取服务名称
        /// </summary>
        /// <returns></returns>
        public abstract string GetName();

        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="option">设置</param>
        /// <param name="tomail">收件人</param>
        /// <param name="subject">主题</param>
        /// <param name="body">正文</param>
        /// <param name="charset">邮件的编码：可为空</param>
        /// <param name="ishtml">邮件正文是否为html格式：可为空</param>
        /// <param name="imgList">嵌入的图片资料(如果body中拥有img标签时请传入)</param>
        /// <param name="fileList">需要附件发送出去的附件列表</param>
        /// <returns>成功标志</returns>
        public abstract KeyValuePair<bool, string> Send(EmailBaseOption option, List<MailAddressModel> tomail, string subject, string body, string charset = "utf-8",
            bool ishtml = true, Dictionary<string, string> imgList = null, Dictionary<string, string> fileList = null);

        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="option">设置</param>
        /// <param name="tomail">收件人</param>
        /// <param name="subject">主题</param>
        /// <param name="body">正文</param>
        /// <param name="charset">邮件的编码：可为空</param>
        /// <param name="ishtml">邮件正文是否为html格式：可为空</param>
        /// <param name="imgList">嵌入的图片资料(如果body中拥有img标签时请传入)</param>
        /// <param name="fileList">需要附件发送出去的附件列表</param>
        /// <returns>成功标志</returns>
        public virtual KeyValuePair<bool, string> Send(EmailBaseOption option, MailAddressModel tomail, string subject, string body, string charset = "utf-8",
            bool ishtml = true, Dictionary<string, string> imgList = null, Dictionary<string, string> fileList = null)
        {
            // Subclasses only have to implement the list version. This overload may still be
            // overridden to handle a single recipient differently.
            return Send(option, new List<MailAddressModel>() {tomail}, subject, body, charset, ishtml, imgList, fileList);
        }
    }

    /// <summary>
    /// .NET自带的(支持腾讯企业邮箱服务器)
    /// </summary>
    public class SystemNetMailService : IEmailService
    {
        /// <summary>
        /// The returned text is the display value shown for this service in
        /// EmailHelper.GetEmailModeList.
        /// </summary>
        public override string GetName()
        {
            return ".NET自带的邮件组件";
        }

        public override KeyValuePair<bool, string> Send(EmailBaseOption option, List<MailAddressModel> tomail, string subject, string body, string charset = "utf-8",
            bool ishtml = true, Dictionary<string, string> imgList = null, Dictionary<string, string> fileList = null)
        {
            try
            {
                // A null or empty list fails without contacting any server.
                if (tomail != null && tomail.Count > 0)
                {
                    using (var message = new MailMessage()) //实例化一个邮件类
                    {
                        // An empty or malformed SmtpEmail makes MailAddress throw, which the catch
                        // turns into a failed result.
                        message.From = new MailAddress(option.SmtpEmail, option.SmtpName); //发送者邮箱地址
                        // The counter gives the split between To and CC. For recipients [a, b, c],
                        // a goes to To and b and c go to CC, so every recipient sees all the
                        // addresses.
                        var d = 0;
                        foreach (MailAddressModel item in tomail)
                        {
                            //收件箱
                            if (d == 0)
                            {
                                message.To.Add(new MailAddress(item.Address, item.Name));
                            }
                            else
                            {
                                //邮件抄送地址
                                message.CC.Add(new MailAddress(item.Address, item.Name));
                            }

                            d++;
                        }

                        message.Subject = subject; //邮件主题
                        message.IsBodyHtml = ishtml; //是否是HTML格式
                        message.Body = body; //邮件内容
                        // An unknown or null charset name makes Encoding.GetEncoding throw before
                        // anything is sent.
                        message.BodyEncoding = Encoding.GetEncoding(charset); //邮件内容编码
                        message.SubjectEncoding = Encoding.GetEncoding(charset); //邮件主题编码

                        //增加图片嵌入时的附件
                        if (imgList != null && imgList.Count > 0)
                        {
                            // The key is both the attachment name and the Content-ID the HTML body
                            // references; the value is an http/https URL or a local file path.
                            foreach (var item in imgList)
                            {
                                if (item.Value.ToLower().StartsWith("http://") || item.Value.ToLower().StartsWith("https://"))
                                {
                                    using (var wc = new WebClient())
                                    {
                                        // The whole image is downloaded synchronously into memory.
                                        // The attachment then owns the MemoryStream, so disposing
                                        // the WebClient does not affect it, and disposing the
                                        // message disposes its attachments.
                                        var inlineImage = new Attachment(new System.IO.MemoryStream(wc.DownloadData(item.Value)), item.Key);
                                        inlineImage.ContentDisposition.Inline = true;
                                        inlineImage.NameEncoding = Encoding.UTF8;
                                        inlineImage.ContentId = item.Key; //当<img src="cid:logo.jpg"> 时指定 string photoID = "logo.jpg";
                                        message.Attachments.Add(inlineImage);
                                    }
                                }
                                else
                                {
                                    // The local file must exist and be readable, or the Attachment
                                    // constructor throws and the whole send fails.
                                    var inlineImage = new Attachment(item.Value);
                                    inlineImage.ContentDisposition.Inline = true;
                                    inlineImage.NameEncoding = Encoding.UTF8;
                                    inlineImage.ContentId = item.Key; //当<img src="cid:logo.jpg"> 时指定 string photoID = "logo.jpg"; 
                                    message.Attachments.Add(inlineImage);
                                }
                            }
                        }


                        //增加附件
                        if (fileList != null && fileList.Count > 0)
                        {
                            foreach (var item in fileList)
                            {
                                if (item.Value.ToLower().StartsWith("http://") || item.Value.ToLower().StartsWith("https://"))
                                {
                                    using (var wc = new WebClient())
                                    {
                                        // A downloaded file is named after its key. A local file
                                        // in the else branch keeps its file-system name and
                                        // ignores the key.
                                        var inlineImage = new Attachment(new System.IO.MemoryStream(wc.DownloadData(item.Value)), item.Key);
                                        inlineImage.ContentDisposition.Inline = false;
                                        inlineImage.NameEncoding = Encoding.UTF8;
                                        message.Attachments.Add(inlineImage);
                                    }
                                }
                                else
                                {
                                    message.Attachments.Add(new Attachment(item.Value));
                                }
                            }
                        }

                        //实例化一个发送邮件类。
                        using (var smtpClient = new SmtpClient())
                        {
                            smtpClient.Host = option.SmtpPost; //指定SMTP服务器
                            // Ports outside 1–65535, including the default 0, leave SmtpClient on
                            // its own default port.
                            if (option.SmtpPort > 0 && option.SmtpPort < 65536)
                            {
                                smtpClient.Port = option.SmtpPort;
                            }

                            // Mono设为true即抛出,其后的Credentials本就覆盖它
                            if (Type.GetType("Mono.Runtime") == null)
                            {
                                smtpClient.UseDefaultCredentials = option.DefaultCredentials;
                            }
                            smtpClient.EnableSsl = option.EnableSsl; //启用SSL加密连接 
                            if (option.EnableSsl)
                            {
                                // ServicePointManager.SecurityProtocol is process-wide, so adding
                                // TLS 1.2 and removing SSL3 here affects every later connection in
                                // the process.
                                ServicePointManager.SecurityProtocol = (ServicePointManager.SecurityProtocol | SecurityProtocolType.Tls12) & ~SecurityProtocolType.Ssl3;
                            }

                            //此回调用于检查 Secure Sockets Layer (SSL) 证书
                            ServicePointManager.ServerCertificateValidationCallback = delegate(object s, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None ? true : false; };
                            // The certificate callback assigned above is also process-wide: it
                            // replaces any existing callback and accepts only certificates without
                            // SSL policy errors.
                            smtpClient.Credentials = new NetworkCredential(option.SmtpEmail, option.SmtpPass); //用户名和密码  
                            smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                            //发送邮件
                            smtpClient.Send(message);
                        }
                    }

                    // Success is reported only after smtpClient.Send returns without an exception.
                    return new KeyValuePair<bool, string>(true, "发送成功!");
                }

                return new KeyValuePair<bool, string>(false, "收件人不能为空!");
            }
            catch (Exception ex)
            {
                //写出详细的日志
                if (WebConfigManager.GetConfigByCache().isDeBug)
                {
                    // The source and stack trace are logged only when debug is enabled; the caller
                    // always gets just ex.Message.
                    LogHelper.DeBug(ex.Message);
                    LogHelper.DeBug(ex.Source);
                    LogHelper.DeBug(ex.StackTrace);
                }

                return new KeyValuePair<bool, string>(false, "发送失败：" + ex.Message);
            }
        }
    }
}
