using System;
using System.Linq.Expressions;

namespace Lanravia
{
	/// <summary>
	/// Session或Cookie的选择
	/// </summary>
	[Serializable]
	public class SessionCookieConfig : IModels
	{

        /// <summary>
        /// A new instance starts with these defaults: cookies on, session off, HttpOnly and Secure
        /// on, both lifetimes 20, and single login for admin and user on.
        /// </summary>
        private long _ID;

        /// <summary>
        /// 是否使用Session
        /// </summary>		
        private bool _isSession;

        /// <summary>
        /// 是否HttpOnly，
        /// </summary>		
        private bool _HttpOnly = true;
        /// <summary>
        /// ID
        /// </summary>
        public long ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// 是否使用Session
        /// </summary>
        public bool IsSession
        {
            get { return _isSession; }
            set { _isSession = value; }
        }

        /// <summary>
        /// 是否HttpOnly，表示只能在HTTP/https中调用，能够很方便的预防XSS攻击。
        /// </summary>
        public bool HttpOnly
        {
            get { return _HttpOnly; }
            set { _HttpOnly = value; }
        }

        /// <summary>
        /// 是否是Secure
        /// </summary>		
        private bool _IsSecure = true;

        /// <summary>
        /// 是否是Secure
        /// </summary>
        public bool IsSecure
        {
            get { return _IsSecure; }
            set { _IsSecure = value; }
        }

        /// <summary>
        /// 登录URL
        /// </summary>		
        public string UserLoginUrl { get; set; } = string.Empty;

        /// <summary>
        /// 指定Session过期时间 （-1代表永不过期  单位：分钟）
        /// </summary>
        private int _sessionInfoExpires = 20;
        /// <summary>
        /// 指定Session过期时间 （-1代表永不过期  单位：分钟）
        /// </summary>
        public int SessionInfoExpires
        {
            // There is no range check, so any int is stored as given.
            get { return _sessionInfoExpires; }
            set { _sessionInfoExpires = value; }
        }
        /// <summary>
        /// 是否使用Cookie
        /// </summary>		
        private bool _isCookies = true;
        /// <summary>
        /// 是否使用Cookie
        /// </summary>
        public bool IsCookies
        {
            get { return _isCookies; }
            set { _isCookies = value; }
        }

        /// <summary>
        /// 指定Cookies过期时间（-1代表永不过期  单位：分钟）
        /// </summary>		
        private int _cookieInfoExpires = 20;
        /// <summary>
        /// 指定Cookies过期时间（-1代表永不过期  单位：分钟）
        /// </summary>
        public int CookieInfoExpires
        {
            // There is no range check, so any int is stored as given.
            get { return _cookieInfoExpires; }
            set { _cookieInfoExpires = value; }
        }

        /// <summary>
        /// 是否开启管理员登录单点设置
        /// </summary>		
        private bool _IsAdminSigle = true;
        /// <summary>
        /// 是否开启管理员登录单点设置
        /// </summary>
        public bool IsAdminSigle
        {
            get { return _IsAdminSigle; }
            set { _IsAdminSigle = value; }
        }
        /// <summary>
        /// 是否开启用户登录单点设置
        /// </summary>		
        private bool _IsUserSigle = true;
        /// <summary>
        /// 是否开启用户登录单点设置
        /// </summary>
        public bool IsUserSigle
        {
            get { return _IsUserSigle; }
            set { _IsUserSigle = value; }
        }

        /// <summary>
        /// 是否记住账号
        /// </summary>		
        private bool _IsRememberAccount = true;
        /// <summary>
        /// 是否记住账号
        /// </summary>
        public bool IsRememberAccount
        {
            get { return _IsRememberAccount; }
            set { _IsRememberAccount = value; }
        }


        /// <summary>
        /// 添加时间
        /// </summary>		
        private DateTime _addTime = TimeHelper.Now;
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddTime
        {
            // AddTime and LastTime are set when the object is constructed, not when it is saved,
            // unless the saving code overwrites them.
            get { return _addTime; }
            set { _addTime = value; }
        }

        /// <summary>
        /// 添加IP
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
        /// 最后一次修改时间
        /// </summary>		
        private DateTime _lastTime = TimeHelper.Now;
        /// <summary>
        /// 最后一次修改时间
        /// </summary>
        public DateTime LastTime
        {
            get { return _lastTime; }
            set { _lastTime = value; }
        }

        /// <summary>
        /// 最后一次修改IP
        /// </summary>		
        private string _lastIp = string.Empty;
        /// <summary>
        /// 最后一次修改IP
        /// </summary>
        public string LastIp
        {
            get { return _lastIp; }
            set { _lastIp = value; }
        }

    }
}
