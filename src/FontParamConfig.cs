using Lanravia.Enum;
using System;
using System.Linq.Expressions;

namespace Lanravia
{
    /// <summary>
    /// 字体配置-实体
    /// </summary>
    [Serializable]
    public class FontParamConfig : IModels
    {
        /// <summary>
        /// Only one row is used: FontParamConfigManager always reads and edits the lowest ID. Each
        /// path is written as it stands into url('...') in font.css, and an empty path leaves that
        /// format out. AddTime and LastTime take their value when the object is built; Update
        /// overwrites them on save.
        /// </summary>
        public long ID { get;  set; }

        /// <summary>
        /// 字体名称
        /// </summary>
        public string FontName { get; set; } = string.Empty;

        /// <summary>
        /// FontEOT路径
        /// </summary>
        public string FontEOTPath { get; set; } = string.Empty;

        /// <summary>
        /// FontTTF路径
        /// </summary>
        public string FontTTFPath { get; set; } = string.Empty;

        /// <summary>
        /// FontWOFF路径
        /// </summary>
        public string FontWOFFPath { get; set; } = string.Empty;

        /// <summary>
        /// FontWOFF2路径
        /// </summary>
        public string FontWOFF2Path { get; set; } = string.Empty;

        /// <summary>
        /// FontSVG路径
        /// </summary>
        public string FontSVGPath { get; set; } = string.Empty;

        /// <summary>
        /// Body字体设置
        /// </summary>
        public string BodyFontFamily { get; set; } = string.Empty;

        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddTime { get; set; } = TimeHelper.Now;

        /// <summary>
        /// 添加IP
        /// </summary>
        public string AddIp { get; set; } = string.Empty;

        /// <summary>
        /// 最后一次修改时间
        /// </summary>
        public DateTime LastTime { get; set; } = TimeHelper.Now;

        /// <summary>
        /// 最后一次修改IP
        /// </summary>
        public string LastIp { get; set; } = string.Empty;



    }
}
