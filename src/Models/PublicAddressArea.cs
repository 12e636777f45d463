/*
 * Defines the address lookup tables Country, Province, City and Area, each a level of the same
 * hierarchy: Province points to Country by countryId, City to Province by provinceId, and Area to
 * City by cityId while also storing provinceId. Unlike most records in this program, their IDs are
 * int, not long. Every class except Country keeps its audit stamps in backing fields declared
 * after the properties; field initializers run before any constructor body whatever their
 * position, so the defaults still apply. Titles other than Country's start null.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lanravia.Models
{
    /// <summary>
    /// 地区
    /// </summary>
    [Serializable]
    public class Area : IModels
    {
        public int ID
        {
            get; set;
        }
        /// <summary>
        /// 省Id
        /// </summary>
        public int provinceId
        {
            // Stores the province as well as the city; nothing here checks that it equals
            // City.provinceId, so both must be set together when an area moves.
            get; set;
        }
        /// <summary>
        /// 市Id
        /// </summary>
        public int cityId
        {
            // Zero when unset; the class accepts any int value.
            get; set;
        }
        /// <summary>
        /// 标题
        /// </summary>
        public string title
        {
            // Has no initializer, so it stays null until assigned, unlike Country's title.
            get; set;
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
        /// 添加用户Ip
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
        /// <summary>
        /// 最后修改时间
        /// </summary>
        public DateTime lastTime
        {
            get
            {
                return this._lastTime;
            }
            set
            {
                this._lastTime = value;
            }
        }
        /// <summary>
        /// 最后修改用户Ip
        /// </summary>
        public string lastIp
        {
            get
            {
                return this._lastIp;
            }
            set
            {
                this._lastIp = value;
            }
        }
        /// <summary>
        /// Navigation to the parent city; it is virtual so that an Entity Framework proxy can
        /// override it when lazy loading is enabled.
        /// </summary>
        public virtual City City { get; set; }
        /// <summary>
        /// Audit defaults: both times start at construction and both IPs start empty, so on a new
        /// Area only title can be null.
        /// </summary>
        private DateTime _addTime = TimeHelper.Now;
        private string _addIp = string.Empty;
        private DateTime _lastTime = TimeHelper.Now;
        private string _lastIp = string.Empty;
    }
    /// <summary>
    /// 城市
    /// </summary>
    [Serializable]
    public class City : IModels
    {
        /// <summary>
        /// City carries no countryId; the country is reached only through Province.
        /// </summary>
        public int ID
        {
            get; set;
        }
        /// <summary>
        /// 省ID
        /// </summary>
        public int provinceId
        {
            get; set;
        }
        /// <summary>
        /// 标题
        /// </summary>
        public string title
        {
            get; set;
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
        /// 添加用户Ip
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
        /// <summary>
        /// 最后修改时间
        /// </summary>
        public DateTime lastTime
        {
            get
            {
                return this._lastTime;
            }
            set
            {
                this._lastTime = value;
            }
        }
        /// <summary>
        /// 最后修改用户Ip
        /// </summary>
        public string lastIp
        {
            get
            {
                return this._lastIp;
            }
            set
            {
                this._lastIp = value;
            }
        }
        /// <summary>
        /// Navigation up to the parent province, virtual as in Area.
        /// </summary>
        public virtual Province Province { get; set; }
        /// <summary>
        /// Same audit defaults as Area; the title stays null until set.
        /// </summary>
        private DateTime _addTime = TimeHelper.Now;
        private string _addIp = string.Empty;
        private DateTime _lastTime = TimeHelper.Now;
        private string _lastIp = string.Empty;
    }

    /// <summary>
    /// 国籍
    /// </summary>
    [Serializable]
    public class Country : IModels
    {
        /// <summary>
        /// Country is the top of the hierarchy, so it has no navigation property, and all its
        /// strings start empty rather than null.
        /// </summary>
        public int ID
        {
            get; set;
        }
        /// <summary>
        /// 国家标题
        /// </summary>
        public string title { get; set; } = string.Empty;
        /// <summary>
        ///国家标题英文
        /// </summary>
        public string titleEn { get; set; } = string.Empty;
        /// <summary>
        /// 国家电话区号 86
        /// </summary>
        public string PhoneCode { get; set; } = string.Empty;
        /// <summary>
        /// 国家电话英文 CN
        /// </summary>
        public string CountryCode { get; set; } = string.Empty;
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime addTime
        {
            // Uses auto-property initializers in place of backing fields, with the same
            // construction-time and empty-string defaults as the other address classes.
            get; set;
        } = TimeHelper.Now;
        /// <summary>
        /// 添加用户Ip
        /// </summary>
        public string addIp
        {
            get; set;
        } = string.Empty;
        /// <summary>
        /// 最后修改时间
        /// </summary>
        public DateTime lastTime
        {
            get; set;
        } = TimeHelper.Now;
        /// <summary>
        /// 最后修改用户Ip
        /// </summary>
        public string lastIp
        {
            get; set;
        } = string.Empty;
    }
    /// <summary>
    /// 省
    /// </summary>
    [Serializable]
    public class Province : IModels
    {
        /// <summary>
        /// This int key is referenced by both City.provinceId and Area.provinceId.
        /// </summary>
        public int ID
        {
            get; set;
        }
        /// <summary>
        /// 国家Id
        /// </summary>
        public int countryId
        {
            // Province holds no collection of its cities; only the child classes hold links.
            get; set;
        }
        /// <summary>
        /// 标题
        /// </summary>
        public string title
        {
            get; set;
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
        /// 添加用户Ip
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
        /// <summary>
        /// 最后修改时间
        /// </summary>
        public DateTime lastTime
        {
            get
            {
                return this._lastTime;
            }
            set
            {
                this._lastTime = value;
            }
        }
        /// <summary>
        /// 最后修改用户Ip
        /// </summary>
        public string lastIp
        {
            get
            {
                return this._lastIp;
            }
            set
            {
                this._lastIp = value;
            }
        }
        /// <summary>
        /// Navigation to the parent country, virtual as in Area and City.
        /// </summary>
        public virtual Country Country { get; set; }
        /// <summary>
        /// Same audit defaults as Area and City.
        /// </summary>
        private DateTime _addTime = TimeHelper.Now;
        private string _addIp = string.Empty;
        private DateTime _lastTime = TimeHelper.Now;
        private string _lastIp = string.Empty;
    }
}
