/*
 * SMS template review states, 0 created, 1 under review, 2 approved, 3 failed.
 */
namespace Lanravia.Enum
{
    /// <summary>
    /// 阿里短信模板状态
    /// </summary>
    public enum TemplateStatus
    {
        已创建 = 0,
        审核中 = 1,
        审核通过 = 2,
        审核失败 = 3,
    }
}
