namespace Lanravia
{
    /// <summary>
    /// Decimal類別的擴充方法
    /// </summary>
    public static class DecimalExtensions
    {
        /// <summary>
        /// decimal型別標準化
        /// </summary>
        /// <param name="value">目標值</param>
        public static decimal Lanravia_Normalize(this decimal value)
        {
            // Dividing by 1 written with 28 scale digits strips trailing zeros, so 1.2300m becomes
            // 1.23m.
            return value / 1.0000000000000000000000000000m;
        }

        /// <summary>
        /// 保留小数点后几位(四舍五入)
        /// </summary>
        /// <param name="no"></param>
        /// <param name="dont">小数点位数,默认2位</param>
        /// <returns></returns>
        public static string Lanravia_FormatDont(this decimal no, int dont = 2)
        {
            // The N format rounds and inserts the current culture's group separator. For example,
            // 1234.567m gives "1,234.57" where the comma is that separator.
            return string.Format("{0:N" + dont.ToString() + "}", no);
        }
    }
}
