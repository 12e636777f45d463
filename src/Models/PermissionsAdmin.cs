/*
 * Holds an administrator account: login name, password field, profile photo, email, display name,
 * enabled flag, role ID, stamps for creation, last login and last update, a login key, and a JSON
 * text of organization scope IDs, plus a navigation to the role. Backing fields and initializers
 * give every string an empty default and every time a construction-time default, so a freshly
 * created object has no null strings and no DateTime.MinValue times.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
namespace Lanravia.Models
{
    /// <summary>
    /// 管理员
    /// </summary>
    [Serializable]
    public class PermissionsAdmin : IModels
    {
        private long _ID;
        /// <summary>
        /// UserName, like the other string fields, defaults to an empty string, so comparisons and
        /// length checks on a new object never meet null.
        /// </summary>
        private string _UserName = string.Empty;
        private string _UserPass = string.Empty;
        /// <summary>
        /// ProfilePhoto and Email are plain text, and this class does no format checking on them.
        /// </summary>
        private string _ProfilePhoto = string.Empty;
        private string _Email = string.Empty;
        private string _Name = string.Empty;
        /// <summary>
        /// New accounts start enabled, unlike menu items, whose flags start false.
        /// </summary>
        private bool _Status = true;
        /// <summary>
        /// Zero means no role has been assigned yet; this key and the PermissionsRole navigation
        /// are separate members, and this class does not keep them in step.
        /// </summary>
        private long _PermissionsRoleId = 0;
        /// <summary>
        /// AddTime, ExTime and LastTime each read TimeHelper.Now separately during construction, so
        /// they can differ by a small amount.
        /// </summary>
        private DateTime _AddTime = TimeHelper.Now;
        private string _AddIp = string.Empty;
        /// <summary>
        /// The last-login time starts equal to the creation time, so an account that has never
        /// logged in shows a login stamp near its AddTime rather than an empty value.
        /// </summary>
        private DateTime _ExTime = TimeHelper.Now;
        private string _ExIp = string.Empty;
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
        /// 账户
        /// </summary>
        public string UserName
        {
            get
            {
                return this._UserName;
            }
            set
            {
                this._UserName = value;
            }
        }
        /// <summary>
        /// 密码
        /// </summary>
        public string UserPass
        {
            get
            {
                return this._UserPass;
            }
            set
            {
                this._UserPass = value;
            }
        }
        /// <summary>
        /// 头像
        /// </summary>
        public string ProfilePhoto
        {
            get
            {
                return this._ProfilePhoto;
            }
            set
            {
                this._ProfilePhoto = value;
            }
        }
        /// <summary>
        /// 电子邮件
        /// </summary>
        public string Email
        {
            get
            {
                return this._Email;
            }
            set
            {
                this._Email = value;
            }
        }
        /// <summary>
        /// 姓名
        /// </summary>
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }
        /// <summary>
        /// 启用/禁用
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
        /// 角色
        /// </summary>
        public long PermissionsRoleId
        {
            get
            {
                return this._PermissionsRoleId;
            }
            set
            {
                this._PermissionsRoleId = value;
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
        /// 登陆时间
        /// </summary>
        public DateTime ExTime
        {
            get
            {
                return this._ExTime;
            }
            set
            {
                this._ExTime = value;
            }
        }
        /// <summary>
        /// 登陆IP
        /// </summary>
        public string ExIp
        {
            get
            {
                return this._ExIp;
            }
            set
            {
                this._ExIp = value;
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
        /// 登录KEY
        /// </summary>
        public string LoginKey { get; set; } = string.Empty;
        /// <summary>
        /// 自定义组织机构内容
        /// 格式 json (PermissionsOrganization  id)
        /// [{"Content": "1","EditContent", "2", ""DeleteContent", "3" }]    
        /// </summary>
        public string PermissionsOrganizationList { get; set; } = string.Empty;
        /// <summary>
        /// 所属角色
        /// </summary>
        public virtual PermissionsRole PermissionsRole { get; set; }
    }
}
