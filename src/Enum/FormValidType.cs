/*
 * Validation value kinds, each with a Description display label; Size is 0 and DateTime is 4.
 */
using System.ComponentModel;

namespace Lanravia.Enum
{
    public enum FormValidType
    {
        [Description("字符长度/个数/索引")]
        Size ,
        [Description("数字")]
        Number,
        [Description("字符串")]
        String,
        [Description("日期")]
        Date,
        [Description("时间")]
        DateTime
    }
}
