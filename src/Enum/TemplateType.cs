/*
 * SMS template kinds, 0 verification code through 3 international messages.
 */
namespace Lanravia.Enum
{
    /// <summary>
    /// 阿里短信类型
    /// </summary>
    public enum TemplateType
    {
        验证码 = 0,
        短信通知 = 1,
        推广短信 = 2,
        国际港澳台消息 = 3,
    }
}
