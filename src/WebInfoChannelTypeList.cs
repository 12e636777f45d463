using Lanravia.Enum;
using System;
using System.Web;

namespace Lanravia
{
    /// <summary>
    /// 栏目类型设置,网站信息用到
    /// </summary>
    [Serializable]
    public class WebInfoChannelTypeList : IModels
    {
        /// <summary>
        ///ID
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// 文章类型Id
        /// </summary>
        public long WebInfoChannelTypeId { get; set; }

        /// <summary>
        /// 上级ID
        /// </summary>
        public long Pid { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; } = String.Empty;

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; } = String.Empty;

        /// <summary>
        /// 是否禁用
        /// </summary>
        public bool IsDisabled { get; set; } = false;

        /// <summary>
        /// 是否必填
        /// </summary>
        public bool IsRequired { get; set; } = false;

        /// <summary>
        /// 信息录入方式
        /// </summary>
        public DoNetControl DoNetControl { get; set; } = DoNetControl.TextBox;

        /// <summary>
        /// 下拉框输入方式下拉框内容
        /// </summary>
        public string Param { get; set; } = String.Empty;

        /// <summary>
        /// 文本框输入方式默认值
        /// </summary>
        public string DefaultValue { get; set; } = String.Empty;

        /// <summary>
        /// 输入提示
        /// </summary>
        public string OnShow { get; set; } = String.Empty;

        /// <summary>
        /// 校验类型
        /// </summary>
        public FormValidType FormValidType { get; set; }

        /// <summary>
        /// 最小值
        /// </summary>
        public string MinLength { get; set; } = Int64.MinValue.ToString();

        /// <summary>
        /// 最大值
        /// </summary>
        public string MaxLength { get; set; } = Int64.MaxValue.ToString();

        /// <summary>
        /// 长度出错时提示
        /// </summary>
        public string LengthError { get; set; } = String.Empty;

        /// <summary>
        /// 验证类型
        /// </summary>
        public RegexEnum ValidList { get; set; }

        /// <summary>
        /// 验证出错提示
        /// </summary>
        public string ValidError { get; set; } = String.Empty;

        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddTime { get; set; } = TimeHelper.Now;

        /// <summary>
        /// 添加ip
        /// </summary>
        public string AddIp { get; set; } = String.Empty;

        /// <summary>
        /// 文章类型
        /// </summary>
        public virtual WebInfoChannelType WebInfoChannelType { get; set; }
    }
}
