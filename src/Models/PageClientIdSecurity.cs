/*
 * Records a ban on one device client ID: the kind of ban, the time it lifts, how child IP
 * addresses seen for that client are handled and for how many minutes, plus a note and who added
 * it. Every member uses a backing field, and each string field starts as an empty string rather
 * than null.
 */
using Lanravia.Enum;
using System;

namespace Lanravia.Models
{
    /// <summary>
    /// 设备授权码安全管理
    /// </summary>
    [Serializable]
    public class PageClientIdSecurity : IModels
    {
        private long _ID;
        private string _clientId = string.Empty;
        /// <summary>
        /// New records default to a time-limited ban, which works together with the deblocking time
        /// below.
        /// </summary>
        private BanType _banType = BanType.TimeLimit;
        /// <summary>
        /// Defaults to the moment of construction, about the same instant as _addTime, so the lift
        /// time must be set explicitly if it is to differ from the creation time.
        /// </summary>
        private DateTime _deblockingTime = TimeHelper.Now;
        /// <summary>
        /// Has no initializer, so it starts at the enum's zero value.
        /// </summary>
        private ChildIpOperate _childIpOperate;
        /// <summary>
        /// Starts at zero until set.
        /// </summary>
        private int _ipMinute;
        /// <summary>
        /// The comment and addIp fields, like clientId, start empty, so readers can use them
        /// without null checks.
        /// </summary>
        private string _comment = string.Empty;
        private DateTime _addTime = TimeHelper.Now;
        private string _addIp = string.Empty;
        /// <summary>
        /// ID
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
        /// 设备授权码
        /// </summary>
        public string clientId
        {
            get
            {
                return this._clientId;
            }
            set
            {
                this._clientId = value;
            }
        }
        /// <summary>
        /// 封禁类型
        /// </summary>
        public BanType banType
        {
            get
            {
                return this._banType;
            }
            set
            {
                this._banType = value;
            }
        }
        /// <summary>
        /// 解封时间  封禁类型-时间
        /// </summary>
        public DateTime deblockingTime
        {
            get
            {
                return this._deblockingTime;
            }
            set
            {
                this._deblockingTime = value;
            }
        }
        /// <summary>
        /// 子级Ip规则验证
        /// </summary>
        public ChildIpOperate childIpOperate
        {
            get
            {
                return this._childIpOperate;
            }
            set
            {
                this._childIpOperate = value;
            }
        }
        /// <summary>
        /// 子级Ip访问时间 单位分钟 后清空
        /// </summary>
        public int ipMinute
        {
            get
            {
                return this._ipMinute;
            }
            set
            {
                this._ipMinute = value;
            }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string comment
        {
            get
            {
                return this._comment;
            }
            set
            {
                this._comment = value;
            }
        }
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime addTime
        {
            get
            {
                return this._addTime;
            }
            set
            {
                this._addTime = value;
            }
        }
        /// <summary>
        /// 添加者IP
        /// </summary>
        public string addIp
        {
            get
            {
                return this._addIp;
            }
            set
            {
                this._addIp = value;
            }
        }
    }
}
