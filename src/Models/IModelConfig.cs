using System;

namespace Lanravia.Models
{
    /// <summary>
    /// UI模型配置
    /// 实体类IModelConfig 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class IModelConfig<T> : IModels where T : class, new()
    {

        #region Model

        /// <summary>
        /// id
        /// </summary>
        public long ID
        {
            // Text fields below default to empty strings rather than null.
            set; get;
        }
        /// <summary>
        /// pid
        /// </summary>
        public long Pid
        {
            set; get;
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            set; get;
        } = string.Empty;
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            set; get;
        } = string.Empty;
        /// <summary>
        /// 控件类型
        /// </summary>
        public Enum.DoNetControl DoNetControl
        {
            set; get;
        } = Enum.DoNetControl.TextBox;
        /// <summary>
        /// 控件参数
        /// </summary>
        public string Param
        {
            set; get;
        } = string.Empty;
        /// <summary>
        /// 默认值
        /// </summary>
        public string DefaultValue
        {
            set; get;
        } = string.Empty;
        /// <summary>
        /// 显示响应事件
        /// </summary>
        public string OnShow
        {
            set; get;
        } = string.Empty;
        /// <summary>
        /// 是否禁用,免提交
        /// </summary>
        public bool IsDisabled
        {
            // Defaults to false. Per its comment, a disabled field is not submitted.
            set; get;
        }
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool IsDisplay
        {
            // Fields are shown unless switched off.
            set; get;
        } = true;
        /// <summary>
        /// 是否必填
        /// </summary>
        public bool IsRequired
        {
            set; get;
        }
        /// <summary>
        /// 最小长度
        /// </summary>
        public string MinLength
        {
            // Lengths are kept as text, so readers must parse them. Defaulting to long.MinValue
            // means no lower bound unless one is set.
            set; get;
        } = long.MinValue.ToString();
        /// <summary>
        /// 最大长度
        /// </summary>
        public string MaxLength
        {
            // Defaults to long.MaxValue, meaning no upper bound unless one is set.
            set; get;
        } = long.MaxValue.ToString();
        /// <summary>
        /// 错误提示
        /// </summary>
        public string LengthError
        {
            set; get;
        } = string.Empty;
        /// <summary>
        /// 等于指定ID(Name)
        /// </summary>
        public string EqFieldKey
        {
            set; get;
        } = string.Empty;
        /// <summary>
        /// 错误提试
        /// </summary>
        public string EqFieldError
        {
            set; get;
        } = string.Empty;
        /// <summary>
        /// 正则错误提示
        /// </summary>
        public string ValidError
        {
            set; get;
        } = string.Empty;
        /// <summary>
        /// 字符验证类型
        /// </summary>
        public Enum.FormValidType FormValidType
        {
            set; get;
        }
        /// <summary>
        /// 验证列表
        /// </summary>
        public Enum.RegexEnum ValidList
        {
            set; get;
        }
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddTime
        {
            // AddTime and LastTime both take TimeHelper.Now when the object is created, not when
            // it is saved.
            set; get;
        } = TimeHelper.Now;
        /// <summary>
        /// 添加ip
        /// </summary>
        public string AddIP
        {
            set; get;
        } = string.Empty;
        /// <summary>
        /// 最后时间
        /// </summary>
        public DateTime LastTime
        {
            set; get;
        } = TimeHelper.Now;
        /// <summary>
        /// 最后ip
        /// </summary>
        public string LastIP
        {
            set; get;
        } = string.Empty;

        #endregion Model
    }
}
