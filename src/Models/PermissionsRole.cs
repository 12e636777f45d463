/*
 * Holds an administrator role with a name, an enabled flag, permission text, a note and audit
 * stamps. The permission field QuanXian doubles as a marker for a system role: SetSystemCode
 * stores a digest built from a fixed prefix and AddTime, and CheckSystem recomputes that digest
 * and compares. The marker therefore depends on AddTime, so AddTime must be final before
 * SetSystemCode is called and must not change afterwards.
 */
using System;

namespace Lanravia.Models
{
    /// <summary>
    /// 角色
    /// </summary>
    [Serializable]
    public class PermissionsRole : IModels
    {
        private long _ID;
        private string _Name = string.Empty;
        private bool _Status = true;
        /// <summary>
        /// Empty for a new role; SetSystemCode overwrites whatever it holds with the system code.
        /// </summary>
        private string _QuanXian = string.Empty;
        private string _Comment = string.Empty;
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
        /// 名称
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
        /// 权限
        /// </summary>
        public string QuanXian
        {
            get
            {
                return this._QuanXian;
            }
            set
            {
                this._QuanXian = value;
            }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string Comment
        {
            get
            {
                return this._Comment;
            }
            set
            {
                this._Comment = value;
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
        /// 设置系统代码
        /// </summary>
        public void SetSystemCode()
        {
            // Replaces the whole QuanXian value, so any permission text stored before is lost.
            this.QuanXian = this.GetSystemCode();
        }
        /// <summary>
        /// 获取系统代码
        /// </summary>
        /// <returns></returns>
        private string GetSystemCode()
        {
            // AddTime is formatted to whole seconds, so two roles created within the same second
            // get the same code. A change to AddTime of less than a second leaves the code
            // unchanged, while a change of a second or more makes CheckSystem return false.
            string result = EncodingHelper.GetMd5("role_1_324ee34_" + this.AddTime.ToString("yyyyMMddHHmmss"));
            return result;
        }
        /// <summary>
        /// 是否是系统
        /// </summary>
        /// <returns></returns>
        public bool CheckSystem()
        {
            // Does an exact, case-sensitive string comparison against a freshly computed code, so
            // a role whose QuanXian was never set, or was edited after SetSystemCode, is not
            // treated as a system role.
            return this.QuanXian == this.GetSystemCode();
        }
    }
}
