using System;

namespace Lanravia
{
    /// <summary>
    /// 邮件模板类
    /// </summary>
    [Serializable]
    public class EmailTemplate:IModels
    {
        /// <summary>
        /// ID
        /// </summary>
        private long _ID;
        /// <summary>
        /// 模板名称
        /// </summary>
        private string _TemplateName = "";
        /// <summary>
        /// 添加信息时间（该对象不应该使用属性赋值）
        /// </summary>
        public DateTime addTime { get; set; } = TimeHelper.Now;
        /// <summary>
        /// 添加信息IP（该对象不应该使用属性赋值）
        /// </summary>
        public string addIp { get; set; } = "";
        /// <summary>
        /// 模板内容
        /// </summary>
        private string _TemplateContent="";
        /// <summary>
        /// ID stays 0 until Insert stores the row. Update uses it to load the stored record.
        /// </summary>
        public long ID { get => _ID; set => _ID = value; }
        /// <summary>
        /// EmailTemplateManager refuses a second template with the same name, and the form limits
        /// this to 1-50 characters.
        /// </summary>
        public string TemplateName { get => _TemplateName; set => _TemplateName = value; }
        public string TemplateContent { get => _TemplateContent; set => _TemplateContent = value; }
    }
}
