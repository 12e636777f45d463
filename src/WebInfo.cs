/*
 * Holds one website's configuration as a serializable model: its identity and copy source, name
 * and logos, paths and domain, SMTP server, browser title and SEO meta text, footer markup and
 * script, theme colour, on/off status, audit times and IPs, and multi-language translation
 * switches. Each member is a plain get/set with no validation, so any value, including null, can
 * be assigned. The strings start empty, the theme starts with a fixed colour, and the status and
 * translation switches start true.
 */
using System;

namespace Lanravia
{
    /// <summary>
    /// Allows runtime serialization of the whole object, including the compiler-generated backing
    /// fields of the auto-properties.
    /// </summary>
    [Serializable]
    public class WebInfo : IModels
    {
        private long _ID;
        /// <summary>
        /// [公开] 自动编号与其它表关联的自动编号键
        /// </summary>
        public long ID { get { return _ID; } set { _ID = value; } }
        /// <summary>
        /// Has no initializer, so a new instance holds the enum's zero value.
        /// </summary>
        public Enum.CopyWebType CopyWebType
        {
            get;
            set;
        }
        /// <summary>
        /// Defaults to 0 until it is assigned.
        /// </summary>
        public Int64 CopyWebInfoId
        {
            get;
            set;
        }

        /// <summary>
        /// Backing strings start as string.Empty rather than null, so reading a property on a fresh
        /// instance never yields null.
        /// </summary>
        private string _Name = string.Empty;
        /// <summary>
        /// [公开] 网站名称
        /// </summary>
        public string Name { get { return _Name; } set { _Name = value; } }

        private string _Logo = string.Empty;
        /// <summary>
        /// 网站Logo
        /// </summary>
        public string Logo { get { return _Logo; } set { _Logo = value; } }


        private string _MobileLogo = string.Empty;
        /// <summary>
        /// 移动端Logo
        /// </summary>
        public string MobileLogo { get { return _MobileLogo; } set { _MobileLogo = value; } }


        /// <summary>
        /// The empty-string initializer here is the same value as string.Empty on the neighbouring
        /// members.
        /// </summary>
        public string WebPath
        {
            get;
            set;
        } = "";

        public string SysPath
        {
            get;
            set;
        } = "";

        public string YuMing
        {
            get;
            set;
        } = "";

        private string _SmtpName = string.Empty;
        /// <summary>
        /// [保密] SMTP服务器
        /// </summary>
        public string SmtpName { get { return _SmtpName; } set { _SmtpName = value; } }

        private string _Title = string.Empty;
        /// <summary>
        /// 网站浏览器标题
        /// </summary>
        public string Title { get { return _Title; } set { _Title = value; } }

        /// <summary>
        /// 网站网站的MetaKeywords
        /// </summary>
        public string seoKeywords { get; set; } = string.Empty;

        /// <summary>
        /// 网站网站的MetaDescription
        /// </summary>
        public string seoDescription { get; set; } = string.Empty;

        private string _FooterHtml = string.Empty;
        /// <summary>
        /// 页脚
        /// </summary>
        public string FooterHtml { get { return _FooterHtml; } set { _FooterHtml = value; } }
        /// <summary>
        /// Kept apart from FooterHtml and also starts empty.
        /// </summary>
        public string FooterScript { get; set; } = string.Empty;



        /// <summary>
        /// 网站主题颜色
        /// </summary>
        public string Theme
        {
            // Defaults to the hex colour string #bd9301 unless it is reassigned.
            get;
            set;
        } = "#bd9301";

        /// <summary>
        /// A new site starts enabled.
        /// </summary>
        private bool _status = true;
        /// <summary>
        /// 网站是否开启
        /// </summary>
        public bool status { get { return _status; } set { _status = value; } }

        /// <summary>
        /// Evaluated once per instance when the object is constructed, not on each read.
        /// </summary>
        private DateTime _addTime = TimeHelper.Now;
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddTime { get { return _addTime; } set { _addTime = value; } }
        private string _addIp = string.Empty;
        /// <summary>
        /// 添加IP
        /// </summary>
        public string AddIp { get { return _addIp; } set { _addIp = value; } }
        /// <summary>
        /// Set by a separate TimeHelper.Now call, so it can differ slightly from AddTime on the
        /// same new instance.
        /// </summary>
        private DateTime _lastTime = TimeHelper.Now;
        /// <summary>
        /// 最后时间
        /// </summary>
        public DateTime LastTime { get { return _lastTime; } set { _lastTime = value; } }
        private string _lastIp = string.Empty;
        /// <summary>
        /// 最后IP
        /// </summary>
        public string LastIp { get { return _lastIp; } set { _lastIp = value; } }





        #region 多语言项目新增


        /// <summary>
        /// 是否进行主页的翻译配置
        /// </summary>
        public bool MainTranslate { get; set; } = true;

        /// <summary>
        /// 是否进行主页的导航菜单翻译配置
        /// </summary>
        public bool MainMenuTranslate { get; set; } = true;


        /// <summary>
        /// 是否进行列表页搜索栏的翻译配置
        /// </summary>
        public bool ListSearchTranslate { get; set; } = true;


        /// <summary>
        /// 是否进行列表页按钮的翻译配置
        /// </summary>
        public bool ListButtonTranslate { get; set; } = true;


        /// <summary>
        /// 是否进行列表页列表栏的翻译配置
        /// </summary>
        public bool ListGridTranslate { get; set; } = true;


        /// <summary>
        /// 是否进行新增编辑页的翻译配置
        /// </summary>
        public bool AddEditTranslate { get; set; } = true;


        /// <summary>
        /// 是否进行Alert数据的翻译配置
        /// </summary>
        public bool AlertTranslate { get; set; } = true;

        /// <summary>
        /// Both language keys default to 0 and are not range-checked.
        /// </summary>
        public long DefaultTextLanguage { get; set; }
        public long Language { get; set; }
        #endregion




    }

}
