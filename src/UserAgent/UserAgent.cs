
/*
 * Wraps a user-agent string and builds browser and operating-system descriptions from it on
 * demand. The string is stored once by the constructor and exposed read-only. Each description is
 * created from it on first access and reused on later reads.
 */
namespace Lanravia.UserAgent
{
    /// <summary>
    /// 用户UserAgent
    /// </summary>
    public class UserAgent
    {
        #region 字段
        private string _userAgent;
        private ClientBrowser _browser;
        private ClientOS _os;
        #endregion

        #region 属性
        /// <summary>
        /// User Agent
        /// </summary>
        public string User_Agent { get { return _userAgent; } }
        #endregion

        #region 构造函数
        /// <summary>
        /// 初始化。
        /// </summary>
        /// <param name="userAgent">User Agent。</param>
        public UserAgent(string userAgent)
        {
            // The value is stored as given, null included; no parsing happens until Browser or OS
            // is read.
            _userAgent = userAgent;
        }
        #endregion

        #region 浏览器
        /// <summary>
        /// 浏览器。
        /// </summary>
        public ClientBrowser Browser
        {
            get
            {
                // The browser object is created on the first read and cached in the field, so
                // later reads return the same instance.
                if (_browser == null)
                {
                    _browser = new ClientBrowser(_userAgent);
                }

                return _browser;
            }
        }
        #endregion

        #region 操作系统
        /// <summary>
        /// 操作系统。
        /// </summary>
        public ClientOS OS
        {
            get
            {
                // Follows the same first-read caching as Browser, independently, so reading one
                // does not build the other.
                if (_os == null)
                {
                    _os = new ClientOS(_userAgent);
                }

                return _os;
            }
        }

        #endregion
    }
}
