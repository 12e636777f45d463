/*
 * Reads, writes and expires browser cookies for the current ASP.NET request through static helpers
 * that share one option set. The static constructor calls Init, which loads a cached
 * session-cookie configuration and copies its secure, HTTP-only and lifetime values into the
 * shared CookieOption, along with the login flags. Set stores either a plain string or a
 * JSON-serialized dictionary, optionally DES-encoded with the class key, and the Get methods undo
 * those steps in reverse order. The Remove methods expire cookies by queuing an empty copy dated
 * in the past, and Remove with a key rewrites the dictionary cookie through Set.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Lanravia
{
    /// <summary>
    /// Holds the attributes given to the cookies CookieHelper writes; a new instance starts
    /// HTTP-only with a 20-minute lifetime, not secure, and SameSite at its zero member None.
    /// </summary>
    public class CookieOption
    {
        private bool _HttpOnly = true;
        /// <summary>
        /// Lifetime in minutes; Set adds it to the current time when no explicit expiry is passed,
        /// so 20 gives a cookie that lasts 20 minutes from the call.
        /// </summary>
        private int _Expires = 20;
        private SameSiteMode _SameSite;
        private bool _Secure;

        public bool HttpOnly
        {
            get => _HttpOnly;
            set => _HttpOnly = value;
        }

        public int Expires
        {
            get => _Expires;
            set => _Expires = value;
        }

        public SameSiteMode SameSite
        {
            get => _SameSite;
            set => _SameSite = value;
        }

        public bool Secure
        {
            get => _Secure;
            set => _Secure = value;
        }

        /// <summary>
        /// Nested inside CookieOption, so outside code must refer to it as
        /// CookieOption.SameSiteMode.
        /// </summary>
        public enum SameSiteMode
        {
            None,
            Lax,
            Strict
        }
    }

    public class CookieHelper
    {
        /// <summary>
        /// Cookie的key
        /// </summary>
        private static string _CookieKey = "YOUR_COOKIE_KEY";
        /// <summary>
        /// Shared by all calls and replaced wholesale by Init. The object passed to
        /// Init(CookieOption) is kept by reference, so later changes to that object affect cookies
        /// written afterwards.
        /// </summary>
        private static CookieOption _CookieOption = new CookieOption();

        /// <summary>
        /// 是否被设置成管理员唯一登录(某B/S平台上面最强选项)
        /// </summary>
        public static bool IsAdminSigle { get; private set; } = false;
        /// <summary>
        /// 是否被设置成用户唯一登录(某B/S平台上面最强选项)
        /// </summary>
        public static bool IsUserSigle { get; private set; } = false;

        /// <summary>
        /// Cookie跟着浏览会话的有效期（如果浏览器关闭，Cookie会消失）
        /// </summary>
        public static int CookieInfoExpires { get; private set; } = 20;

        /// <summary>
        /// 构造函数
        /// </summary>
        static CookieHelper()
        {
            // Runs once, before the first use of any member. A later explicit call to Init reloads
            // the configuration.
            Init();
        }

        public static void Init()
        {
            // One cached configuration supplies the cookie attributes and the public login flags.
            // CookieInfoExpires sets both the option lifetime and the public property, so the two
            // are equal after this call.
            var config = SessionCookieConfigManager.GetConfigByCache();
            Init(new CookieOption
            {
                Secure = config.IsSecure,
                HttpOnly = config.HttpOnly,
                Expires = config.CookieInfoExpires
            });
            IsAdminSigle = config.IsAdminSigle;
            IsUserSigle = config.IsUserSigle;
            CookieInfoExpires = config.CookieInfoExpires;
        }

        /// <summary>
        /// Replaces only the cookie attributes; the login flags and CookieInfoExpires keep whatever
        /// values they had.
        /// </summary>
        public static void Init(CookieOption cookieOption)
        {
            _CookieOption = cookieOption;
        }


        /// <summary>
        /// 新增Cookie
        /// </summary>
        /// <param name="cookieName"></param>
        /// <param name="cookieValue"></param>
        /// <param name="expires"></param>
        /// <param name="isEncode"></param>
        public static void Set(string cookieName, string cookieValue, DateTimeOffset? expires = null, bool isEncode = true, bool httpOnly = true)
        {
            // The default expiry is local now plus the option lifetime. For example, a lifetime of
            // 20 at 10:00 gives 10:20, which is converted to UTC for the cookie.
            if (expires == null)
            {
                expires = DateTimeOffset.Now.AddMinutes(_CookieOption.Expires);
            }
            // An empty or whitespace name or value writes nothing and returns silently, so Set
            // cannot be used to blank a cookie; use Remove instead.
            if (string.IsNullOrWhiteSpace(cookieName) || string.IsNullOrWhiteSpace(cookieValue))
            {
                return;
            }
            // Get must be called with the same isEncode value; otherwise it returns the encoded
            // text or passes plain text to the decoder.
            if (isEncode)
            {
                cookieValue = EncodingHelper.DesEncode(cookieValue, _CookieKey);
            }
            //实例化HttpCookie
            HttpCookie apCook = new HttpCookie(cookieName)
            {
                Value = cookieValue,
                Expires = expires.Value.UtcDateTime,
                Secure = _CookieOption.Secure,
                HttpOnly = _CookieOption.HttpOnly
            };
            // Adding the cookie to the response collection emits it with this response. Secure and
            // HttpOnly come from the shared option.
            HttpContext.Current.Response.Cookies.Add(apCook);
        }

        /// <summary>
        /// Serializes the dictionary to JSON, then encodes it when isEncode is true. A null
        /// dictionary writes nothing, while an empty one is still stored.
        /// </summary>
        public static void Set(string cookieName, Dictionary<string, string> cookieValue, DateTimeOffset? expires = null, bool isEncode = true, bool httpOnly = true)
        {
            if (expires == null)
            {
                expires = DateTimeOffset.Now.AddMinutes(_CookieOption.Expires);
            }
            if (string.IsNullOrWhiteSpace(cookieName) || cookieValue == null)
            {
                return;
            }
            string dicString = JsonHelper.ToJsonString(cookieValue);
            if (isEncode)
            {
                dicString = EncodingHelper.DesEncode(dicString, _CookieKey);
            }
            //实例化HttpCookie
            HttpCookie apCook = new HttpCookie(cookieName)
            {
                Value = dicString,
                Expires = expires.Value.UtcDateTime,
                Secure = _CookieOption.Secure,
                HttpOnly = _CookieOption.HttpOnly
            };
            HttpContext.Current.Response.Cookies.Add(apCook);
        }

        /// <summary>
        /// 获取Cookie
        /// </summary>
        /// <param name="cookiename"></param>
        /// <returns></returns>
        public static string Get(string cookiename, bool isEncode = true)
        {
            // Returns null when there is no current context or no cookie by that name. A blank or
            // whitespace value is returned as it is, without decoding.
            string cookieValue = null;
            if (HttpContext.Current != null && HttpContext.Current.Request.Cookies != null)
            {
                HttpCookie apCook = HttpContext.Current.Request.Cookies[cookiename];
                if (apCook != null)
                {
                    cookieValue = apCook.Value;
                    if (!string.IsNullOrWhiteSpace(cookieValue))
                    {
                        if (isEncode)
                        {
                            cookieValue = EncodingHelper.DesDecode(cookieValue, _CookieKey);
                        }
                    }
                }
            }
            return cookieValue;
        }

        /// <summary>
        /// 获取Cookie
        /// </summary>
        /// <param name="cookiename"></param>
        /// <returns></returns>
        public static MyDictionary<string, string> GetMyDictionary(string cookiename, bool isEncode = true)
        {
            // Starts empty, so callers get a non-null dictionary when the context, the cookie or
            // its value is missing. Otherwise, the decoded JSON replaces it.
            MyDictionary<string, string> keyValue = new MyDictionary<string, string>();
            if (HttpContext.Current != null && HttpContext.Current.Request.Cookies != null)
            {
                HttpCookie muinfo = HttpContext.Current.Request.Cookies[cookiename];
                if (muinfo != null)
                {
                    string mu = muinfo.Value;
                    if (!string.IsNullOrEmpty(mu))
                    {
                        if (isEncode)
                        {
                            mu = EncodingHelper.DesDecode(mu, _CookieKey);
                        }
                        keyValue = JsonHelper.JsonToMyDictionary<string, string>(mu);
                    }
                }
            }

            return keyValue;
        }

        /// <summary>
        /// Reads one entry from a dictionary cookie. Here key names the cookie and cookiename names
        /// the entry inside it, so the order is the reverse of the single-value Get. Returns null
        /// when the cookie or the entry is absent.
        /// </summary>
        public static string Get(string key, string cookiename, bool isEncode = true)
        {
            string cookieValue = null;
            var values = GetMyDictionary(key, isEncode);
            if (values.ContainsKey(cookiename))
            {
                cookieValue = values.GetStringValue(cookiename);
            }
            return cookieValue;
        }

        /// <summary>
        /// Copies raw request values by name without decoding. When a name repeats, the indexer
        /// assignment overwrites the earlier value instead of throwing, so the last cookie with
        /// that name wins.
        /// </summary>
        public static Dictionary<string, string> GetAllCookies()
        {
            var keyValues = new Dictionary<string, string>();

            if (HttpContext.Current != null && HttpContext.Current.Request.Cookies != null)
            {
                foreach (var cookieKey in HttpContext.Current.Request.Cookies.Keys)
                {
                    HttpCookie cookie = HttpContext.Current.Request.Cookies[cookieKey.ToString()];
                    if (cookie != null)
                    {
                        string cookieValue = cookie.Value;
                        if (keyValues.ContainsKey(cookieKey.ToString()))
                        {
                            keyValues[cookieKey.ToString()] = cookieValue;
                        }
                        else
                        {
                            keyValues.Add(cookieKey.ToString(), cookieValue);
                        }
                    }
                }
            }

            return keyValues;
        }


        /// <summary>
        /// 移除
        /// </summary>
        /// <param name="name"></param>
        public static void Remove(string name)
        {
            // Drops any cookie of this name already queued in the response, then queues an empty
            // one dated a day in the past so the browser discards it.
            if (HttpContext.Current != null)
            {
                HttpContext.Current.Response.Cookies.Remove(name);
                HttpCookie myCookie = new HttpCookie(name)
                {
                    Expires = TimeHelper.Now.AddDays(-1.0),
                    Secure = _CookieOption.Secure,
                    HttpOnly = _CookieOption.HttpOnly
                };
                HttpContext.Current.Response.Cookies.Add(myCookie);
            }
        }

        /// <summary>
        /// 移除
        /// </summary>
        /// <param name="name"></param>
        public static void Remove(string key, string name, bool isEncode = true)
        {
            // Read, modify, write: the remaining entries go back through Set with a fresh default
            // expiry, so removing one entry also renews the cookie's lifetime. Nothing is written
            // when the entry is absent.
            var values = GetMyDictionary(key, isEncode);
            if (values.ContainsKey(name))
            {
                values.Remove(name);
                Set(key, values, null, isEncode);
            }

        }

        /// <summary>
        /// 移除所有Cookie
        /// </summary>
        public static void RemoveAll()
        {
            // Walks the names the browser sent in this request, so only those cookies are expired.
            // Cookies that exist only in this response under other names are left alone.
            if (HttpContext.Current != null)
            {
                foreach (var key in HttpContext.Current.Request.Cookies.AllKeys)
                {
                    HttpContext.Current.Response.Cookies.Remove(key.ToString());
                    HttpCookie myCookie = new HttpCookie(key.ToString())
                    {
                        Expires = TimeHelper.Now.AddDays(-1.0),
                        Secure = _CookieOption.Secure,
                        HttpOnly = _CookieOption.HttpOnly
                    };
                    HttpContext.Current.Response.Cookies.Add(myCookie);
                }
            }
        }

        /// <summary>
        /// 移除以某开头Cookie
        /// </summary>
        /// <param name="strStart"></param>
        public static void RemoveStart(string strStart)
        {
            if (HttpContext.Current != null)
            {
                // Uses culture-sensitive StartsWith. An empty prefix matches every name, so the
                // result then equals RemoveAll.
                foreach (var key in HttpContext.Current.Request.Cookies.AllKeys)
                {
                    if (key.ToString().StartsWith(strStart))
                    {
                        HttpContext.Current.Response.Cookies.Remove(key.ToString());
                        HttpCookie myCookie = new HttpCookie(key.ToString())
                        {
                            Expires = TimeHelper.Now.AddDays(-1.0),
                            Secure = _CookieOption.Secure,
                            HttpOnly = _CookieOption.HttpOnly
                        };
                        HttpContext.Current.Response.Cookies.Add(myCookie);
                    }
                }
            }
        }
    }
}
