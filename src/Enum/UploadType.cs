/*
 * File categories for uploads, each with a Description display label and mostly explicit values.
 */
using System.ComponentModel;

namespace Lanravia.Enum
{
    /// <summary>
    /// 上传文件类型
    /// </summary>
    public enum UploadType
    {
        /// <summary>
        /// none is -1, so default(UploadType), which is 0, is allfile rather than none.
        /// </summary>
        [Description("未知类型")]
        none = -1,
        [Description("其他类型")]
        allfile =0,
        [Description("图片")]
        image =1,
        [Description("压缩文件")]
        rar =2,
        [Description("Flash")]
        flash = 3,
        [Description("下载文件")]
        file =4,
        [Description("Jar文件")]
        jar =5,
        [Description("Apk文件")]
        apk =6,

        [Description("ICO图标")]
        favicon =7,
        [Description("媒体文件")]
        media =8,
        /// <summary>
        /// 预留
        /// </summary>
        [Description("远程下载")]
        imageremote =9,
        [Description("表情包")]
        eifs =10,
        [Description("PDF")]
        pdf = 11,
        /// <summary>
        /// 预留
        /// </summary>
        [Description("用户头像")]
        userPhoto =12,
        /// <summary>
        /// excel
        /// </summary>
        [Description("Excel文件")]
        excel = 13,

        [Description("Sql脚本")]
        sql = 14,

        [Description("Word文件")]
        word = 15,
        [Description("用户文件")]
        userFile =16,
        /// <summary>
        /// The five weixin entries occupy 17 to 21, the last explicit run before the gap.
        /// </summary>
        [Description("微信图片")]
        weixinimage = 17,
        [Description("微信缩略图")]
        weixinthumbimage = 18,
        [Description("微信视频")]
        weixinvideo = 19,
        [Description("微信语音")]
        weixinvoice = 20,
        [Description("微信新闻图片")]
        weixinnewsimage = 21,
        /// <summary>
        /// Values 22 to 29 are unused; Woff is 30 and the next four follow implicitly, Woff2 31 up
        /// to Svg 34.
        /// </summary>
        [Description("Woff字体")]
        Woff=30,
        [Description("Woff2字体")]
        Woff2,
        [Description("TTF字体")]
        Ttf,
        [Description("Eot字体")]
        Eot,
        [Description("Svg字体")]
        Svg,
    }
}
