/*
 * Holds one record of an attempted email send: the recipients, subject, body, charset, HTML flag,
 * image and attachment lists, the outcome flag and the result message, plus an ID and a creation
 * time. Every string field except Charset starts as an empty string, and Charset starts as "UTF8",
 * so a freshly built record holds no null text.
 */
using System;

namespace Lanravia
{
    /// <summary>
    /// 邮箱使用日志类
    /// </summary>
    [Serializable]
    public class EmailLog : IModels
    {
        /// <summary>
        /// ID
        /// </summary>
        private long _ID;
        /// <summary>
        /// 添加日志时间（该对象不应该使用属性赋值）
        /// </summary>
        public DateTime AddTime { get; set; } = TimeHelper.Now;
        /// <summary>
        /// 目标邮箱
        /// </summary>
        private string _ToEmail = "";
        /// <summary>
        /// 抄送邮箱
        /// </summary>
        private string _CC = "";
        /// <summary>
        /// 邮件标题
        /// </summary>
        private string _Title = "";
        /// <summary>
        /// 邮件Body内容
        /// </summary>
        private string _Body = "";
        /// <summary>
        /// 编码，如"UTF-8"
        /// </summary>
        private string _Charset = "UTF8";
        /// <summary>
        /// 是否采用Html页面
        /// </summary>
        private bool _IsHtml = false;
        /// <summary>
        /// Html页面中插入图片的图片列表
        /// </summary>
        private string _ImgList = "";
        /// <summary>
        /// 带上的附件列表
        /// </summary>
        private string _FileList = "";
        /// <summary>
        /// 状态
        /// </summary>
        private bool _Status = false;
        /// <summary>
        /// 发送结果
        /// </summary>
        private string _Msg = "";

        /// <summary>
        /// Stays zero until EmailLogManager.Insert assigns the key returned by the store, and
        /// Insert treats only a value above zero as a successful write.
        /// </summary>
        public long ID { get => _ID; set => _ID = value; }
        public string ToEmail { get => _ToEmail; set => _ToEmail = value; }
        /// <summary>
        /// Holds the recipients as a JSON dictionary, which EmailLogManager.Update reads back as
        /// the address list when it resends.
        /// </summary>
        public string CC { get => _CC; set => _CC = value; }
        public string Title { get => _Title; set => _Title = value; }
        public string Body { get => _Body; set => _Body = value; }
        public string Charset { get => _Charset; set => _Charset = value; }
        public bool IsHtml { get => _IsHtml; set => _IsHtml = value; }
        /// <summary>
        /// ImgList and FileList hold JSON text built from dictionaries, or an empty string when
        /// EmailLogManager.Log was given no dictionary.
        /// </summary>
        public string ImgList { get => _ImgList; set => _ImgList = value; }
        public string FileList { get => _FileList; set => _FileList = value; }
        public bool Status { get => _Status; set => _Status = value; }
        public string Msg { get => _Msg; set => _Msg = value; }
   }
}
