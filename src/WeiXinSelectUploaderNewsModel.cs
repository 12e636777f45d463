using System;
using System.Web;
using System.Web.Mvc;

namespace Lanravia
{
    /// <summary>
    /// 微信图文消息的模型
    /// </summary>
    [System.Serializable]
    public class WeiXinSelectUploaderNewsModel
    {
        /// <summary>
    /// 类型头:news
    /// </summary>
        public string MsgType
        {
            get
            {
                // This property has no setter, so it is always "news". A serializer writes it out,
                // but nothing can change it on the model.
                return "news";
            }
        }
        /// <summary>
    /// 标题
    /// </summary>
        public string Title { get; set; }
    /// <summary>
    /// 摘要
    /// </summary>
    public string Description { get; set; }
    /// <summary>
    /// 跳转URL
    /// </summary>
    public string Url { get; set; }

    /// <summary>
    /// 图片地址
    /// </summary>
    public string PicUrl { get; set; }
    /// <summary>
    /// 图片
    /// </summary>
    public string PicFilePath { get; set; }
    }
}
