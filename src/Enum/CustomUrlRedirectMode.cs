/*
 * Redirect modes with display labels in Description; None, value 0, is labelled as using both.
 */
using System.ComponentModel;

namespace Lanravia.Enum
{
    /// <summary>
    /// 自定义网址跳转方式
    /// </summary>
    public enum CustomUrlRedirectMode
    {
        [Description("同时使用")]
        None = 0,
        [Description("301跳转")]
        Redirect301 = 1,
        [Description("302跳转")]
        Redirect302 = 2
    }
}
