/*
 * Holds one administrator log entry: a type as text, a name, a description, a JSON Data payload,
 * and the time and IP of creation. It implements IAdminModels rather than the IModels used by the
 * other records here.
 */
using System;

namespace Lanravia.Models
{
    /// <summary>
    /// 日志
    /// </summary>
    [Serializable]
    public class PermissionsLog : IAdminModels
    {
        private long _ID;
        /// <summary>
        /// The type is a free string rather than an enum, so any value is accepted; every string
        /// field, Data included, starts empty.
        /// </summary>
        private string _PermissionsLogType = string.Empty;
        private string _Name = string.Empty;
        private string _Description = string.Empty;
        /// <summary>
        /// Creation time defaults to construction time, so a log written right after being built
        /// needs no explicit stamp.
        /// </summary>
        private DateTime _AddTime = TimeHelper.Now;
        private string _AddIp = string.Empty;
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
        /// 类型
        /// </summary>
        public string PermissionsLogType
        {
            get
            {
                return this._PermissionsLogType;
            }
            set
            {
                this._PermissionsLogType = value;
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
        /// 描述
        /// </summary>
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
            }
        }
        /// <summary>
        /// 数据
        /// json Data
        /// </summary>
        public string Data
        {
            // Data is an auto-property with an initializer while the other members use backing
            // fields; both forms give the same empty default.
            get; set;
        } = string.Empty;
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
    }
}
