/*
 * Holds the backend site's settings: title, icon, default page, language source, push mode, HTTPS,
 * redirect and IP options, and debug and logging switches, along with time and IP stamps for when
 * the record was added and last changed. The class is Serializable and implements IModels. Most
 * properties carry initial values, so a new instance already has usable defaults such as HTTPS
 * required, debug on, and tips shown for 3. IsReset is marked NotMapped, so it is not a stored
 * column under Entity Framework mapping, and any value set on it does not survive a reload.
 */
using Lanravia.Enum;
using System;
namespace Lanravia
{
    /// <summary>
    /// !WebConfig 网站配置信息
    /// </summary>
    [Serializable]
    public class WebConfig : IModels
    {
        #region IModels成员


        /// <summary>
        /// Starts at 0 until a stored record assigns an ID.
        /// </summary>
        private long _ID = 0;
        public long ID
        {
            get { return _ID; }
            set { _ID = value; }
        }



        private string _Title = string.Empty;
        /// <summary>
        /// 后台网站名称
        /// </summary>
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
        public string IPRedirectMode { get; set; } = string.Empty;
        private string _Favicon = string.Empty;
        /// <summary>
        /// 后台icon 图标
        /// </summary>
        public string Favicon
        {
            get { return _Favicon; }
            set { _Favicon = value; }
        }

        /// <summary>
        /// Defaults to true, which per the property's own description reads the language from the
        /// site's supported languages.
        /// </summary>
        private bool _LangFrom = true;
        /// <summary>
        /// 后台语言来源
        ///true从网站支持的语言读取 
        ///false从页面l=语言文件名称来获取
        /// </summary>
        public bool LangFrom
        {
            get { return _LangFrom; }
            set { _LangFrom = value; }
        }

        /// <summary>
        /// Defaults to true, like RequireHttps, IsSelectTree and IsShowIPAddress below.
        /// </summary>
        public bool IsCheckIFrame { get; set; } = true;


        public int ShowTipsTime { get; set; } = 3;
        private string _DefaultPage = "";
        /// <summary>
        /// 网站默认访问URL
        /// </summary>
        public string DefaultPage
        {
            get { return _DefaultPage; }
            set { _DefaultPage = value; }
        }


        private string _PushMode = "";
        /// <summary>
        /// 消息推送Mode
        /// </summary>
        public string PushMode
        {
            get { return _PushMode; }
            set { _PushMode = value; }
        }
        public bool RequireHttps { get; set; } = true;

        /// <summary>
        /// 是否为DeBug模式
        /// </summary>
        public bool isDeBug
        {
            get { return _isDeBug; }
            set { _isDeBug = value; }
        }

        /// <summary>
        /// 是否展示下拉列表树结构
        /// </summary>
        public bool IsSelectTree { get; set; } = true;
        /// <summary>
        /// https 绑定的域名
        /// </summary>
        public string HttpsDomain { get; set; } = string.Empty;


        /// <summary>
        /// This backing field for isDeBug is declared after the property. Its initial value of true
        /// means a new instance starts in debug mode.
        /// </summary>
        private bool _isDeBug = true;
        /// <summary>
        /// Both this field and _lastTime are set from TimeHelper.Now when the object is
        /// constructed. Unless they are assigned later, they hold the creation time of the instance
        /// rather than the time it was saved.
        /// </summary>
        private DateTime _addTime = TimeHelper.Now;
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime AddTime
        {
            get { return _addTime; }
            set { _addTime = value; }
        }

        private string _addIp = string.Empty;
        /// <summary>
        /// 操作IP
        /// </summary>
        public string AddIp
        {
            get { return _addIp; }
            set { _addIp = value; }
        }
        

     
        private DateTime _lastTime = TimeHelper.Now;
        /// <summary>
        /// 最近修改时间
        /// </summary>
        public DateTime LastTime
        {
            get { return _lastTime; }
            set { _lastTime = value; }
        }

        private string _lastIp = string.Empty;
        /// <summary>
        /// 最近修改IP
        /// </summary>
        public string LastIp
        {
            get { return _lastIp; }
            set { _lastIp = value; }
        }
        /// <summary>
        /// 重置
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool IsReset
        {
            get;
            set;
        }
        /// <summary>
        /// 是否使用EF日志
        /// </summary>
        public bool IsLogEFSql
        {
            get;
            set;
        }
        /// <summary>
        /// 是否保存Job日志到Mysql
        /// </summary>
        public bool IsJobLogMysql
        {
            get;
            set;
        }

        #endregion
        /// <summary>
        /// 是否展示客户端ip
        /// </summary>
        public bool IsShowIPAddress { get; set; } = true;
        /// <summary>
        /// 自定义URL重写模式
        /// </summary>
        public CustomUrlRedirectMode CustomUrlRedirectMode { get; set; } 
        
    }
}
