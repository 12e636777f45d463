using System.Security.Cryptography;

namespace Lanravia.Enum
{
    /// <summary>
    /// 表格列类型
    /// </summary>
    public enum GridColumnType
    {
        /// <summary>
        /// 一般列
        /// </summary>
        Column = 0,
        /// <summary>
        /// 按钮类型
        /// </summary>
        Button = 1,
        /// <summary>
        /// 开关类型
        /// </summary>
        Switch = 2
    }

}
