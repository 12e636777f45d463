/*
 * Describes one management menu item in a tree: parent and root IDs, left and right values, level
 * and child count, title, icon, URL, permission key, and flags for new window, enabled, shown and
 * extra verification, plus audit stamps and the owning site. PermissionsList is marked NotMapped,
 * so Entity Framework keeps it out of the table and it carries data only in memory. The class
 * computes none of the tree values; whatever writes ParentId, LeftId, RightId, Leveled, PId and
 * Count has to keep them consistent.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
namespace Lanravia.Models
{
    /// <summary>
    /// 菜单
    /// </summary>
    [Serializable]
    public class PermissionsMenu : IModels
    {
        private long _ID;

        /// <summary>
        /// Starts at zero, like every other long field here.
        /// </summary>
        private long _ParentId;

        /// <summary>
        /// The left and right values mark an item's position; they are plain fields with no checks,
        /// so a LeftId above RightId is accepted.
        /// </summary>
        private long _LeftId;

        private long _RightId;

        /// <summary>
        /// Title, IconCode and Url start empty, so rendering a new item never meets null text.
        /// </summary>
        private string _Title = string.Empty;

        private string _IconCode = string.Empty;

        private string _Url = string.Empty;

        /// <summary>
        /// Starts empty, like the other string fields of this class.
        /// </summary>
        private string _CheckKey = string.Empty;

        /// <summary>
        /// The four bool fields have no initializer, so a new item starts disabled and hidden,
        /// opens in the same window and skips the extra verification until they are set.
        /// </summary>
        private bool _IsOpenNew;

        /// <summary>
        /// Depth (Leveled) and the root ID (PId) are also stored values that the class never
        /// derives from ParentId.
        /// </summary>
        private long _Leveled;

        private long _PId;

        /// <summary>
        /// The child count is stored, not counted; adding or removing children does not change it
        /// here.
        /// </summary>
        private long _Count;

        private bool _Status;

        private bool _IsDisplay;

        private bool _IsVerify;

        /// <summary>
        /// _AddTime and _LastTime each read TimeHelper.Now at construction, so both stamps start at
        /// about the moment the object was created.
        /// </summary>
        private DateTime _AddTime = TimeHelper.Now;

        private string _AddIp = string.Empty;

        private DateTime _LastTime = TimeHelper.Now;

        private string _LastIp = string.Empty;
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
        /// 父级ID
        /// </summary>
        public long ParentId
        {
            get
            {
                return this._ParentId;
            }
            set
            {
                this._ParentId = value;
            }
        }
        /// <summary>
        /// 左值
        /// </summary>
        public long LeftId
        {
            get
            {
                return this._LeftId;
            }
            set
            {
                this._LeftId = value;
            }
        }
        /// <summary>
        /// 右值
        /// </summary>
        public long RightId
        {
            get
            {
                return this._RightId;
            }
            set
            {
                this._RightId = value;
            }
        }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get
            {
                return this._Title;
            }
            set
            {
                this._Title = value;
            }
        }
        /// <summary>
        /// 图标代码
        /// </summary>
        public string IconCode
        {
            get
            {
                return this._IconCode;
            }
            set
            {
                this._IconCode = value;
            }
        }
        /// <summary>
        /// url
        /// </summary>
        public string Url
        {
            get
            {
                return this._Url;
            }
            set
            {
                this._Url = value;
            }
        }
        /// <summary>
        /// 权限Key
        /// </summary>
        public string CheckKey
        {
            get
            {
                return this._CheckKey;
            }
            set
            {
                this._CheckKey = value;
            }
        }
        /// <summary>
        /// 是否新窗口打开
        /// </summary>
        public bool IsOpenNew
        {
            get
            {
                return this._IsOpenNew;
            }
            set
            {
                this._IsOpenNew = value;
            }
        }
        /// <summary>
        /// 层级数
        /// </summary>
        public long Leveled
        {
            get
            {
                return this._Leveled;
            }
            set
            {
                this._Leveled = value;
            }
        }
        /// <summary>
        /// 根级ID
        /// </summary>
        public long PId
        {
            get
            {
                return this._PId;
            }
            set
            {
                this._PId = value;
            }
        }
        /// <summary>
        /// 此级子集总数
        /// </summary>
        public long Count
        {
            get
            {
                return this._Count;
            }
            set
            {
                this._Count = value;
            }
        }
        /// <summary>
        /// 启用
        /// </summary>
        public bool Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                this._Status = value;
            }
        }
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool IsDisplay
        {
            get
            {
                return this._IsDisplay;
            }
            set
            {
                this._IsDisplay = value;
            }
        }
        /// <summary>
        /// 是否高级权限验证
        /// </summary>
        public bool IsVerify
        {
            get
            {
                return this._IsVerify;
            }
            set
            {
                this._IsVerify = value;
            }
        }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime AddTime
        {
            get
            {
                return this._AddTime;
            }
            set
            {
                this._AddTime = value;
            }
        }
        /// <summary>
        /// 创建IP
        /// </summary>
        public string AddIp
        {
            get
            {
                return this._AddIp;
            }
            set
            {
                this._AddIp = value;
            }
        }
        /// <summary>
        /// 最后更新时间
        /// </summary>
        public DateTime LastTime
        {
            get
            {
                return this._LastTime;
            }
            set
            {
                this._LastTime = value;
            }
        }
        /// <summary>
        /// 最后更新IP
        /// </summary>
        public string LastIp
        {
            get
            {
                return this._LastIp;
            }
            set
            {
                this._LastIp = value;
            }
        }
        /// <summary>
        /// 网站
        /// </summary>
        public long WebInfoId
        {
            // Key of the owning site, next to the WebInfo navigation; the two are separate members
            // and are not kept in step here.
            get; set;
        }
        /// <summary>
        /// 权限列表
        /// </summary>
        [NotMapped]
        public string PermissionsList
        {
            // Because it is not mapped, its value is lost once the object is saved and reloaded;
            // it starts null.
            get; set;
        }
        /// <summary>
        /// 网站信息
        /// </summary>
        public virtual WebInfo WebInfo { get; set; }
    }
}
