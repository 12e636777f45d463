/*
 * Wraps the Aliyun SMS OpenAPI (version 2017-05-25) in static methods that send a templated
 * message and that add, modify, delete or query message templates. Credentials, the signature,
 * template codes, limits and an on/off flag live in static state. InitConfig fills that state from
 * SmsParamConfigManager's cached config; the static constructor runs it once before first use, and
 * Init can run it again later. Each sending or template method first checks Status through
 * CheckStatus, and if the feature is off it returns that failure pair unchanged. Otherwise it
 * builds a new client and CommonRequest against Domain, posts it, decodes the UTF-8 JSON body into
 * AliyunResult, and treats Code "OK" as success. Failures inside the request code are caught and
 * returned in the message string of the bool/string pair rather than thrown.
 */
using Aliyun.Acs.Core;
using Aliyun.Acs.Core.Exceptions;
using Aliyun.Acs.Core.Http;
using Aliyun.Acs.Core.Profile;
using Lanravia.Enum;
using System;
using System.Collections.Generic;
using System.Text;

namespace Lanravia
{
    /// <summary>
    /// 短信相关
    /// </summary>
    public class SmsHelper
    {

        /// <summary>
        /// 初始化
        /// </summary>
        static SmsHelper()
        {
            // Static field and auto-property initializers run before this body, so the values
            // InitConfig assigns here are not reset by the empty defaults. Domain is resolved from
            // appSettings during that same type initialization, and InitConfig does not read it
            // again.
            InitConfig();
        }

        /// <summary>
        /// 短信接口域名,appSettings的AliyunSmsDomain可改
        /// </summary>
        private static string Domain = System.Configuration.ConfigurationManager.AppSettings["AliyunSmsDomain"] ?? "dysmsapi.aliyuncs.com";
        /// <summary>
        /// Sn
        /// </summary>
        private static string Sn = "";
        /// <summary>
        /// Password
        /// </summary>
        private static string Password = "";

        /// <summary>
        /// 是否开启
        /// </summary>
        public static bool Status { get; private set; } = false;
        /// <summary>
        /// 注册模板的CODE
        /// </summary>
        public static string regTemplateCode { get; private set; } = "";
        /// <summary>
        /// 忘记模板的CODE
        /// </summary>
        public static string forgetTemplateCode { get; private set; } = "";
        /// <summary>
        /// 报名模板的CODE
        /// </summary>
        public static string baoMingTemplateCode { get; private set; } = "";
        /// <summary>
        /// 签名
        /// </summary>
        private static string SignZh_cn = "";
        /// <summary>
        /// 发送间隔
        /// </summary>
        public static int SpaceTime { get; private set; } = 0;
        /// <summary>
        /// 每日限制数量-手机号
        /// </summary>
        public static int LimitDayCount { get; private set; } = 0;
        /// <summary>
        /// 每月限制数量-手机号
        /// </summary>
        public static int LimitMonthCount { get; private set; } = 0;
        /// <summary>
        /// 每日限制数量-IP
        /// </summary>
        public static int IPLimitDayCount { get; private set; } = 0;
        /// <summary>
        /// 每月限制数量IP
        /// </summary>
        public static int IPLimitMonthCount { get; private set; } = 0;
        /// <summary>
        /// 初始化配置文件
        /// </summary>
        public static void InitConfig()
        {
            // Reads the cached config. When a config comes back, this one pass replaces the
            // credentials, signature, template codes, limits and Status, so Init can reload
            // settings while the process keeps running.
            SmsParamConfig config = SmsParamConfigManager.GetModelByCache();
            // With no config, only Status changes. Credentials and template codes from an earlier
            // load stay in the fields, but CheckStatus then stops every request method before they
            // are used.
            if (config != null)
            {
                // Sn and Password become the credential pair handed to DefaultProfile.GetProfile
                // on every request, so they must hold a valid key id and secret for calls to
                // authenticate.
                Sn = config.Sn;
                Password = config.Password;
                SignZh_cn = config.SignZh_cn;
                regTemplateCode = config.regTemplateCode;
                forgetTemplateCode = config.forgetTemplateCode;
                baoMingTemplateCode = config.baoMingTemplateCode;
                // SpaceTime and the four mobile and IP limits are only stored here and exposed
                // read-only; no method in this class reads them.
                SpaceTime = config.SpaceTime;
                LimitDayCount = config.MobileLimitDayCount;
                LimitMonthCount = config.MobileLimitMonthCount;
                IPLimitDayCount = config.IPLimitDayCount;
                IPLimitMonthCount = config.IPLimitMonthCount;
                // Enablement comes from the config's own Status flag, so a config that loads
                // successfully can still switch the feature off.
                Status = config.Status;
            }
            else
            {
                // Clearing Status here makes every later send or template call return the
                // closed-feature notice until a reload finds a config again.
                Status = false;
            }
        }
        /// <summary>
        /// 初始化配置文件
        /// </summary>
        public void Init()
        {
            // Instance wrapper over InitConfig. It reloads the shared static state, so calling it
            // on any instance changes behaviour for every caller in the process.
            InitConfig();
        }

        #region 阿里云
        /// <summary>
        /// 检查状态
        /// </summary>
        /// <returns></returns>
        private static KeyValuePair<bool, string> CheckStatus()
        {
            // This is the single gate for the request methods. Its failure pair is passed straight
            // back to callers, so a disabled feature yields Key false with this fixed notice and
            // no network call.
            if (!Status)
            {
                return new KeyValuePair<bool, string>(false, "短信功能暂时关闭，我们正在努力更新！");
            }
            // Key true with an empty message tells callers to go on; the request methods only
            // return this pair when Key is false, so the empty text is never shown.
            return new KeyValuePair<bool, string>(true, "");
        }
        /// <summary>
        /// 返回短信签名
        /// </summary>
        /// <param name="lang"></param>
        /// <returns></returns>
        private static string GetSign(Language lang)
        {
            // Every Send puts this signature from InitConfig into the SignName parameter.
            return SignZh_cn;
        }

        /// <summary>
        /// 短信返回结果
        /// </summary>
        [Serializable]
        public class AliyunResult
        {
            /// <summary>
            /// 短信模板类型,短信类型，0:验证码，1:短信通知，2:推广短信，3:国际/港澳台消息
            /// </summary>
            public int TemplateType { get; set; }
            /// <summary>
            /// 模板状态，审核状态，0:审核中，1:审核通过，2:审核失败，3:未知状态
            /// </summary>
            public int TemplateStatus { get; set; }
            /// <summary>
            /// 模板名称
            /// </summary>
            public string TemplateName { get; set; }
            /// <summary>
            /// 模板内容
            /// </summary>
            public string TemplateContent { get; set; }
            /// <summary>
            /// 申请说明
            /// </summary>
            public string Reason { get; set; }
            /// <summary>
            /// 模板申请时间
            /// </summary>
            public string CreateDate { get; set; }
            /// <summary>
            /// Code
            /// </summary>
            public string TemplateCode { get; set; }
            /// <summary>
            /// 提示
            /// </summary>
            public string Message { get; set; }
            /// <summary>
            /// 请求ID
            /// </summary>
            public string RequestId { get; set; }
            /// <summary>
            /// 短信发送回执
            /// </summary>
            public string BizId { get; set; }
            /// <summary>
            /// 类型
            /// </summary>
            public string Code { get; set; }
        }
        /// <summary>
        /// 发送短信
        /// </summary>
        /// <param name="TemplateCode">短信模版</param>
        /// <param name="mobile">发送的手机号码</param>
        /// <param name="cont">短信内容变量</param>
        /// <param name="lang">地区</param>
        /// <returns></returns>
        public static KeyValuePair<bool, string> Send(string TemplateCode, string mobile, Dictionary<string, string> cont, Language lang = Language.Zh_Cn)
        {
            // A null variable map becomes an empty dictionary so the JSON extension gets an
            // object. Serialization happens here, before the status check in the core overload, so
            // it runs even when sending is off.
            cont = cont == null ? new Dictionary<string, string>() : cont;
            // Passes TimeHelper.Now as the time argument. All three Send overloads end in the
            // five-argument version.
            return Send(TemplateCode, mobile, cont.Lanravia_ToJsonString(), TimeHelper.Now, lang);
        }
        /// <summary>
        /// 发送短信
        /// </summary>
        /// <param name="TemplateCode">短信模版</param>
        /// <param name="mobile">发送的手机号码</param>
        /// <param name="cont">短信内容变量</param>
        /// <param name="lang">地区</param>
        /// <returns></returns>
        public static KeyValuePair<bool, string> Send(string TemplateCode, string mobile, string cont, Language lang = Language.Zh_Cn)
        {
            // Here cont must already be the JSON text for TemplateParam; it goes through
            // unchanged.
            return Send(TemplateCode, mobile, cont, TimeHelper.Now, lang);
        }
        /// <summary>
        /// 发送短信
        /// </summary>
        /// <param name="TemplateCode">短信模版</param>
        /// <param name="mobile">发送的手机号码</param>
        /// <param name="cont">短信内容变量</param>
        /// <param name="dt">发送时间</param>
        /// <param name="lang">地区</param>
        /// <returns></returns>
        public static KeyValuePair<bool, string> Send(string TemplateCode, string mobile, string cont, DateTime dt, Language lang = Language.Zh_Cn)
        {
            //检查是否开启
            KeyValuePair<bool, string> status = CheckStatus();
            // A disabled feature returns before the mobile number is even checked.
            if (!status.Key)
            {
                return status;
            }
            // Placeholder result; each branch below overwrites it before the return.
            var ret = new KeyValuePair<bool, string>(false, "发送失败");
            // The outer try covers building the profile, client and request, and reports failures
            // with the "发送错误：" prefix. Failures of the call itself get "发送失败！" from the inner
            // handlers, so the prefix tells the two stages apart.
            try
            {
                // A null, empty or whitespace-only mobile fails locally and never reaches the
                // service.
                if (!string.IsNullOrWhiteSpace(mobile))
                {
                    // A new profile and client are built on every call from the current Sn and
                    // Password, with "default" as the region id, so a reload through InitConfig
                    // takes effect on the next send.
                    IClientProfile profile = DefaultProfile.GetProfile("default", Sn, Password);
                    IAcsClient client = new DefaultAcsClient(profile);
                    CommonRequest request = new CommonRequest();
                    request.Method = MethodType.POST;
                    request.Domain = Domain;
                    // The version and Action select the SendSms operation. The template methods
                    // below build the same kind of request and differ only in Action and
                    // parameters.
                    request.Version = "2017-05-25";
                    request.Action = "SendSms";
                    // PhoneNumbers takes the mobile string exactly as given; nothing here trims it
                    // or checks its format.
                    request.AddQueryParameters("PhoneNumbers", mobile);
                    request.AddQueryParameters("SignName", GetSign(lang));
                    request.AddQueryParameters("TemplateCode", TemplateCode);
                    request.AddQueryParameters("TemplateParam", cont);
                    // OutId is filled with a fresh value from NumberHelper.RndDateTimeNum on every
                    // send.
                    request.AddQueryParameters("OutId", NumberHelper.RndDateTimeNum());
                    try
                    {
                        // GetCommonResponse performs the POST. SDK-reported errors arrive as
                        // ServerException or ClientException and are caught below.
                        CommonResponse response = client.GetCommonResponse(request);
                        // The body is decoded as UTF-8 and parsed into AliyunResult. That type has
                        // properties for both send receipts (BizId, RequestId) and template data,
                        // so every method here uses it. If parsing yields null, reading Code
                        // throws and the general catch below reports it.
                        AliyunResult result = JsonHelper.StringToJson<AliyunResult>(Encoding.UTF8.GetString(response.HttpResponse.Content));
                        // Only the exact string "OK" counts as success. Any other Code becomes Key
                        // false with the service's Message appended to the failure prefix.
                        if (result.Code == "OK")
                        {
                            // A successful send returns the service's Message, not the raw JSON
                            // body that the template methods return.
                            ret = new KeyValuePair<bool, string>(true, result.Message);
                        }
                        else
                        {
                            ret = new KeyValuePair<bool, string>(false, "发送失败！" + result.Message);
                        }
                    }
                    catch (ServerException ex)
                    {
                        // Server errors, client errors and any other exception all produce the
                        // same prefix plus the exception message, so callers can only tell them
                        // apart by reading the text.
                        ret = new KeyValuePair<bool, string>(false, "发送失败！" + ex.Message);
                    }
                    catch (ClientException ex)
                    {
                        ret = new KeyValuePair<bool, string>(false, "发送失败！" + ex.Message);
                    }
                    catch (Exception ex)
                    {
                        ret = new KeyValuePair<bool, string>(false, "发送失败！" + ex.Message);
                    }
                }
                else
                {
                    // A blank number is reported with its own message instead of the generic send
                    // failure.
                    ret = new KeyValuePair<bool, string>(false, "手机号码为空");
                }
            }
            catch (Exception ex)
            {
                // Last-resort handler for failures outside the inner try, such as building the
                // profile or client; callers still get a pair instead of an exception.
                ret = new KeyValuePair<bool, string>(false, "发送错误：" + ex.Message);
            }
            return ret;
        }

        /// <summary>
        /// 申请短信模板
        /// </summary>
        /// <param name="templateType">短信类型，0:验证码，1:短信通知，2:推广短信，3:国际/港澳台消息</param>
        /// <param name="templateName">短信模板名称</param>
        /// <param name="templateContent">短信内容</param>
        /// <param name="remark">申请用途</param>
        /// <returns></returns>
        public static KeyValuePair<bool, string> AddSmsTemplate(TemplateType templateType, string templateName, string templateContent, string remark)
        {
            //检查是否开启
            KeyValuePair<bool, string> status = CheckStatus();
            // Same gate as Send: a disabled feature returns before any argument is checked.
            if (!status.Key)
            {
                return status;
            }
            var ret = new KeyValuePair<bool, string>(false, "操作失败");
            try
            {
                // Both name and content must be non-blank. The remark is not checked and is sent
                // as given.
                if (!string.IsNullOrWhiteSpace(templateName) && !string.IsNullOrWhiteSpace(templateContent))
                {
                    IClientProfile profile = DefaultProfile.GetProfile("default", Sn, Password);
                    IAcsClient client = new DefaultAcsClient(profile);
                    CommonRequest request = new CommonRequest();
                    request.Method = MethodType.POST;
                    request.Domain = Domain;
                    request.Version = "2017-05-25";
                    request.Action = "AddSmsTemplate";
                    // The enum goes out as its underlying integer in decimal text, so a member
                    // with value 2 is sent as "2", matching the numeric type codes listed in the
                    // parameter comment.
                    request.AddQueryParameters("TemplateType", ((int)templateType).ToString());
                    request.AddQueryParameters("TemplateName", templateName);
                    request.AddQueryParameters("TemplateContent", templateContent);
                    request.AddQueryParameters("Remark", remark);
                    try
                    {
                        CommonResponse response = client.GetCommonResponse(request);
                        // The raw JSON is kept because success returns it whole. This lets the
                        // caller read fields such as TemplateCode, which this method doesn't
                        // extract.
                        string js = Encoding.UTF8.GetString(response.HttpResponse.Content);
                        AliyunResult result = JsonHelper.StringToJson<AliyunResult>(js);
                        if (result.Code == "OK")
                        {
                            // Unlike Send, success carries the full response body rather than
                            // Message.
                            ret = new KeyValuePair<bool, string>(true, js);
                        }
                        else
                        {
                            // A non-OK Code, for example a rejected template, comes back as Key
                            // false with the service's explanation appended.
                            ret = new KeyValuePair<bool, string>(false, "操作失败！" + result.Message);
                        }
                    }
                    catch (ServerException ex)
                    {
                        ret = new KeyValuePair<bool, string>(false, "操作失败！" + ex.Message);
                    }
                    catch (ClientException ex)
                    {
                        ret = new KeyValuePair<bool, string>(false, "操作失败！" + ex.Message);
                    }
                    catch (Exception ex)
                    {
                        ret = new KeyValuePair<bool, string>(false, "操作失败！" + ex.Message);
                    }
                }
                else
                {
                    // Blank name or content fails locally with this message and no request.
                    ret = new KeyValuePair<bool, string>(false, "短信模板名称或内容为空");
                }
            }
            catch (Exception ex)
            {
                // Reached only when building the profile, client or request throws; the "操作错误："
                // prefix separates it from call failures, which use "操作失败！".
                ret = new KeyValuePair<bool, string>(false, "操作错误：" + ex.Message);
            }
            return ret;
        }

        /// <summary>
        /// 修改短信模板
        /// </summary>
        /// <param name="templateType">短信类型，0:验证码，1:短信通知，2:推广短信，3:国际/港澳台消息</param>
        /// <param name="templateCode">模板CODE</param>
        /// <param name="templateName">短信模板名称</param>
        /// <param name="templateContent">短信内容</param>
        /// <param name="remark">申请用途</param>
        /// <returns></returns>
        public static KeyValuePair<bool, string> ModifySmsTemplate(TemplateType templateType, string templateCode, string templateName, string templateContent, string remark)
        {
            //检查是否开启
            KeyValuePair<bool, string> status = CheckStatus();
            if (!status.Key)
            {
                return status;
            }
            var ret = new KeyValuePair<bool, string>(false, "操作失败");
            try
            {
                // Only templateCode is required here. Type, name, content and remark are passed
                // through unchecked.
                if (!string.IsNullOrWhiteSpace(templateCode))
                {
                    IClientProfile profile = DefaultProfile.GetProfile("default", Sn, Password);
                    IAcsClient client = new DefaultAcsClient(profile);
                    CommonRequest request = new CommonRequest();
                    request.Method = MethodType.POST;
                    request.Domain = Domain;
                    request.Version = "2017-05-25";
                    request.Action = "ModifySmsTemplate";
                    request.AddQueryParameters("TemplateType", ((int)templateType).ToString());
                    request.AddQueryParameters("TemplateName", templateName);
                    // TemplateCode selects the existing template that the new type, name, content
                    // and remark apply to.
                    request.AddQueryParameters("TemplateCode", templateCode);
                    request.AddQueryParameters("TemplateContent", templateContent);
                    request.AddQueryParameters("Remark", remark);
                    try
                    {
                        CommonResponse response = client.GetCommonResponse(request);
                        string js = Encoding.UTF8.GetString(response.HttpResponse.Content);
                        AliyunResult result = JsonHelper.StringToJson<AliyunResult>(js);
                        if (result.Code == "OK")
                        {
                            // Success returns the full response JSON, as AddSmsTemplate does.
                            ret = new KeyValuePair<bool, string>(true, js);
                        }
                        else
                        {
                            ret = new KeyValuePair<bool, string>(false, "操作失败！" + result.Message);
                        }
                    }
                    catch (ServerException ex)
                    {
                        ret = new KeyValuePair<bool, string>(false, "操作失败！" + ex.Message);
                    }
                    catch (ClientException ex)
                    {
                        ret = new KeyValuePair<bool, string>(false, "操作失败！" + ex.Message);
                    }
                    catch (Exception ex)
                    {
                        ret = new KeyValuePair<bool, string>(false, "操作失败！" + ex.Message);
                    }
                }
                else
                {
                    // A blank code fails locally; Delete and Query use the same message for the
                    // same case.
                    ret = new KeyValuePair<bool, string>(false, "短信模板CODE为空");
                }
            }
            catch (Exception ex)
            {
                ret = new KeyValuePair<bool, string>(false, "操作错误：" + ex.Message);
            }
            return ret;
        }

        /// <summary>
        /// 删除短信模板
        /// </summary>
        /// <param name="templateCode">模板CODE</param>
        /// <returns></returns>
        public static KeyValuePair<bool, string> DeleteSmsTemplate(string templateCode)
        {
            //检查是否开启
            KeyValuePair<bool, string> status = CheckStatus();
            if (!status.Key)
            {
                return status;
            }
            var ret = new KeyValuePair<bool, string>(false, "操作失败");
            try
            {
                // Nothing but the code is needed to delete, so only that argument is validated.
                if (!string.IsNullOrWhiteSpace(templateCode))
                {
                    IClientProfile profile = DefaultProfile.GetProfile("default", Sn, Password);
                    IAcsClient client = new DefaultAcsClient(profile);
                    CommonRequest request = new CommonRequest();
                    request.Method = MethodType.POST;
                    request.Domain = Domain;
                    request.Version = "2017-05-25";
                    // Only TemplateCode is sent. Whether the template exists is decided by the
                    // service, and a non-OK Code returns as a failure with its Message.
                    request.Action = "DeleteSmsTemplate";
                    request.AddQueryParameters("TemplateCode", templateCode);
                    try
                    {
                        CommonResponse response = client.GetCommonResponse(request);
                        string js = Encoding.UTF8.GetString(response.HttpResponse.Content);
                        AliyunResult result = JsonHelper.StringToJson<AliyunResult>(js);
                        if (result.Code == "OK")
                        {
                            // On success the raw response JSON is returned, since a delete has no
                            // data this method extracts.
                            ret = new KeyValuePair<bool, string>(true, js);
                        }
                        else
                        {
                            ret = new KeyValuePair<bool, string>(false, "操作失败！" + result.Message);
                        }
                    }
                    catch (ServerException ex)
                    {
                        ret = new KeyValuePair<bool, string>(false, "操作失败！" + ex.Message);
                    }
                    catch (ClientException ex)
                    {
                        ret = new KeyValuePair<bool, string>(false, "操作失败！" + ex.Message);
                    }
                    catch (Exception ex)
                    {
                        ret = new KeyValuePair<bool, string>(false, "操作失败！" + ex.Message);
                    }
                }
                else
                {
                    ret = new KeyValuePair<bool, string>(false, "短信模板CODE为空");
                }
            }
            catch (Exception ex)
            {
                ret = new KeyValuePair<bool, string>(false, "操作错误：" + ex.Message);
            }
            return ret;
        }

        /// <summary>
        /// 查询短信模板
        /// </summary>
        /// <param name="templateCode">模板CODE</param>
        /// <returns></returns>
        public static KeyValuePair<bool, string> QuerySmsTemplate(string templateCode)
        {
            //检查是否开启
            KeyValuePair<bool, string> status = CheckStatus();
            if (!status.Key)
            {
                return status;
            }
            var ret = new KeyValuePair<bool, string>(false, "操作失败");
            try
            {
                // A blank code returns the code-empty failure without a request.
                if (!string.IsNullOrWhiteSpace(templateCode))
                {
                    IClientProfile profile = DefaultProfile.GetProfile("default", Sn, Password);
                    IAcsClient client = new DefaultAcsClient(profile);
                    CommonRequest request = new CommonRequest();
                    request.Method = MethodType.POST;
                    request.Domain = Domain;
                    request.Version = "2017-05-25";
                    // The reply to this action carries template fields such as TemplateStatus,
                    // TemplateType, TemplateName and TemplateContent, all of which AliyunResult
                    // can hold; their numeric codes are listed on that class.
                    request.Action = "QuerySmsTemplate";
                    request.AddQueryParameters("TemplateCode", templateCode);
                    try
                    {
                        CommonResponse response = client.GetCommonResponse(request);
                        string js = Encoding.UTF8.GetString(response.HttpResponse.Content);
                        AliyunResult result = JsonHelper.StringToJson<AliyunResult>(js);
                        if (result.Code == "OK")
                        {
                            // Callers receive the JSON text, not the parsed object, and must
                            // deserialize it again to read the template's status or content.
                            ret = new KeyValuePair<bool, string>(true, js);
                        }
                        else
                        {
                            ret = new KeyValuePair<bool, string>(false, "操作失败！" + result.Message);
                        }
                    }
                    catch (ServerException ex)
                    {
                        ret = new KeyValuePair<bool, string>(false, "操作失败！" + ex.Message);
                    }
                    catch (ClientException ex)
                    {
                        ret = new KeyValuePair<bool, string>(false, "操作失败！" + ex.Message);
                    }
                    catch (Exception ex)
                    {
                        ret = new KeyValuePair<bool, string>(false, "操作失败！" + ex.Message);
                    }
                }
                else
                {
                    ret = new KeyValuePair<bool, string>(false, "短信模板CODE为空");
                }
            }
            catch (Exception ex)
            {
                // Same outer fallback as the other template methods: failures before the call
                // become "操作错误：" plus the exception message.
                ret = new KeyValuePair<bool, string>(false, "操作错误：" + ex.Message);
            }
            return ret;
        }
        #endregion
    }
}
