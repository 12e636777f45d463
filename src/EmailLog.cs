using System;
using System.Linq.Expressions;
using System.Data.SqlClient;
using CLOUI;

namespace Lanravia
{
    /// <summary>
    /// 数据对象 EmailLog 后台发送过得邮件管理
    /// </summary>
    [Serializable]
    public class EmailLog : Lanravia.IModels
    {
        /// <summary>
        /// ID
        /// </summary>
        public long ID { get; set; }
        /// <summary>
        /// 目标邮箱
        /// </summary>
        public string ToEmail { get; set; } = string.Empty;
        /// <summary>
        /// 抄送人
        /// </summary>
        public string CC { get; set; } = string.Empty;
        /// <summary>
        /// 邮件标题
        /// </summary>
        public string Title { get; set; } = string.Empty;
        /// <summary>
        /// 邮件内容
        /// </summary>
        public string Body { get; set; } = string.Empty;
        /// <summary>
        /// body字符编码
        /// </summary>
        public string Charset { get; set; } = string.Empty;
        /// <summary>
        /// 如Html格式邮件,允许其中的图片被嵌入邮件主体中
        /// </summary>
        public bool IsHtml { get; set; }
        /// <summary>
        /// 图片
        /// </summary>
        public string ImgList { get; set; } = string.Empty;
        /// <summary>
        /// 附件文件
        /// </summary>
        public string FileList { get; set; } = string.Empty;
        /// <summary>
        /// 产生错误时的错误信息 当发送成功时只显示“发送成功”
        /// </summary>
        public string Msg { get; set; } = string.Empty;
        /// <summary>
        /// 状态 true发送成功 false发送失败
        /// </summary>
        public bool Status { get; set; }
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddTime { get; set; } = TimeHelper.Now;
    }
}
