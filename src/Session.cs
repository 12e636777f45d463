/*
 * Wraps the ASP.NET session state of the current request in static helpers that store, read and
 * remove values. SessionHelper keeps one shared SessionOption, which the static constructor fills
 * from the cached cookie configuration and which Init can replace at any time. Set writes a value,
 * sets the session timeout from that option or from the caller, and copies the Secure and HttpOnly
 * flags onto the session id cookie. The read helpers return null or a caller-supplied default when
 * there is no current HTTP context.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Web;

namespace Lanravia
{
    public class SessionOption
    {
        /// <summary>
        /// Defaults are Secure off, HttpOnly on and a 20-minute expiry; Set reads Expires as a
        /// session timeout in minutes and clamps it to 1..1440.
        /// </summary>
        private bool _Secure = false;
        public bool Secure
        {
            get => _Secure;
            set => _Secure = value;
        }

        private bool _HttpOnly = true;
        public bool HttpOnly
        {
            get => _HttpOnly;
            set => _HttpOnly = value;
        }


        private int _Expires = 20;
        public int Expires
        {
            get => _Expires;
            set => _Expires = value;
        }


        public static readonly string SessionCookieName = "LanraviaCookie";
    }

    public class SessionHelper
    {
        /// <summary>
        /// Shared by every request; Init swaps the whole instance, so the change reaches every
        /// later Set.
        /// </summary>
        private static SessionOption _SessionOption;

        static SessionHelper()
        {
            // Gives the field a default instance before Init overwrites it with values from the
            // configuration.
            _SessionOption = new SessionOption();
            Init();
        }

        public static void Init()
        {
            // The configuration's IsSecure, HttpOnly and SessionInfoExpires map one to one onto
            // the new option.
            var config = SessionCookieConfigManager.GetConfigByCache();
            Init(new SessionOption
            {
                Secure = config.IsSecure,
                HttpOnly = config.HttpOnly,
                Expires = config.SessionInfoExpires,
            });
        }

        public static void Init(SessionOption sessionOption)
        {
            _SessionOption = sessionOption;
        }


        #region 方法

        /// <summary>
        /// 设置Session
        /// </summary>
        /// <param name="Sessionname"></param>
        /// <param name="Sessionvalue"></param>
        public static void Set(String Sessionname, object Sessionvalue, int? expires = null)
        {
            // A null argument falls back to the configured expiry; an explicit value applies to
            // this call only.
            if (expires == null)
            {
                expires = _SessionOption.Expires;
            }
            if (HttpContext.Current != null)
            {
                // A blank name or null value is ignored: nothing is stored and the timeout is left
                // unchanged.
                if (!string.IsNullOrWhiteSpace(Sessionname) && Sessionvalue != null)
                {
                    // Clamps to one minute through one day, so 0 becomes 1 and 2000 becomes 1440.
                    if (expires < 1)
                    {
                        expires = 1;
                    }
                    if (expires > 1440)
                    {
                        expires = 1440;
                    }
                    // Add overwrites an existing item of the same name; Timeout applies to the
                    // whole session, so the most recent Set decides it.
                    HttpContext.Current.Session.Add(Sessionname, Sessionvalue);
                    HttpContext.Current.Session.Timeout = expires.Value;//sessionid的累计一次过期时间
                    // Checks AllKeys first because the Response.Cookies indexer would create the
                    // cookie if it were missing; the flags are therefore set only on a session
                    // cookie that is already being sent.
                    if (HttpContext.Current.Response.Cookies.AllKeys.Contains("ASP.NET_SessionId"))
                    {
                        HttpContext.Current.Response.Cookies["ASP.NET_SessionId"].Secure = _SessionOption.Secure;
                        HttpContext.Current.Response.Cookies["ASP.NET_SessionId"].HttpOnly = _SessionOption.HttpOnly;
                    }

                }
            }
        }

        /// <summary>
        /// 设置Session（指定类型）
        /// </summary>
        public static void Set<T>(String Sessionname, T Sessionvalue, int? expires = null)
        {
            // Boxing sends a null reference value through the same null check, so it is not
            // stored.
            Set(Sessionname, (object)Sessionvalue, expires);
        }


        /// <summary>
        /// 移除指定Session
        /// </summary>
        /// <param name="Name"></param>
        public static void Remove(String name)
        {
            if (HttpContext.Current.Session != null)
            {
                HttpContext.Current.Session.Remove(name);
            }
        }

        /// <summary>
        /// 移除所有Session
        /// </summary>
        public static void RemoveAll()
        {
            if (HttpContext.Current != null)
            {
                // Copies the keys to a list first, because removing items while enumerating the
                // live key collection would invalidate the enumerator.
                foreach (var key in HttpContext.Current.Session.Keys.Cast<object>().ToList())
                {
                    HttpContext.Current.Session.Remove(key.ToString());
                }
            }
            HttpContext.Current.Session.Clear();
        }

        /// <summary>
        /// 移除所有前缀Session
        /// </summary>
        /// <param name="strStart"></param>
        public static void RemoveStart(string strStart)
        {
            if (HttpContext.Current != null)
            {
                // Uses the same key copy; for example, the prefix "cart_" removes "cart_1" and
                // keeps "user".
                foreach (var key in HttpContext.Current.Session.Keys.Cast<object>().ToList())
                {
                    if (key.ToString().StartsWith(strStart))
                    {
                        HttpContext.Current.Session.Remove(key.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// 获取Session指定值
        /// </summary>
        /// <param name="Sessionname"></param>
        /// <returns></returns>
        public static object Get(String Sessionname)
        {
            if (HttpContext.Current != null)
            {
                if (HttpContext.Current.Session != null)
                {
                    return HttpContext.Current.Session[Sessionname];
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取Session指定值，没有时返回类型默认值
        /// </summary>
        public static T Get<T>(String Sessionname)
        {
            return Get<T>(Sessionname, default(T));
        }

        public static T Get<T>(String Sessionname, T defaultValue)
        {
            if (HttpContext.Current != null)
            {
                try
                {
                    if (HttpContext.Current.Session != null)
                    {
                        // The default applies only to a missing or null item; an item of another
                        // type makes the cast throw, and the catch returns defaultValue instead.
                        // For example, the string "5" read as int yields defaultValue.
                        return (T)(HttpContext.Current.Session[Sessionname] ?? defaultValue);
                    }
                    else
                    {
                        return default(T);
                    }
                }
                catch
                {
                    return defaultValue;
                }

            }
            return defaultValue;
        }

        /// <summary>
        /// 获取Session所有键
        /// </summary>
        /// <returns></returns>
        public static NameObjectCollectionBase.KeysCollection Keys()
        {
            if (HttpContext.Current != null)
            {
                // Returns the live key collection of the session, not a copy.
                return HttpContext.Current.Session.Keys;
            }
            return null;
        }


        /// <summary>
        /// 获取Session所有值
        /// </summary>
        /// <returns></returns>
        public static MyDictionary<string, object> Get()
        {
            // Builds a name-to-value snapshot by reading each key through Get; it comes back empty
            // when there is no HTTP context.
            MyDictionary<string, object> Session = new MyDictionary<string, object>();
            if (HttpContext.Current != null)
            {
                var key = Keys();
                if (key != null)
                {
                    foreach (var item in key)
                    {
                        Session.Add(item.ToString(), Get(item.ToString()));
                    }
                }
            }
            return Session;
        }
        #endregion
    }
}
