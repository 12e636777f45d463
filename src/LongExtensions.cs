/*
 * Converts longs to and from a 32-symbol positional notation, and formats longs as grouped
 * decimals or as zero-padded strings. The alphabet omits I, O, Q and U, and both conversions must
 * use the same string.
 */
using System;

namespace Lanravia
{
    public static class LongExtensions
    {
        /// <summary>
        /// 10转任意进制(大于32)
        /// </summary>
        /// <returns>The hex string.</returns>
        /// <param name="val">Value.</param>
        public static string Lanravia_TenToX32(this long val)
        {
            var charLst = "0123456789ABCDEFGHJKLMNPRSTVWXYZ";
            int Num = charLst.Length;
            var Str = "";
            while (val >= Num)
            {
                // Repeated division collects digits from the right: 100 gives remainder 4, then 3
                // is left over, producing "34" (3×32+4).
                Str = charLst[(int)(val % Num)] + Str;
                val /= Num;
            }

            //最后剩余一位
            if (val >= 0)
            {
                // A negative value skips both the loop and this step, returning "".
                Str = charLst[(int)val] + Str;
            }

            return Str;
        }

        /// <summary>
        /// 任意進制(大于32)转10
        /// </summary>
        /// <returns>The hex to ten.</returns>
        /// <param name="str">String.</param>
        public static long Lanravia_X32ToTen(string str)
        {
            var charLst = "0123456789ABCDEFGHJKLMNPRSTVWXYZ";
            int Num = charLst.Length;
            long result = 0;
            var strUpper = str.Length;
            for (var index = strUpper; index > 0; index--)
            {
                // Walks from the rightmost character, weighting each by 32 to the power of its
                // position: "34" gives 4×1 + 3×32 = 100. A character outside the alphabet has
                // IndexOf -1 and subtracts its weight.
                result += charLst.IndexOf(str[index - 1]) * Convert.ToInt64(Math.Pow(Num, strUpper - index));
            }

            return result;
        }

        /// <summary>
        /// 格式化长整型的位数，保留N个小数,若是不足的后面补0
        /// </summary>
        /// <param name="no">这里说最好做个格式化</param>
        /// <param name="dont">小数的位数</param>
        /// <returns></returns>
        public static string Lanravia_FormatDont(this long no, int dont = 2)
        {
            // The N format adds group separators for the current culture: 1234567 with dont 2
            // gives "1,234,567.00" under en-US.
            return string.Format("{0:N" + dont + "}", no);
        }

        /// <summary>
        /// 补全指定长度,前面补0
        /// </summary>
        /// <returns>The hex string.</returns>
        /// <param name="no">No.</param>
        /// <param name="showLength">显示的长度</param>
        public static string Lanravia_NumPadLeft(this long no, int showLength)
        {
            // PadLeft never truncates: 42 with length 5 gives "00042", 12345 with length 3 stays
            // "12345", and -5 with length 3 gives "0-5".
            return no.ToString().PadLeft(showLength, '0');
        }
    }
}
