/*
 * Member device kinds with Description labels; none is 0, so an unset deviceType reads none, and
 * mpwechat is 4.
 */
using System.ComponentModel;

namespace Lanravia.Enum
{
    /// <summary>
    /// app会员集成设备
    /// </summary>
    public enum deviceType
    {
        [Description("未知")]
        none = 0,
        [Description("H5网站")]
        h5 =1,
        [Description("安卓系统")]
        android = 2,
        [Description("IOS系统")]
        ios = 3,
        [Description("微信小程序")]
        mpwechat = 4,
    }
}
