/*
 * Holds the site's single email configuration record and manages reading, editing and caching it.
 * EmailParamConfig carries SMTP connection settings, the template ID chosen for each kind of mail,
 * per-address and per-IP send limits, and add and modify audit stamps. EmailParamConfigManager
 * treats the first row returned by GetModelbyAsc as the configuration. GetConfigByCache reads that
 * row through CacheHelper, and GetFormValidator describes the admin form whose field names match
 * these properties. Update validates the posted values and either inserts the row when none exists
 * or copies the form fields onto the stored row. It then calls RemoveCache, so the next cached
 * read reloads from the database.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;

namespace Lanravia
{
    /// <summary>
    /// 数据对象 EmailParamConfig 邮箱设置
    /// </summary>
    [Serializable]
    public class EmailParamConfig : IModels
    {
        /// <summary>
        /// Database key. On the first save, Update sets it from the ID that Insert returns, and
        /// GetModelbyId looks rows up by it.
        /// </summary>
        private long _ID;
        /// <summary>
        /// ID
        /// </summary>
        public long ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        /// <summary>
        /// Administrator address. The form hint says important notices such as order alerts are
        /// sent here, and the value must pass both a 1-100 length rule and the useremail pattern.
        /// </summary>
        private string _SuperEmail = string.Empty;
        /// <summary>
        /// 管理员邮箱
        /// </summary>
        public string SuperEmail
        {
            get { return _SuperEmail; }
            set { _SuperEmail = value; }
        }
        /// <summary>
        /// SMTP server host name, entered on the form as 1 to 200 characters.
        /// </summary>
        private string _SmtpPost = string.Empty;
        /// <summary>
        /// SMTP邮件服务器
        /// </summary>
        public string SmtpPost
        {
            get { return _SmtpPost; }
            set { _SmtpPost = value; }
        }
        /// <summary>
        /// Port number. It stays 0 on a new instance until a value is saved through the form.
        /// </summary>
        private int _SmtpPort;
        /// <summary>
        /// SMTP服务器端口
        /// </summary>
        public int SmtpPort
        {
            get { return _SmtpPort; }
            set { _SmtpPort = value; }
        }
        /// <summary>
        /// Sender display name used in outgoing mail, entered on the form as 1 to 100 characters.
        /// </summary>
        private string _SmtpName = string.Empty;
        /// <summary>
        /// SMTP服务器昵称
        /// </summary>
        public string SmtpName
        {
            get { return _SmtpName; }
            set { _SmtpName = value; }
        }
        /// <summary>
        /// Sending account address. Like SuperEmail, it must pass the useremail pattern as well as
        /// the length rule.
        /// </summary>
        private string _SmtpEmail = string.Empty;
        /// <summary>
        /// SMTP服务器邮箱
        /// </summary>
        public string SmtpEmail
        {
            get { return _SmtpEmail; }
            set { _SmtpEmail = value; }
        }
        /// <summary>
        /// Stored as entered on the form, where the field is labelled as the mailbox authorization
        /// code that goes with SmtpEmail.
        /// </summary>
        private string _SmtpPass = string.Empty;
        /// <summary>
        /// SMTP服务器密码
        /// </summary>
        public string SmtpPass
        {
            get { return _SmtpPass; }
            set { _SmtpPass = value; }
        }
        /// <summary>
        /// Filled from the select built by GetEnableSsl, whose option keys are the bool.ToString()
        /// texts "True" and "False".
        /// </summary>
        private bool _EnableSsl;
        /// <summary>
        /// SMTP服务器是否使用SSL加密SMTP服务器出现错误时可以尝试设为True
        /// </summary>
        public bool EnableSsl
        {
            get { return _EnableSsl; }
            set { _EnableSsl = value; }
        }
        /// <summary>
        /// Bound to a select built by GetDefaultCredentials, which uses the same "True" and "False"
        /// keys as the SSL select.
        /// </summary>
        private bool _DefaultCredentials;
        /// <summary>
        /// SMTP服务器是否需要提交用户名密码
        /// </summary>
        public bool DefaultCredentials
        {
            get { return _DefaultCredentials; }
            set { _DefaultCredentials = value; }
        }

        /// <summary>
        /// Template IDs refer to EmailTemplate rows listed by GetTemplate. The registration,
        /// password and edit-email selects offer no "0" option, while the four order-template
        /// selects do, with 0 labelled as not sending email.
        /// </summary>
        private long _regTemplateID;
        /// <summary>
        /// 注册账户成功邮件模板ID
        /// </summary>
        public long regTemplateID
        {
            get { return _regTemplateID; }
            set { _regTemplateID = value; }
        }
        private long _forgetTemplateID;
        /// <summary>
        /// 找回密码邮件模板ID
        /// </summary>
        public long forgetTemplateID
        {
            get { return _forgetTemplateID; }
            set { _forgetTemplateID = value; }
        }
        /// <summary>
        /// 修改邮箱邮件模板ID
        /// </summary>
        public long EditEmailTemplateID { get; set; }
        private long _wenjuanTemplateID;
        /// <summary>
        /// 问卷调查邮件模板ID
        /// </summary>
        public long wenjuanTemplateID
        {
            get { return _wenjuanTemplateID; }
            set { _wenjuanTemplateID = value; }
        }
        /// <summary>
        /// 联系人回复邮件模板ID
        /// </summary>
        public long ContactTemplateID { get; set; }
        /// <summary>
        /// 创建订单模板
        /// </summary>
        public long CreatTemplateID { get; set; }
        /// <summary>
        /// 支付订单模板
        /// </summary>
        public long PayTemplateID { get; set; }
        /// <summary>
        /// 发货订单模板
        /// </summary>
        public long ShipTemplateID { get; set; }
        /// <summary>
        /// 退款订单模板
        /// </summary>
        public long RefundTemplateID { get; set; }

        /// <summary>
        /// Free-form note edited in a KindEditor rich-text control, limited on the form to 40000
        /// characters.
        /// </summary>
        private string _Comment = "";
        /// <summary>
        /// 备注
        /// </summary>
        public string Comment
        {
            get { return _Comment; }
            set { _Comment = value; }
        }

        /// <summary>
        /// 邮件发送的方式
        /// </summary>
        public string EmailMode { get; set; } = string.Empty;

        /// <summary>
        /// Minimum gap between two requests for the same address. The form gives the unit as
        /// minutes and says 0 means no gap.
        /// </summary>
        private int _SpaceTime = 0;
        /// <summary>
        /// 两次之间发送的时间间隔
        /// </summary>
        public int SpaceTime
        {
            get { return _SpaceTime; }
            set { _SpaceTime = value; }
        }
        /// <summary>
        /// The form text adds that mail the site sends on its own does not count toward this or the
        /// other three limits.
        /// </summary>
        private int _LimitDayCount = 0;
        /// <summary>
        /// 同一邮箱第天发送的总数 0代表不限制
        /// </summary>
        public int LimitDayCount
        {
            get { return _LimitDayCount; }
            set { _LimitDayCount = value; }
        }
        private int _LimitMonthCount = 0;
        /// <summary>
        /// 同一邮箱连续一个月的总数  0代表不限制
        /// </summary>
        public int LimitMonthCount
        {
            get { return _LimitMonthCount; }
            set { _LimitMonthCount = value; }
        }
        private int _IPLimitDayCount = 0;
        /// <summary>
        /// 同一IP每天发送的总数  0代表不限制
        /// </summary>
        public int IPLimitDayCount
        {
            get { return _IPLimitDayCount; }
            set { _IPLimitDayCount = value; }
        }
        private int _IPLimitMonthCount = 0;
        /// <summary>
        /// 同一IP连续一个月发送的总数  0代表不限制
        /// </summary>
        public int IPLimitMonthCount
        {
            get { return _IPLimitMonthCount; }
            set { _IPLimitMonthCount = value; }
        }
        /// <summary>
        /// 状态
        /// </summary>
        public bool status { get; set; } = true;
        /// <summary>
        /// Set when the object is constructed. Update overwrites it for a first insert, and AddTime
        /// is not one of the form fields handed to SetChangeValue when an existing row is edited.
        /// </summary>
        private DateTime _addTime = TimeHelper.Now;
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddTime
        {
            get { return _addTime; }
            set { _addTime = value; }
        }
        /// <summary>
        /// Filled from IPUrlHelper.GetIP on the first insert and copied into LastIp at the same
        /// time.
        /// </summary>
        private string _addIp = string.Empty;
        /// <summary>
        /// 添加IP
        /// </summary>
        public string AddIp
        {
            get { return _addIp; }
            set { _addIp = value; }
        }
        /// <summary>
        /// Update stamps this field and LastIp with the current time and IP on both the insert path
        /// and the edit path, before writing.
        /// </summary>
        private DateTime _lastTime = TimeHelper.Now;
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime LastTime
        {
            get { return _lastTime; }
            set { _lastTime = value; }
        }
        private string _lastIp = string.Empty;
        /// <summary>
        /// 修改IP
        /// </summary>
        public string LastIp
        {
            get { return _lastIp; }
            set { _lastIp = value; }
        }
    }

    /// <summary>
    /// 数据管理对象 EmailParamConfigManager 邮箱设置
    /// </summary>
    public class EmailParamConfigManager
    {
        /// <summary>
        /// Returns the configuration, using the cache first. On a cache miss it loads the first
        /// stored row and caches it. When no row exists, nothing is cached, so each later call
        /// queries the database again. In that case it returns a new instance with status set to
        /// false, so callers never receive null and see mail as disabled. The value handed back is
        /// the result of Clone, not the reference held in the cache.
        /// </summary>
        public static EmailParamConfig GetConfigByCache()
        {
            EmailParamConfig model = null;
            // The key is Command followed by "_Cache_", which gives "EmailParamConfig_Cache_". It
            // falls under the prefix that RemoveCache clears.
            var obj = CacheHelper.Get(Command + "_Cache_");
            if (obj != null)
            {
                model = (EmailParamConfig)obj;
            }
            else
            {
                //查询数据
                model = GetModelbyAsc();
                if (model != null)
                {
                    //加入缓存
                    CacheHelper.Set(Command + "_Cache_", model);
                }
            }
            // Apart from status, the fallback keeps its field defaults: empty strings, and zero
            // ports, IDs and limits.
            if (model == null) model = new EmailParamConfig() { status = false };
            return model.Clone<EmailParamConfig>();
        }

        /// <summary>
        /// Shared prefix. GetConfigByCache builds its cache key from it, RemoveCache clears every
        /// key that starts with it plus an underscore, and Update passes it to ResultModel.
        /// </summary>
        public static string Command = "EmailParamConfig";
        /// <summary>
        /// 获取邮件设置
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetFormValidator(string groupName)
        {

            // Builds the admin form definition for the given group. Each item's second argument
            // matches the name of the EmailParamConfig property it edits, so a renamed property
            // must be renamed here as well. Update builds this form twice with group "1": once for
            // Check, and once to get the items passed to UI.SetChangeValue.
            return UIContextBase.SimpleFormValidator("邮箱设置", "EmailParamConfigManager_GetEmailUpdate")
                .SetGroup(groupName)
                .AddFormValidatorItem((op) =>
                {
                    // The options come from EmailHelper.GetEmailModeList. The Size rule has a
                    // minimum of 1 here, unlike the template selects further down, which use 0.
                    op
                    .Creat("邮件服务", "EmailMode", Lanravia.Enum.DoNetControl.ChosenSelect)
                    .SetDefaultValue(null)
                    .SetParam(EmailHelper.GetEmailModeList())
                    .SetOnShow("请选择发送邮件的服务", "请选择发送邮件的服务", "请选择发送邮件的服务")
                    .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Size, "1", int.MaxValue + "", "请选择发送邮件的服务"));
                })
                .AddFormValidatorItem((op) =>
                {
                    op
                  .Creat("管理员邮箱", "SuperEmail", Lanravia.Enum.DoNetControl.TextBox)
                  .SetDefaultValue("")
                  .SetOnShow("管理员邮箱用作收取重要信息，如订单提示等", "请输入管理员邮箱", "请输入管理员邮箱")
                  .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Size, "1", "100", "管理员邮箱请输入1-100字符"))
                  .SetRegexValidator(new RegexValidator(Lanravia.Enum.RegexEnum.useremail, "管理员邮箱请输入的正确格式",
                                                                 Lanravia.Enum.RegexValidatorCompareType.And, parAm: Lanravia.Enum.RegexValidatorParam.gi));
                })
                .AddFormValidatorItem((op) =>
                {
                    op
                  .Creat("邮件服务器", "SmtpPost", Lanravia.Enum.DoNetControl.TextBox)
                  .SetDefaultValue("")
                  .SetOnShow("邮件服务器是邮箱帐号分发服务器，例如：smtp.qiye.163.com", "请输入邮件服务器", "请输入邮件服务器")
                  .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Size, "1", "200", "邮件服务器请输入1-200字符"));
                })
                .AddFormValidatorItem((op) =>
                {
                    op
                  .Creat("服务器端口", "SmtpPort", Lanravia.Enum.DoNetControl.IntBox)
                  .SetDefaultValue("")
                  .SetOnShow("有些邮件服务器邮件服务器需要端口号,若不确定端口号则填写65536", "请输入邮件服务器端口", "请输入邮件服务器端口")
                  .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Number, "0", "65536", "服务器端口范围为0-65535"));
                })
                .AddFormValidatorItem((op) =>
                {
                    op
                  .Creat("发送人", "SmtpName", Lanravia.Enum.DoNetControl.TextBox)
                  .SetDefaultValue("")
                  .SetOnShow("发送人用作邮件中发送人的名称，例如:admin", "请输入发送人", "请输入发送人")
                  .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Size, "1", "100", "发送人请输入1-100字符"));
                })
                .AddFormValidatorItem((op) =>
                {
                    op
                  .Creat("邮箱账号", "SmtpEmail", Lanravia.Enum.DoNetControl.TextBox)
                  .SetDefaultValue("")
                  .SetOnShow("邮箱账号邮箱帐号用作发送网站信息", "请输入邮箱账号", "请输入邮箱账号")
                  .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Size, "1", "100", "邮箱账号请输入1-100字符"))
                  .SetRegexValidator(new RegexValidator(Lanravia.Enum.RegexEnum.useremail, "邮箱账号请输入正确的格式", Lanravia.Enum.RegexValidatorCompareType.And, parAm: Lanravia.Enum.RegexValidatorParam.gi));
                })
                .AddFormValidatorItem((op) =>
                {
                    op
                  .Creat("邮箱授权码", "SmtpPass", Lanravia.Enum.DoNetControl.TextBox)
                  .SetDefaultValue("")
                  .SetOnShow("邮箱授权码和邮箱帐号相配用来发送信息", "请输入邮箱授权码", "请输入邮箱授权码")
                  .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Size, "1", "100", "邮箱授权码请输入1-100字符"));
                })
                .AddFormValidatorItem((op) =>
                {
                    // Options come from GetEnableSsl, so the chosen key is the text "True" or
                    // "False".
                    op
                  .Creat("SSL加密", "EnableSsl", Lanravia.Enum.DoNetControl.ChosenSelect)
                  .SetDefaultValue(null)
                  .SetParam(EmailParamConfigManager.GetEnableSsl())
                  .SetOnShow("请选择SSL加密", "请选择SSL加密", "请选择SSL加密")
                  .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Size, "1", int.MaxValue + "", "请选择SSL加密"));
                })
                .AddFormValidatorItem((op) =>
                {
                    op
                  .Creat("身份认证", "DefaultCredentials", Lanravia.Enum.DoNetControl.ChosenSelect)
                  .SetDefaultValue(null)
                  .SetParam(EmailParamConfigManager.GetDefaultCredentials())
                  .SetOnShow("请选择身份认证", "请选择身份认证", "请选择身份认证")
                  .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Size, "1", int.MaxValue + "", "请选择身份认证"));
                })
                .AddFormValidatorItem((op) =>
                {
                    // GetTemplate(false) gives no "0" entry, and the Size minimum here is 0 rather
                    // than 1.
                    op
                  .Creat("注册模板", "regTemplateID", Lanravia.Enum.DoNetControl.ChosenSelect)
                  .SetDefaultValue("")
                  .SetParam(GetTemplate(false))
                  .SetOnShow("请选择注册模板", "请选择注册模板", "")
                  .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Size, "0", int.MaxValue + "", "请选择注册模板"));
                })
                .AddFormValidatorItem((op) =>
                {
                    op
                  .Creat("找回密码模板", "forgetTemplateID", Lanravia.Enum.DoNetControl.ChosenSelect)
                  .SetDefaultValue("")
                  .SetParam(GetTemplate(false))
                  .SetOnShow("请选择找回密码模板", "请选择找回密码模板", "")
                  .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Size, "0", int.MaxValue + "", "请选择找回密码模板"));
                })
                .AddFormValidatorItem((op) =>
                {
                    op
                  .Creat("修改邮箱模板", "EditEmailTemplateID", Lanravia.Enum.DoNetControl.ChosenSelect)
                  .SetDefaultValue("")
                  .SetParam(GetTemplate(false))
                  .SetOnShow("请选择修改邮箱模板", "请选择修改邮箱模板", "")
                  .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Size, "0", int.MaxValue + "", "请选择修改邮箱模板"));
                })
                .AddFormValidatorItem((op) =>
                {
                    // GetTemplate(true) puts a "0" option first, labelled as not using email, so
                    // each order event's mail can be switched off.
                    op
                  .Creat("创建订单模板", "CreatTemplateID", Lanravia.Enum.DoNetControl.ChosenSelect)
                  .SetDefaultValue("")
                  .SetParam(GetTemplate(true))
                  .SetOnShow("请选择创建订单模板", "请选择创建订单模板", "请选择创建订单模板")
                  .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Size, "0", int.MaxValue + "", "请选择创建订单模板"));
                })
                .AddFormValidatorItem((op) =>
                {
                    op
                  .Creat("支付订单模板", "PayTemplateID", Lanravia.Enum.DoNetControl.ChosenSelect)
                  .SetDefaultValue("")
                  .SetParam(GetTemplate(true))
                  .SetOnShow("请选择支付订单模板", "请选择支付订单模板", "请选择支付订单模板")
                  .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Size, "0", int.MaxValue + "", "请选择支付订单模板"));
                })
                .AddFormValidatorItem((op) =>
                {
                    op
                  .Creat("发货订单模板", "ShipTemplateID", Lanravia.Enum.DoNetControl.ChosenSelect)
                  .SetDefaultValue("")
                  .SetParam(GetTemplate(true))
                  .SetOnShow("请选择发货订单模板", "请选择发货订单模板", "请选择发货订单模板")
                  .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Size, "0", int.MaxValue + "", "请选择发货订单模板"));
                })
                .AddFormValidatorItem((op) =>
                {
                    op
                  .Creat("退款模板", "RefundTemplateID", Lanravia.Enum.DoNetControl.ChosenSelect)
                  .SetDefaultValue("")
                  .SetParam(GetTemplate(true))
                  .SetOnShow("请选择退款模板", "请选择退款模板", "请选择退款模板")
                  .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Size, "0", int.MaxValue + "", "请选择退款模板"));
                })
                .AddFormValidatorItem((op) =>
                {
                    // Number rule from 0 to int.MaxValue. Writing int.MaxValue + "" turns the
                    // bound into its decimal string, because the validator takes its bounds as
                    // strings.
                    op
                  .Creat("两次之间间隔", "SpaceTime", Lanravia.Enum.DoNetControl.IntBox)
                  .SetDefaultValue("")
                  .SetOnShow("同一邮箱地址两次请求发送之间的间隔时间，0不间隔，单位分钟", "请输入两次之间间隔时间", "请输入两次之间间隔时间")
                  .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Number, "0", int.MaxValue + "", "两次之间间隔为0-" + int.MaxValue + "之间的数字"));
                })
                .AddFormValidatorItem((op) =>
                {
                    op
                  .Creat("日限制数量", "LimitDayCount", Lanravia.Enum.DoNetControl.IntBox)
                  .SetDefaultValue("")
                  .SetOnShow("同一邮箱地址每日请求发送的邮件达到该数量禁止再发送，0不限制,网站主动发送不包含在内", "请输入邮箱地址日限制数量", "请输入邮箱地址日限制数量")
                  .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Number, "0", int.MaxValue + "", "邮箱地址日限制数量为0-" + int.MaxValue + "之间的数字"));
                })
                .AddFormValidatorItem((op) =>
                {
                    op
                  .Creat("月限制数量", "LimitMonthCount", Lanravia.Enum.DoNetControl.IntBox)
                  .SetDefaultValue("")
                  .SetOnShow("同一邮箱地址30日内请求发送的邮件达到该数量则禁止再发送，0不限制,网站主动发送不包含在内", "请输入邮箱地址月限制数量", "请输入邮箱地址月限制数量")
                  .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Number, "0", int.MaxValue + "", "邮箱地址月限制数量为0-" + int.MaxValue + "之间的数字"));
                })
                .AddFormValidatorItem((op) =>
                {
                    op
                  .Creat("IP日限制数量", "IPLimitDayCount", Lanravia.Enum.DoNetControl.IntBox)
                  .SetDefaultValue("")
                  .SetOnShow("同一IP每日请求发送的邮件达到该数量禁止再发送，0不限制,网站主动发送不包含在内", "请输入IP日限制数量", "请输入IP日限制数量")
                  .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Number, "0", int.MaxValue + "", "IP日限制数量为0-" + int.MaxValue + "之间的数字"));
                })
                .AddFormValidatorItem((op) =>
                {
                    op
                  .Creat("IP月限制数量", "IPLimitMonthCount", Lanravia.Enum.DoNetControl.IntBox)
                  .SetDefaultValue("")
                  .SetOnShow("同一IP30日内请求发送的邮件达到该数量则禁止再发送，0不限制,网站主动发送不包含在内", "请输入IP月限制数量", "请输入IP月限制数量")
                  .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Number, "0", int.MaxValue + "", "IP月限制数量为0-" + int.MaxValue + "之间的数字"));
                })
                .AddFormValidatorItem((op) =>
                {
                    // KindEditor is an HTML rich-text control, so the stored comment can hold
                    // markup. Its length is capped at 40000.
                    op
                  .Creat("备注", "Comment", Lanravia.Enum.DoNetControl.KindEditor)
                  .SetDefaultValue("")
                  .SetOnShow("请输入备注", "请输入备注", "")
                  .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Size, "0", "40000", "备注请输入40000个以内的字符"));
                })
                .AddFormValidatorItem((op) =>
                {
                    op
                  .Creat("邮件功能状态", "Status", Lanravia.Enum.DoNetControl.ChosenSelect)
                  .SetDefaultValue("")
                  .SetParam(EmailParamConfigManager.GetStatusShow())
                  .SetOnShow("请选择邮件功能状态", "请选择邮件功能状态", "请选择邮件功能状态")
                  .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.Size, "1", int.MaxValue + "", "请选择邮件功能状态"));
                });
        }

        #region 获取是否
        /// <summary>
        /// 状态
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetStatusShow()
        {
            // Keys come from bool.ToString(), which gives "False" and "True" as the option values
            // for the status select.
            return new Dictionary<string, string>
            {
                {false.ToString(),"锁定"},
                {true.ToString(),"正常"}
            };
        }

        /// <summary>
        /// 获取邮件模板
        /// </summary>
        /// <param name="isAllowEmpty"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetTemplate(bool isAllowEmpty)
        {
            // Builds an options map from template ID to template name. With isAllowEmpty set, the
            // "0" entry is added first. The query only takes rows with ID > 0, so no template key
            // can clash with "0", a clash that Dictionary.Add would reject with an exception. For
            // example, templates 3 and 5 with isAllowEmpty true give the keys "0", "3" and "5".
            Dictionary<string, string> d = new Dictionary<string, string>();
            if (isAllowEmpty)
            {
                d.Add("0", "不使用邮件");
            }
            // A null result is accepted and leaves only the optional "0" entry in the map.
            var mlist = EmailTemplateManager.GetAllList(0, li => li.ID > 0, m => m.ID, false);
            if (mlist != null)
            {
                foreach (var m in mlist)
                {
                    d.Add(m.ID.ToString(), m.TemplateName);
                }
            }
            return d;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <returns></returns>
        public static ResultModel Update(EmailParamConfig model)
        {
            // Saves the posted configuration. A null model fails with HandleError before any
            // validation. Otherwise the model is checked against the group "1" form, and if the
            // check fails, the validator's result is returned as it is.
            ResultModel result = new ResultModel(Command);
            if (model == null)
            {
                result.Set(false, (int)Enum.ErrorType.HandleError, "获取信息失败！");
                return result;
            }

            // Check replaces the result built above, so the later Set calls act on the validator's
            // result object.
            result = EmailParamConfigManager.GetFormValidator("1").Check(model);
            if (result.success)
            {
                result.Set(Command);
                //根据当前的参数的值进行判断走不同的业务分支
                var theModel = GetModelbyAsc();
                if (theModel == null)//代表之前还没有创建配置
                {
                    // New record: the add and last stamps get the same time and the same IP.
                    model.AddTime = TimeHelper.Now;
                    model.AddIp = IPUrlHelper.GetIP();
                    model.LastTime = model.AddTime;
                    model.LastIp = model.AddIp;

                    // Insert returns the new ID. A value above 0 counts as success, and anything
                    // else is reported as SystemError.
                    model.ID = DAL.EmailParamConfigServices.Insert(model);
                    if (model.ID > 0)
                    {
                        // The cache is cleared only after a successful write, so a failed insert
                        // or update leaves the old cached config in place.
                        RemoveCache();
                        result.Set(true, (int)Enum.ErrorType.IsSuccess, "操作成功！", model);
                    }
                    else
                    {
                        result.Set(false, (int)Enum.ErrorType.SystemError, "操作失败！");
                    }
                }
                else
                {
                    //进行修改添加本次对历史参数变更的记录
                    UI.SetChangeValue(theModel, model, EmailParamConfigManager.GetFormValidator("1").GetFormValidatorItemArray());
                    // The edit path writes theModel, not the posted model, so the object returned
                    // in the result is the stored row with the form fields applied.
                    theModel.LastTime = TimeHelper.Now;
                    theModel.LastIp = IPUrlHelper.GetIP();
                    if (DAL.EmailParamConfigServices.Update(theModel))
                    {
                        RemoveCache();
                        result.Set(true, 2001, "操作成功！", theModel);
                    }
                    else
                    {
                        result.Set(false, 2002, "操作失败！");
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// 获取需要SSL状态
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetEnableSsl()
        {
            // Uses the same "True" and "False" keys as GetStatusShow, labelled as required and not
            // required.
            return new Dictionary<string, string>
            {
                {true.ToString(),"需要"},
                {false.ToString(),"不需要"}
            };
        }

        /// <summary>
        /// 获取需要提交用户名和密码
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetDefaultCredentials()
        {
            return new Dictionary<string, string>
            {
                {true.ToString(),"需要"},
                {false.ToString(),"不需要"}
            };
        }
        #endregion

        #region 删除缓存
        /// <summary>
        /// 删除缓存
        /// </summary>
        private static void RemoveCache()
        {
            // Removes every cache entry whose key starts with "EmailParamConfig_", which includes
            // the entry that GetConfigByCache reads, and then calls EmailHelper.InitConfig. After
            // this, the next GetConfigByCache call falls through to the database.
            CacheHelper.RemoveStart(Command + "_");
            EmailHelper.InitConfig();
        }
        #endregion

        #region 获取数据
        /// <summary>
        /// 根据ID获取模型
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static EmailParamConfig GetModelbyId(long ID)
        {
            // Reads the database directly and does not touch the cache. It returns whatever the
            // service returns for an unknown ID.
            return DAL.EmailParamConfigServices.GetModelbyId(ID);
        }

        /// <summary>
        /// 获取配置数据
        /// </summary>
        /// <returns></returns>
        public static EmailParamConfig GetModelbyAsc()
        {
            // Requests the list with 1 and null as its first arguments, ordered by ID with the
            // flag false, and takes element 0. A null or empty list gives null, which both
            // GetConfigByCache and Update treat as no configuration stored yet.
            var list = Lanravia.MySystemData.MySystemDataServiceBase<EmailParamConfig>.GetAllList(1, null, li => li.ID, false);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            else return null;
        }
        #endregion
    }
}
