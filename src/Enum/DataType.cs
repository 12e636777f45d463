/*
 * Value categories DateTime, Number, String and Date, numbered 0 to 3.
 */
namespace Lanravia.Enum
{
    /// <summary>
    /// 数据类型
    /// </summary>
    public enum DataType
    {
        DateTime,
        Number,
        String,
        Date
    }
}
