/*
 * Carries an operation's outcome (success flag, numeric error, string error code, raw message,
 * optional placeholder values, login flag and payload) and renders a display message on demand.
 * The constructors and most Set overloads reset these outcome fields together and return the
 * instance for chaining. showMessage later resolves the text through LangHelper using Lang,
 * command and errorCode, then applies every FormatData entry through RegexHelper. The non-generic
 * ResultModel repeats the same surface with object content, so chains keep the derived type.
 * AuthorizeIHelper keeps login data in session, cookie or both under "T_"-prefixed names, and
 * AuthorizeIdentity carries a typed user model on the request principal.
 */
using System;
using System.Collections.Generic;

namespace Lanravia
{
    /// <summary>
    /// 用于返回操作结果的模型类
    /// </summary>
    /// <typeparam name="T">操作结果要返回的内容的类型</typeparam>
    public class ResultModel<T>
    {
        /// <summary>
        /// 操作是否成功
        /// </summary>
        public bool success { get; set; }

        /// <summary>
        /// 此错误是否需要登录
        /// </summary>
        public bool isNeedLogin { get; set; }

        /// <summary>
        /// 错误编码
        /// </summary>
        public long errorNum { get; set; }

        /// <summary>
        /// 错误编码以e开头
        /// </summary>
        public string errorCode { get; set; } = string.Empty;

        /// <summary>
        /// 子类重载
        /// </summary>
        public virtual T content { get; set; }

        /// <summary>
        /// Placeholder values for the rendered message; null means none. The KeyValuePair-taking
        /// Set overloads fill it and ToResultModel copies it. The constructors and the other
        /// outcome-setting Set overloads reset it to null, so values from an earlier outcome do not
        /// carry over into a new one.
        /// </summary>
        protected MyDictionary<string, object> FormatData;

        /// <summary>
        /// 语言ID0-简体中文 1-香港繁体 2-台湾繁体 3-英文(American English) 4-英语(British English) 5-日语 6-韩语
        /// </summary>
        public long Lang { get; set; }

        /// <summary>
        /// 显示消息体
        /// </summary>
        public string showMessage
        {
            // No caching: the text is rebuilt on each read, so later changes to Lang, command,
            // errorCode or FormatData show up in the next read.
            get
            {
                return getMessage();
            }
        }

        /// <summary>
        /// Chooses between the raw message and a language lookup. A failed LangPack command returns
        /// priMessage directly, without calling LangHelper. Otherwise a positive errorNum or a
        /// non-blank errorCode triggers LangHelper.GetLang with Lang, command, errorCode and
        /// priMessage, and with neither of them priMessage is used. Example: errorNum 2001 (code
        /// "e2001") does a lookup, while errorNum 0 with code "" returns priMessage.
        /// </summary>
        private string getMessage()
        {
            var ret = "";

            // This assigns the command property itself, so reading showMessage once with a blank
            // command leaves command set to BaseLangMessage afterwards.
            if (string.IsNullOrWhiteSpace(command))
            {
                command = "BaseLangMessage";
            }

            if (command == "LangPack"&&!success)
            {
                ret = priMessage;
            }
            else
            {
                if (errorNum > 0)
                {
                    ret = LangHelper.GetLang(Lang, command, errorCode, priMessage, true);
                }
                else
                {
                    // Reached for outcomes built from a string code, where errorNum is 0 or less
                    // and the code alone selects the lookup.
                    if (!string.IsNullOrWhiteSpace(errorCode))
                    {
                        ret = LangHelper.GetLang(Lang, command, errorCode, priMessage, true);
                    }
                    else
                    {
                        ret = priMessage;
                    }
                }
            }

            // Each entry is passed to RegexHelper.Replace with its key and the value's string
            // form, with a null value giving an empty string. Each replacement works on the result
            // of the previous one.
            if (FormatData != null)
            {
                foreach (KeyValuePair<string, object> item in FormatData)
                {
                    ret = RegexHelper.Replace(ret, item.Key, item.Value?.ToString() ?? "");
                }
            }

            return ret;
        }

        /// <summary>
        /// 操作命令
        /// </summary>
        public string command { get; set; } = string.Empty;

        /// <summary>
        /// The caller's raw message, kept apart from showMessage. It is either returned as is or
        /// handed to the language lookup, and ToResultModel copies it across.
        /// </summary>
        protected string priMessage { get; set; } = string.Empty;

        /// <summary>
        /// 初始化结果
        /// </summary>
        /// <param name="command">操作命令</param>
        public ResultModel(string command, long language = 0, bool isSuccess = false)
        {
            success      = isSuccess;
            this.command = command;
            isNeedLogin  = false;
            // A new result starts with errorNum 1000000 and errorCode "e1000000", so showMessage
            // goes through the language lookup with the initial priMessage. The exception is a
            // failed LangPack command, which returns priMessage directly.
            errorNum     = 1000000;
            errorCode    = "e" + errorNum;
            Lang = language;
            priMessage   = "初始化数据！";
            FormatData   = null;
            content      = default;
        }

        /// <summary>
        /// 初始化结果
        /// </summary>
        /// <param name="isSuccess">操作是否成功</param>
        /// <param name="command">操作命令</param>
        /// <param name="currentErrorNum">错误编码</param>
        /// <param name="currentErrorMsg">错误描述</param>
        /// <param name="content">操作返回结果</param>
        public ResultModel(bool isSuccess, string command, long currentErrorNum, string currentErrorMsg, T content = default, bool isneedLogin = false)
        {
            success      = isSuccess;
            this.command = command;
            isNeedLogin  = isneedLogin;

            errorNum = currentErrorNum;
            // A positive number becomes a code by prefixing "e", e.g. 2001 gives "e2001". Zero or
            // a negative number clears the code, so showMessage returns priMessage without a
            // lookup.
            if (currentErrorNum > 0)
            {
                errorCode = "e" + errorNum;
            }
            else
            {
                errorCode = "";
            }
            priMessage = currentErrorMsg;
            FormatData = null;
            this.content = content;
        }

        /// <summary>
        /// 初始化结果
        /// </summary>
        /// <param name="isSuccess">操作是否成功</param>
        /// <param name="command">操作命令</param>
        /// <param name="currentErrorNum">错误编码</param>
        /// <param name="currentErrorMsg">错误描述</param>
        /// <param name="content">操作返回结果</param>
        public ResultModel(bool isSuccess, string command, string currentErrorNum, string currentErrorMsg, T content = default, bool isneedLogin = false)
        {
            success      = isSuccess;
            this.command = command;
            isNeedLogin  = isneedLogin;

            // String-code form: errorNum is forced to 0 and the string is stored verbatim as
            // errorCode, with no "e" added. An empty or blank string therefore means no lookup.
            errorNum   = 0;
            errorCode  = currentErrorNum;
            priMessage = currentErrorMsg;
            FormatData = null;
            this.content = content;
        }

        //静态方法
        public static ResultModel<T> Creat(string command, long language = 0)
        {
            // Returns a result in the initial state set by the first constructor, unsuccessful
            // unless changed later.
            return new ResultModel<T>(command, language, false);
        }

        /// <summary>
        /// Resets the outcome in place exactly as the matching constructor does and returns this
        /// instance for chaining. Lang is kept, so a language set earlier with Set(long) or
        /// SetCurrentPostLang survives.
        /// </summary>
        public ResultModel<T> Set(bool isSuccess, string command, long currentErrorNum, string currentErrorMsg, T content = default, bool isneedLogin = false)
        {
            success      = isSuccess;
            this.command = command;
            isNeedLogin  = isneedLogin;

            errorNum = currentErrorNum;
            if (currentErrorNum > 0)
            {
                errorCode = "e" + errorNum;
            }
            else
            {
                errorCode = "";
            }
            priMessage = currentErrorMsg;
            FormatData = null;
            this.content = content;

            return this;
        }

        public ResultModel<T> Set(bool isSuccess, string command, string currentErrorNum, string currentErrorMsg, T content = default, bool isneedLogin = false)
        {
            success      = isSuccess;
            this.command = command;
            isNeedLogin  = isneedLogin;

            errorNum = 0;
            errorCode = currentErrorNum;
            priMessage = currentErrorMsg;
            FormatData = null;
            this.content = content;

            return this;
        }

        /// <summary>
        /// Changes only the command; error fields, message and placeholders stay as they were.
        /// </summary>
        public ResultModel<T> Set(string command)
        {
            this.command = command;
            return this;
        }

        public ResultModel<T> Set(long language)
        {
            Lang = language;
            return this;
        }

        /// <summary>
        /// Takes the language ID from the posted "lang" value through PostHelper.GetLong, with 0
        /// given as its default argument.
        /// </summary>
        public ResultModel<T> SetCurrentPostLang()
        {
            Lang = Lanravia.PostHelper.GetLong("lang", 0);
            return this;
        }

        /// <summary>
        /// 重新渲染
        /// </summary>
        /// <param name="isSuccess">操作是否成功</param>
        /// <param name="currentErrorNum">错误编码</param>
        /// <param name="currentErrorMsg">错误描述</param>
        /// <param name="content">操作返回结果</param>
        public ResultModel<T> Set(bool isSuccess, long currentErrorNum, string currentErrorMsg, T content = default, bool isneedLogin = false)
        {
            // Same reset as the full Set but without a command parameter, so the current command
            // and Lang are both kept.
            success     = isSuccess;
            isNeedLogin = isneedLogin;
            errorNum    = currentErrorNum;
            if (currentErrorNum > 0)
            {
                errorCode = "e" + errorNum;
            }
            else
            {
                errorCode = "";
            }
            priMessage = currentErrorMsg;
            FormatData = null;
            this.content = content;

            return this;
        }

        public ResultModel<T> Set(bool isSuccess, string currentErrorNum, string currentErrorMsg, T content = default, bool isneedLogin = false)
        {
            success     = isSuccess;
            isNeedLogin = isneedLogin;
            errorNum    = 0;
            errorCode   = currentErrorNum;
            priMessage  = currentErrorMsg;
            FormatData  = null;
            this.content = content;

            return this;
        }

        /// <summary>
        /// Placeholder form: currentErrorMsg.Key becomes the raw message and currentErrorMsg.Value
        /// becomes the substitutions that showMessage applies after choosing the text. The numeric
        /// code follows the same "e" prefix rule as the other long overloads.
        /// </summary>
        public ResultModel<T> Set(bool isSuccess, long currentErrorNum, KeyValuePair<string, MyDictionary<string, object>> currentErrorMsg, T content = default, bool isneedLogin = false)
        {
            success     = isSuccess;
            isNeedLogin = isneedLogin;
            errorNum    = currentErrorNum;
            if (currentErrorNum > 0)
            {
                errorCode = "e" + errorNum;
            }
            else
            {
                errorCode = "";
            }
            priMessage = currentErrorMsg.Key;
            FormatData = currentErrorMsg.Value;
            this.content = content;

            return this;
        }

        /// <summary>
        /// String-code counterpart of the overload above: errorNum is 0, the code is taken
        /// verbatim, and the pair supplies the message and placeholders.
        /// </summary>
        public ResultModel<T> Set(bool isSuccess, string currentErrorNum, KeyValuePair<string, MyDictionary<string, object>> currentErrorMsg, T content = default, bool isneedLogin = false)
        {
            success     = isSuccess;
            isNeedLogin = isneedLogin;
            errorNum    = 0;
            errorCode   = currentErrorNum;
            priMessage  = currentErrorMsg.Key;
            FormatData  = currentErrorMsg.Value;
            this.content = content;

            return this;
        }

        /// <summary>
        /// 转换为系统返回结果
        /// </summary>
        public ResultModel ToResultModel()
        {
            // Builds a non-generic copy carrying every field, including FormatData and the login
            // flag, with content as object. The initializer immediately overwrites what the
            // constructor set, so only the initializer values matter.
            return new ResultModel(command,Lang,false)
            {
                command = this.command,
                Lang = this.Lang,
                success = this.success,
                errorNum = this.errorNum,
                errorCode = this.errorCode,
                priMessage = this.priMessage,
                content = this.content,
                isNeedLogin = this.isNeedLogin,
                FormatData =this.FormatData
            };
        }
    }

    /// <summary>
    /// 系统返回结果（内容为object）
    /// </summary>
    public class ResultModel : ResultModel<object>
    {
        public ResultModel(string command, long language = 0, bool isSuccess = false) : base(command, language, isSuccess) { }

        public ResultModel(bool isSuccess, string command, long currentErrorNum, string currentErrorMsg, object content = null, bool isneedLogin = false) : base(isSuccess, command, currentErrorNum, currentErrorMsg, content, isneedLogin) { }

        public ResultModel(bool isSuccess, string command, string currentErrorNum, string currentErrorMsg, object content = null, bool isneedLogin = false) : base(isSuccess, command, currentErrorNum, currentErrorMsg, content, isneedLogin) { }

        //静态方法
        public static new ResultModel Creat(string command, long language = 0)
        {
            // Hides the generic Creat so ResultModel.Creat returns the non-generic type.
            return new ResultModel(command, language, false);
        }

        /// <summary>
        /// Each new Set here only hides the generic overload to return ResultModel instead of
        /// ResultModel&lt;object&gt;. The base call does the work, so a chain started on
        /// ResultModel keeps that type throughout.
        /// </summary>
        public new ResultModel Set(bool isSuccess, string command, long currentErrorNum, string currentErrorMsg, object content = null, bool isneedLogin = false)
        {
            base.Set(isSuccess, command, currentErrorNum, currentErrorMsg, content, isneedLogin);
            return this;
        }

        public new ResultModel Set(bool isSuccess, string command, string currentErrorNum, string currentErrorMsg, object content = null, bool isneedLogin = false)
        {
            base.Set(isSuccess, command, currentErrorNum, currentErrorMsg, content, isneedLogin);
            return this;
        }

        public new ResultModel Set(string command)
        {
            base.Set(command);
            return this;
        }

        public new ResultModel Set(long language)
        {
            base.Set(language);
            return this;
        }

        public new ResultModel SetCurrentPostLang()
        {
            base.SetCurrentPostLang();
            return this;
        }

        public new ResultModel Set(bool isSuccess, long currentErrorNum, string currentErrorMsg, object content = null, bool isneedLogin = false)
        {
            base.Set(isSuccess, currentErrorNum, currentErrorMsg, content, isneedLogin);
            return this;
        }

        public new ResultModel Set(bool isSuccess, string currentErrorNum, string currentErrorMsg, object content = null, bool isneedLogin = false)
        {
            base.Set(isSuccess, currentErrorNum, currentErrorMsg, content, isneedLogin);
            return this;
        }

        public new ResultModel Set(bool isSuccess, long currentErrorNum, KeyValuePair<string, MyDictionary<string, object>> currentErrorMsg, object content = null, bool isneedLogin = false)
        {
            base.Set(isSuccess, currentErrorNum, currentErrorMsg, content, isneedLogin);
            return this;
        }

        public new ResultModel Set(bool isSuccess, string currentErrorNum, KeyValuePair<string, MyDictionary<string, object>> currentErrorMsg, object content = null, bool isneedLogin = false)
        {
            base.Set(isSuccess, currentErrorNum, currentErrorMsg, content, isneedLogin);
            return this;
        }
    }

    /// <summary>
    /// Stores, reads and removes login data for a caller-given key in session storage, cookies or
    /// both, as selected by the cached SessionCookieConfig. The storage names are "T_" + key +
    /// "_Session" and "T_" + key + "_Cookies".
    /// </summary>
    public class AuthorizeIHelper
    {
        /// <summary>
        /// Passed to CookieHelper on both write and read, so cookies are written and decoded with
        /// the same setting.
        /// </summary>
        private static bool isEncode = true;//加密cookies

        public static void SetAuthorize(string key, MyDictionary<string, string> cookiesData, bool isRem = false)
        {
            //默认配置
            SessionCookieConfig sessionCookieConfig = SessionCookieConfigManager.GetConfigByCache();
            if (sessionCookieConfig.IsSession)
            {
                SessionHelper.Set<MyDictionary<string, string>>("T_" + key + "_Session", cookiesData, 1440);
            }
            // Cookies are written when enabled or whenever session storage is off, so with both
            // flags false the data still ends up in a cookie rather than nowhere.
            if (sessionCookieConfig.IsCookies || (!sessionCookieConfig.IsSession))
            {
                //设置cookies
                int CookitInfoExpires = sessionCookieConfig.CookieInfoExpires;
                // A non-positive configured lifetime falls back to 10 minutes, and isRem replaces
                // the lifetime with one year from TimeHelper.Now.
                if (CookitInfoExpires <= 0)
                {
                    CookitInfoExpires = 10;
                }
                DateTime setCookitSaveExpires = TimeHelper.Now.AddMinutes(CookitInfoExpires);
                if (isRem)
                {
                    setCookitSaveExpires = TimeHelper.Now.AddYears(1);
                }
                CookieHelper.Set("T_" + key + "_Cookies", cookiesData, setCookitSaveExpires, isEncode);
            }
        }

        /// <summary>
        /// 设置用户所有请求的身份标识对象
        /// </summary>
        /// <param name="principal">用户所有请求的身份标识对象</param>
        public static void SetPrincipal(System.Security.Claims.ClaimsPrincipal principal)
        {
            // Sets the thread principal and, inside a web request, HttpContext.User as well.
            // AuthorizeIdentity.GetPrincipal reads back only the HttpContext side.
            System.Threading.Thread.CurrentPrincipal = principal;
            if (System.Web.HttpContext.Current != null)
            {
                System.Web.HttpContext.Current.User = principal;
            }
        }

        /// <summary>
        /// 获取用户所有请求的身份标识对象
        /// </summary>
        /// <typeparam name="T">用户业务对象模型</typeparam>
        /// <returns></returns>
        public static AuthorizeIdentity<T> GetPrincipal<T>()
        {
            return AuthorizeIdentity.GetPrincipal<T>();
        }

        public static void RemoveAuthorize(string key)
        {
            SessionCookieConfig sessionCookieConfig = SessionCookieConfigManager.GetConfigByCache();
            if (sessionCookieConfig.IsSession)
            {
                SessionHelper.Remove("T_" + key + "_Session");
            }
            // Mirrors the condition used when storing, so removal targets the same places
            // SetAuthorize writes to under the current configuration.
            if (sessionCookieConfig.IsCookies || (!sessionCookieConfig.IsSession))
            {
                CookieHelper.Remove("T_" + key + "_Cookies");
            }
        }

        public static MyDictionary<string, string> GetAuthorizeSession(string key)
        {
            MyDictionary<string, string> cookiesDataObj = null;
            // Returns null when nothing is stored under the session name; the typed read happens
            // only after the untyped check finds an entry.
            if (SessionHelper.Get("T_" + key + "_Session") != null)
            {
                cookiesDataObj = SessionHelper.Get<MyDictionary<string, string>>("T_" + key + "_Session");
            }
            return cookiesDataObj;
        }

        public static MyDictionary<string, string> GetAuthorizeCookies(string key)
        {
            return CookieHelper.GetMyDictionary("T_" + key + "_Cookies", isEncode);
        }
    }

    public class AuthorizeIdentity
    {
        /// <summary>
        /// 获取用户所有请求的身份标识对象
        /// </summary>
        /// <typeparam name="T">用户业务对象模型</typeparam>
        /// <returns></returns>
        public static AuthorizeIdentity<T> GetPrincipal<T>()
        {
            // Returns null outside a web request or when the current identity is not an
            // AuthorizeIdentity<T>; the as cast yields null instead of throwing on a mismatch.
            AuthorizeIdentity<T> retModel = null;
            if (System.Web.HttpContext.Current != null)
            {
                retModel = System.Web.HttpContext.Current.User.Identity as AuthorizeIdentity<T>;
            }
            return retModel;
        }
    }

    /// <summary>
    /// 身份标识业务模型
    /// </summary>
    public class AuthorizeIdentity<TKey> : System.Security.Claims.ClaimsIdentity
    {
        /// <summary>
        /// The full name of TKey is passed to ClaimsIdentity as the authentication type, matching
        /// the AuthenticationType override. A null user leaves UserModel at its default.
        /// </summary>
        public AuthorizeIdentity(TKey user) : base(typeof(TKey).FullName)
        {
            if (user != null)
            {
                UserModel = user;
            }
            else
            {
                UserModel = default(TKey);
            }
        }

        /// <summary>
        /// 身份认证类型
        /// </summary>
        public override string AuthenticationType
        {
            get
            {
                return typeof(TKey).FullName;
            }
        }

        /// <summary>
        /// 用户业务对象模型
        /// </summary>
        public TKey UserModel { get; private set; }
    }
}
