/*
 * Named regex validations that the system defines, each carrying a Description display label. The
 * enum holds names and labels only, no patterns. Members take implicit values in declaration
 * order, so inserting or reordering one changes the number of every later member.
 */
using System.ComponentModel;

namespace Lanravia.Enum
{
    /// <summary>
    /// 系统定义的正则验证
    /// </summary>
    public enum RegexEnum
    {
       /// <summary>
       /// none is 0, so default(RegexEnum) is none; username follows as 1.
       /// </summary>
       [Description("无")]
        none,
       [Description("用户名")]
        username,
       [Description("用户密码")]
        userpass,
       [Description("管理员用户名")]
        adminusername,
       [Description("管理员用户密码")]
        adminuserpass,
       [Description("常用图片文件")]
        img,
       [Description("视频文件")]
        video,
       [Description("上传文件")]
        uploadfiles,
       [Description("真实姓名")]
        realname,
       [Description("银行账户")]
        banknum,
       [Description("护照")]
        huzhao,
       [Description("整数")]
        intege,
       [Description("正整数")]
        intege1,
       [Description("负整数")]
        intege2,
       [Description("数字")]
        num,
       [Description("正数")]
        num1,
       [Description("负数")]
        num2,
       [Description("小数")]
        decmal,
       [Description("正小数")]
        decmal1,
       [Description("负小数")]
        decmal2,
       /// <summary>
       /// decmal3 repeats the label of decmal, which is 17; decmal3 is 20, so a lookup by
       /// Description alone cannot tell them apart.
       /// </summary>
       [Description("小数")]
        decmal3,
       [Description("非负小数")]
        decmal4,
       [Description("非正小数")]
        decmal5,
       [Description("邮箱")]
        email,
       [Description("颜色")]
        color,
       [Description("网址")]
        htmlurl,
       [Description("中文字符")]
        chinese,
       [Description("ACSII字符")]
        ascii,
       [Description("邮政编码")]
        zipcode,
       [Description("手机号码")]
        mobile,
       [Description("固定电话")]
        tel,
       [Description("固话或手机")]
        phone,
       [Description("IP地址")]
        ip4,
       [Description("时间")]
        timefield,
       [Description("所有图片文件")]
        picture,
       [Description("压缩文件")]
        rar,
       [Description("日期")]
        datefield,
       [Description("QQ号码")]
        qq,
        [Description("字母")]
        letter,
        [Description("大写字母")]
        letter_u,
        [Description("小写字母")]
        letter_l,
        [Description("身份证号")]
        idcard,
        /// <summary>
        /// required, 42, and empty, 44, are separate members with opposite labels, non-empty and
        /// empty.
        /// </summary>
        [Description("非空")]
        required,
        [Description("数字和字母")]
        letterornum,
        [Description("空")]
        empty,
        [Description("JAR文件")]
        jarfile,
         [Description("APK文件")]
        apkfile,
          [Description("昵称")]
        nickname,
         [Description("联盟名称")]
        leaguesname,
        [Description("亚马逊订单号")]
        AmazonOrderId,
        [Description("自定义网址")]
        customUrl,
        /// <summary>
        /// useremail is the last member, with value 51.
        /// </summary>
        [Description("用户邮箱")]
        useremail,
    }
}
