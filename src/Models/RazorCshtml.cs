/*
 * Describes a Razor view that belongs to a site: its title, its name, whether it serves as a page
 * template, and audit stamps. Html is marked NotMapped, so it is never stored with the row and has
 * to be filled in memory before use.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lanravia.Models
{
    /// <summary>
    /// 表-视图
    /// </summary>
    [Serializable]
    public class RazorCshtml : IModels
    {
        private long _ID;
        /// <summary>
        /// Backs the virtual WebInfoId; the WebInfo navigation is a separate member that this class
        /// does not keep in step with it.
        /// </summary>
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
        /// 网站ID
        /// </summary>
        public virtual long WebInfoId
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
        /// 名称
        /// </summary>
        public string Name
        {
            get; set;
        }
        /// <summary>
        /// 页面全地址
        /// </summary>
        [NotMapped]
        public virtual string Html
        {
            // Starts null and is never reloaded from the table, since NotMapped keeps it out of
            // the mapping.
            get; set;
        }
        /// <summary>
        /// 是否作为页面模板
        /// </summary>
        public bool isPageHtml
        {
            // New views default to being page templates.
            get; set;
        } = true;
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime addTime
        {
            get; set;
        } = TimeHelper.Now;
        /// <summary>
        /// 添加者IP
        /// </summary>
        public string addIP
        {
            // addIP and lastIP have no initializer and start null, while the three times start at
            // construction.
            get; set;
        }
        /// <summary>
        /// 排序时间
        /// </summary>
        public DateTime sortTime
        {
            get; set;
        } = TimeHelper.Now;
        /// <summary>
        /// 最后修改时间
        /// </summary>
        public DateTime lastTime
        {
            get; set;
        } = TimeHelper.Now;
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
