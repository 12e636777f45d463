using System;

namespace Lanravia
{
    /// <summary>
    /// 数据表单元数据
    /// </summary>
    [Serializable]
    public class ChannelConfig : IModels
    {
        /// <summary>
        /// 唯一标识ID
        /// </summary>
        public long ID { get; set; }
        /// <summary>
        /// Defaults to 0. Every property has a default, and MinLength and MaxLength hold the Int64
        /// extremes as strings, so a new instance allows the widest length range.
        /// </summary>
        public long WebInfoChannelTypeId { get; set; } = 0;
        /// <summary>
        /// 父级ID
        /// </summary>
        public long Pid { get; set; } = 0;
        /// <summary>
        /// 表名或属性名
        /// </summary>
        public string Name { get; set; } = string.Empty;
        /// <summary>
        /// 标题名 
        /// </summary>
        public string Title { get; set; } = string.Empty;
        /// <summary>
        /// 表单项匹配的控件
        /// </summary>
        public Lanravia.Enum.DoNetControl DoNetControl { get; set; } = Lanravia.Enum.DoNetControl.TextBox;
        /// <summary>
        /// 参数或字典id
        /// </summary>
        public string Param { get; set; } = string.Empty;
        /// <summary>
        /// 默认值
        /// </summary>
        public string DefaultValue { get; set; } = string.Empty;
        /// <summary>
        /// javascript函数
        /// </summary>
        public string OnShow { get; set; } = string.Empty;
        /// <summary>
        /// 表单是否禁用
        /// </summary>
        public bool IsDisabled { get; set; } = false;
        /// <summary>
        /// 是否显示栏位
        /// </summary>
        public bool IsDisplay { get; set; } = true;
        /// <summary>
        /// 是否必填
        /// </summary>
        public bool IsRequired { get; set; } = false;
        /// <summary>
        /// 栏位内容最小长度
        /// </summary>
        public string MinLength { get; set; } = Int64.MinValue.ToString();
        /// <summary>
        /// 栏位内容最大长度
        /// </summary>
        public string MaxLength { get; set; } = Int64.MaxValue.ToString();
        /// <summary>
        /// 输入内容长度不符合要求的提醒消息
        /// </summary>
        public string LengthError { get; set; } = string.Empty;
        /// <summary>
        /// 联动验证正则（可验证邮箱、手机、身份证等等）
        /// </summary>
        public Lanravia.Enum.FormValidType FormValidType { get; set; } = Lanravia.Enum.FormValidType.Size;
        /// <summary>
        /// 联动验证正则列表
        /// </summary>
        public Lanravia.Enum.RegexEnum ValidList { get; set; } = Lanravia.Enum.RegexEnum.none;
        /// <summary>
        /// 输入内容格式不符合要求的提醒消息
        /// </summary>
        public string ValidError { get; set; } = string.Empty;
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddTime { get; set; } = TimeHelper.Now;
        /// <summary>
        /// 添加IP
        /// </summary>
        public string AddIp { get; set; } = string.Empty;
    }
}
