/*
 * Stores an editor template that belongs to one site: title, CSS and HTML text, an enable flag,
 * and stamps for who added and last changed it. The site is held both as the webinfoId key and as
 * the WebInfo navigation property.
 */
using System;

namespace Lanravia.Models
{
    /// <summary>
    /// 表-内容--编辑模板
    /// </summary>
    [Serializable]
    public class KindTemplate : IModels
    {
        private long _ID;
        private long _webinfoId;

        /// <summary>
        /// 自动编号
        /// </summary>
        public long ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                this._ID = value;
            }
        }
        /// <summary>
        /// This is the key of the owning site, paired with the WebInfo navigation; the two are
        /// separate members and this class does not keep them in step.
        /// </summary>
        public long webinfoId
        {
            get
            {
                return this._webinfoId;
            }
            set
            {
                this._webinfoId = value;
            }
        }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get; set;
        }
        /// <summary>
        /// Css
        /// </summary>
        public string Css
        {
            get; set;
        }
        public string Html
        {
            get; set;
        }
        /// <summary>
        /// 启用 禁用
        /// </summary>
        public bool Status
        {
            get; set;
        } = true;
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime addTime
        {
            get; set;
        }
        /// <summary>
        /// 添加者IP
        /// </summary>
        public string addIP
        {
            get; set;
        }
        /// <summary>
        /// 排序时间
        /// </summary>
        public DateTime sortTime
        {
            // Only sortTime gets a creation-time default here; addTime and lastTime start at
            // DateTime.MinValue, and addIP, lastIP, Title, Css and Html start null, until the
            // caller fills them.
            get; set;
        } = TimeHelper.Now;
        /// <summary>
        /// 最后修改时间
        /// </summary>
        public DateTime lastTime
        {
            get; set;
        }
        /// <summary>
        /// 最后修改者Ip
        /// </summary>
        public string lastIP
        {
            get; set;
        }
        /// <summary>
        /// 所属网站
        /// </summary>
        public virtual WebInfo WebInfo { get; set; }
    }
}
