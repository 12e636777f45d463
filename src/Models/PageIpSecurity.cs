/*
 * Records a ban on one IP address, with its ban type, the time it lifts, an optional device client
 * ID, a note, and the IP and time it was added. It has the same shape as PageClientIdSecurity, but
 * it keys on the IP address and holds the client ID as a plain string in place of child-IP rules.
 */
using Lanravia.Enum;
using System;

namespace Lanravia.Models
{
    /// <summary>
    /// Ip安全管理
    /// </summary>
    [Serializable]
    public class PageIpSecurity : IModels
    {
        private long _ID;
        private string _ipAddress = string.Empty;
        /// <summary>
        /// New bans default to TimeLimit, with _deblockingTime set to the construction moment, so a
        /// caller wanting a lift time later than creation must set deblockingTime.
        /// </summary>
        private BanType _banType = BanType.TimeLimit;
        private DateTime _deblockingTime = TimeHelper.Now;
        /// <summary>
        /// Stays empty when the ban is not tied to a device; nothing in this class links it to a
        /// PageClientIdSecurity record.
        /// </summary>
        private string _clientId = string.Empty;
        private string _comment = string.Empty;
        private DateTime _addTime = TimeHelper.Now;
        private string _addIp = string.Empty;
        /// <summary>
        /// This is the only member without an XML summary; it is the record key and stays zero
        /// until set.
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
        /// 封禁Ip
        /// </summary>
        public string ipAddress
        {
            get
            {
                return this._ipAddress;
            }
            set
            {
                this._ipAddress = value;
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
        /// 添加Ip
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
