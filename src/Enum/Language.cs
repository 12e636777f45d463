/*
 * Languages with Description labels on the enum and members; Zh_Cn, value 0, is default.
 */
using System.ComponentModel;

namespace Lanravia.Enum
{
    /// <summary>
    /// 语言类型
    /// </summary>
    [Description("语言")]
    public enum Language
    {
        [Description("简体中文")]
        Zh_Cn = 0,
        [Description("繁体中文")]
        Zh_Tw = 1,
        [Description("英文")]
        En = 2,
    }
}
