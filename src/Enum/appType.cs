/*
 * App platforms with labels; none is -1, so default(appType) is android.
 */
using System.ComponentModel;

namespace Lanravia.Enum
{
    public enum appType
    {
        [Description("未知")]
        none = -1,
        [Description("安卓APP")]
        android = 0,
        [Description("IOS APP")]
        ios = 1,
        [Description("鸿蒙 APP")]
        harmonyos =2,
    }
}
