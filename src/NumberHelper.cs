/*
 * Static, stateless number helpers: timestamp-based ID strings and random values from Random
 * instances seeded with a GUID hash, base-32 to decimal conversion, decimal trimming, formatting
 * and zero-padding, and spelling numbers as English amount words or Chinese numerals. The class
 * has no fields, so calls can be made in any order. NumberToString cuts the integer part into
 * three-digit groups and passes each to DecodeHundred, which, like the caller, works through the
 * Left/Right/Len substring helpers. NumToChinese works on four-digit sections instead, and
 * file-size display is handed to FileHelper.
 */
using System;

namespace Lanravia
{
    /// <summary>
    /// 随机数处理
    /// </summary>
    public class NumberHelper
    {
        /// <summary>
        /// 根据当前时间随机产生一个数[yyyyMMddHHmmssffff+5位随机数]
        /// </summary>
        /// <returns>23位随机数</returns>
        public static string RndDateTimeNum()
        {
            // Each call seeds its own Random from a new GUID's hash. Next(10000, 99999) excludes
            // the upper bound, so the suffix is always five digits from 10000 to 99998, and with
            // the 18-character timestamp the result is 23 characters.
            Random ran = new Random(Guid.NewGuid().GetHashCode());
            return TimeHelper.Now.ToString("yyyyMMddHHmmssffff") + ran.Next(10000, 99999).ToString();
        }

        /// <summary>
        /// 根据当前时间随机产生一个数[yyyyMMddHHmmssffff]
        /// </summary>
        /// <returns>18位数</returns>
        public static long RndDateTimeLongNum()
        {
            Random ran = new Random(Guid.NewGuid().GetHashCode());
            // The 18-digit timestamp string is within the range of a long, whose maximum is about
            // 9.22×10^18.
            return Lanravia.SetHelper.GetLong(Lanravia.TimeHelper.Now.ToString("yyyyMMddHHmmssffff"), 0);
        }

        /// <summary>
        /// 根据当前时间随机产生一个数[HHmmssffff+5位随机数]
        /// </summary>
        /// <returns>15位随机数</returns>
        public static string RndTimeNum()
        {
            Random ran = new Random(Guid.NewGuid().GetHashCode());
            // Ten timestamp characters (hours down to ten-thousandths of a second) plus the
            // five-digit suffix give 15 characters; no date is included, so values can repeat on
            // different days.
            return TimeHelper.Now.ToString("HHmmssffff") + ran.Next(10000, 99999).ToString();
        }
        /// <summary>
        /// 获取随机数(随机数为不同的实例Guid去重后Hash最高位截取的范围内的随机数)
        /// </summary>
        /// <param name="intMin">随机数下限</param>
        /// <param name="intMax">随机数上限</param>
        /// <returns>intMin与intMax之间的随机数</returns>
        public static int RndNum(int intMin, int intMax)
        {
            Random ran = new Random(Guid.NewGuid().GetHashCode());
            // Next treats intMax as exclusive: RndNum(1, 10) returns 1 to 9, equal bounds return
            // intMin, and intMin greater than intMax throws ArgumentOutOfRangeException.
            return ran.Next(intMin, intMax);
        }

        /// <summary>
        /// 获取随机数
        /// </summary>
        /// <param name="length">长度</param>
        /// <returns></returns>
        public static string RndNum(int length)
        {
            Random ran = new Random(Guid.NewGuid().GetHashCode());
            // NextDouble lies in [0,1), so scaling by 10^length and flooring gives 0 to
            // 10^length−1, and PadLeft restores leading zeros: length 4 with 0.0371… gives 371,
            // then "0371". Length 0 yields "0".
            return Math.Floor(ran.NextDouble() * Math.Pow(10, length)).ToString("0").PadLeft(length, '0');
        }

        /// <summary>
        /// 随机数
        /// </summary>
        /// <returns></returns>
        public static Random Rnddom()
        {
            // Uses the same GUID-hash seeding as the other methods and hands the instance to the
            // caller for repeated draws.
            return new Random(Guid.NewGuid().GetHashCode());
        }

        #region Guid 获取

        /// <summary>
        /// 获取Guid号,主键
        /// </summary>
        /// <returns></returns>
        public static Guid GetGuid()
        {
            return Guid.NewGuid();
        }

        #endregion

        #region 32进制转10进制

        /// <summary>
        /// 32进制转10进制
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static long X32ToTen(string str)
        {
            //参与转换的其他进制可为其他值，字符长度必须匹配进制值
            string scale = "0123456789ABCDEFGHJKLMNPRSTVWXYZ";
            //进制位数
            int sLen = scale.Length;
            //数值
            long num = 0;
            //待转换字符长度
            int strLen = str.Length;
            //完成数值的转换
            for (int i = strLen; i > 0; i--)
            {
                // Walks from the last character to the first; the character at i−1 is weighted
                // 32^(strLen−i). For "1A", 'A' is index 10 × 32^0 = 10 and '1' is 1 × 32^1 = 32,
                // total 42. The alphabet has no I, O, Q or U, and lookup is case-sensitive.
                num = (long)(num + scale.IndexOf(str[i - 1]) * (Convert.ToInt64(Math.Pow(sLen, (strLen - i)))));
            }

            // An empty string never enters the loop and returns 0.
            return num;
        }
        #endregion

        /// <summary>
        /// 文件大小处理
        /// </summary>
        /// <param name="bsize"></param>
        /// <returns></returns>
        public static string GetSizeDisplayName(long bsize)
        {
            // All of the work is done by FileHelper.
            return FileHelper.GetSizeDisplayName(bsize);
        }

        #region 格式化数据   005 => 5  ；0.05900 => 0.059；0.0 => 0；0.0005 => 0.0005

        /// <summary>
        /// 格式化数据   005 => 5  ；0.05900 => 0.059；0.0 => 0；0.0005 => 0.0005    
        /// </summary>
        /// <param name="no"></param>
        /// <returns></returns>
        public static string ShowDecimal(decimal no)
        {
            //数字格式化，小数点后面的0全部截掉
            string str = no.ToString();

            // decimal.ToString keeps the value's scale, so 0.05900m prints "0.05900"; zeros are
            // trimmed only when a separator is present, so an integer such as 500 keeps its zeros.
            if (str.IndexOf('.') > -1)
            {
                while (str.EndsWith("0"))
                {
                    // TrimEnd removes every trailing '0' in one call, so this loop body runs at
                    // most once.
                    str = str.TrimEnd(new char[] { '0' });
                }
            }

            // Drops a separator left bare by the trimming, e.g. "0.0" becomes "0." and then "0".
            if (str.EndsWith("."))
                str = str.TrimEnd(new char[] { '.' });

            return str;
        }

        #endregion

        #region 格式化 保留小数

        /// <summary>
        /// 格式化 保留小数
        /// </summary>
        /// <param name="no"></param>
        /// <param name="dont"></param>
        /// <returns></returns>
        public static string FormatDont(decimal no, int dont = 2)
        {
            // The N specifier rounds to dont decimals and adds group separators for the current
            // culture, e.g. 1234.567 with dont 2 gives "1,234.57" under en-US.
            return string.Format("{0:N" + dont.ToString() + "}", no);
        }
        #endregion

        #region 数字补位函数

        /// <summary>
        /// 数字补位函数
        /// </summary>
        /// <param name="no"></param>
        /// <param name="showLength"></param>
        /// <returns></returns>
        public static string NumPadLeft(long no, int showLength)
        {
            // PadLeft never truncates: NumPadLeft(42, 5) gives "00042", and a number longer than
            // showLength comes back unchanged.
            return no.ToString().PadLeft(showLength, '0');
        }

        #endregion

        #region 数字转大写英文金额

        /// <summary>
        /// 数字转大写英文金额
        /// </summary>
        /// <param name="Number"></param>
        /// <returns></returns>
        public static string NumberToString(double Number)
        {
            // StrNO[n−1] is the word for n from 1 to 19; StrTens[t−1] is the word for t tens.
            string[] StrNO = { "ONE", "TWO", "THREE", "FOUR", "FIVE",
                                 "SIX", "SEVEN", "EIGHT", "NINE", "TEN",
                                 "ELEVEN", "TWELVE", "THIRTEEN", "FOURTEEN",
                                 "FIFTEEN", "SIXTEEN", "SEVENTEEN",
                                 "EIGHTEEN", "NINETEEN" };

            string[] StrTens = { "TEN", "TWENTY", "THIRTY", "FORTY", "FIFTY",
                                 "SIXTY", "SEVENTY", "EIGHTY", "NINETY" };
            // Unit[0] to Unit[2] are the scale words picked as Unit[level−1]; 3 is HUNDRED, 4
            // ONLY, 5 POINT, 6 CENT, and 7 is " AND" with a leading space.
            string[] Unit = { "THOUSAND", "MILLION", "BILLION", "HUNDRED", "ONLY", "POINT", "CENT", " AND" };

            // Rounding to two places limits the fractional digits, if any, to one or two.
            string strNumber = Convert.ToString(Math.Round(Number, 2));

            string strOrigin;
            string strCent;
            if (strNumber.IndexOf(".") == -1)
            {
                strOrigin = strNumber;
                strCent = "";
            }
            else
            {
                strOrigin = strNumber.Substring(0, strNumber.IndexOf("."));
                strCent = strNumber.Substring(strNumber.IndexOf(".") + 1, strNumber.Length - strNumber.IndexOf(".") - 1);
            }

            // BILLION is the largest scale word, so at most twelve integer digits can be spelled;
            // a longer integer part returns null.
            if (strOrigin.Length > 12)
                return null;            //数值太大，无法转换

            strNumber = "";

            string strHundred;
            int intLevel;
            string strSection;

            while (strOrigin.Length > 0)
            {
                // The first group takes length % 3 digits (or 3 when that is 0), so what remains
                // splits into whole thousands, and intLevel is the count of remaining groups. For
                // 1234567: "1" at level 2 gives ONE MILLION, "234" at level 1 gives TWO HUNDRED
                // THIRTY-FOUR THOUSAND, and "567" is at level 0.
                int intLen = Len(strOrigin);
                if (intLen % 3 == 0)
                {
                    strHundred = Left(strOrigin, 3);
                    strOrigin = Right(strOrigin, intLen - 3);
                }
                else
                {
                    strHundred = Left(strOrigin, intLen % 3);
                    strOrigin = Right(strOrigin, intLen - intLen % 3);
                }
                intLevel = Len(strOrigin) / 3;
                strSection = DecodeHundred(strHundred, StrNO, Unit, StrTens);

                // Only the last group, or one followed only by zeros, gets AND, and only if it has
                // three digits: after HUNDRED when both the hundreds digit and the last two are
                // nonzero (567 gives FIVE HUNDRED AND SIXTY-SEVEN), otherwise in front (the "050"
                // of 2050 gives AND FIFTY).
                if (strOrigin == new string('0', Len(strOrigin)) || intLevel == 0)
                {
                    //位值为0或最后一段不加单位字母
                    if (Len(strHundred) == 3)
                    {
                        if (Convert.ToInt32(Left(strHundred, 1)) != 0 & Convert.ToInt32(Right(strHundred, 2)) != 0)
                        {
                            strSection = Left(strSection, strSection.IndexOf(Unit[3]) + Len(Unit[3])) + Unit[7] + " " + Right(strSection, Len(strSection) - (strSection.IndexOf(Unit[3]) + Len(Unit[3])));
                        }
                        else
                        {
                            strSection = Unit[7] + " " + strSection;
                        }
                    }
                }

                if (intLevel == 0)
                    strNumber = Convert.ToString(strNumber + " " + strSection).Trim();
                else if (strSection.Length > 0)
                    strNumber = Convert.ToString(strNumber + " " + strSection + " " + Unit[intLevel - 1]).Trim();


                // A leading AND appears when the first group took it, so 500 turns from "AND FIVE
                // HUNDRED" into "FIVE HUNDRED".
                if (Left(strNumber, 3) == Unit[7].Trim())
                    strNumber = Convert.ToString(Right(strNumber, Len(strNumber) - 3)).Trim();

                // Stops once only zeros remain, so 1000 ends after ONE THOUSAND without decoding
                // "000".
                if (strOrigin == new string('0', Len(strOrigin)))
                {
                    break;      //除完了
                }
            }

            string Numeric = strNumber;
            //处理小数部分
            if (Len(strCent) > 0)
                strCent = Unit[5] + " " + DecodeHundred(strCent, StrNO, Unit, StrTens) + " " + Unit[6];
            else
                strCent = Unit[4];

            return Numeric + " " + strCent;
        }

        private static string DecodeHundred(string HundredString, string[] StrNO, string[] Unit, string[] StrTens)
        {
            string result = "";
            // Only strings of one to three digits are spelled; any other length returns an empty
            // string.
            if (Len(HundredString) > 0 && Len(HundredString) <= 3)
            {
                switch (Len(HundredString))
                {
                    case 1:
                        //个位数
                        int intOnes = Convert.ToInt32(HundredString);
                        if (intOnes == 0)
                        {
                            return result;
                        }
                        result = StrNO[intOnes - 1].ToString();
                        break;

                    case 2:
                        //十位数
                        int intTens = Convert.ToInt32(HundredString);
                        if (intTens == 0)
                        {
                            return result;
                        }
                        // Values below 20 use StrNO directly ("05" gives FIVE); larger ones use
                        // the tens word, hyphenated with the ones word when that digit is nonzero
                        // (47 gives FORTY-SEVEN).
                        if (intTens < 20)
                        {
                            result = StrNO[intTens - 1].ToString();
                        }
                        else
                        {
                            if (Convert.ToInt32(Right(HundredString, 1)) == 0)
                            {
                                result = StrTens[Convert.ToInt32(intTens / 10) - 1].ToString();
                            }
                            else
                            {
                                result = Convert.ToString(StrTens[Convert.ToInt32(intTens / 10) - 1] + "-" + StrNO[Convert.ToInt32(Right(HundredString, 1)) - 1]);
                            }
                        }
                        break;

                    case 3:
                        //百位数
                        if (Convert.ToInt32(Left(HundredString, 1)) != 0)
                        {
                            result = Convert.ToString(StrNO[Convert.ToInt32(Left(HundredString, 1)) - 1] + " " + Unit[3] + " " + DecodeHundred(Right(HundredString, 2), StrNO, Unit, StrTens));
                        }
                        else
                        {
                            result = DecodeHundred(Right(HundredString, 2), StrNO, Unit, StrTens).ToString();
                        }
                        break;
                }
            }
            return result;
        }

        private static string Left(string str, int n)
        {
            return str.Substring(0, n);
        }

        private static string Right(string str, int n)
        {
            // Takes the last n characters; Left and Right both throw if n exceeds the string's
            // length.
            return str.Substring(str.Length - n, n);
        }

        private static int Len(string str)
        {
            return str.Length;
        }

        #endregion

        #region 数字转换为中文数字

        /// <summary>
        /// 数字转换为中文数字 (万亿内)
        /// 909009 => 九十万九千零九
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public static string NumToChinese(int num)
        {
            var numStr = num.ToString();

            var charArr = new string[] { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
            // Zero is handled first, since the loop never writes 零 for a lone zero digit.
            if (num == 0)
                return charArr[0];
            var unitArr = new string[] { "", "十", "百", "千" };
            // An int has at most ten digits, so there are at most three sections and 亿 is the
            // largest unit reached.
            var unitArr2 = new string[] { "", "万", "亿", "万亿" };

            var returnValue = "";

            var numArrIndex = 0;

            // Sections are four digits counted from the right, so the leftmost one takes length %
            // 4 digits when that is nonzero, and sectionCount is length / 4 rounded up: 123456
            // splits into "12" and "3456".
            var sectionNum = numStr.Length % 4;

            int sectionCount = 0;

            if (sectionNum > 0)
            {
                sectionCount = (numStr.Length / 4) + 1;
            }
            else
            {
                sectionCount = numStr.Length / 4;
            }

            for (int i = sectionCount; i > 0; i--)
            {
                int length = 4;

                if (i == sectionCount && sectionNum != 0)
                {
                    length = sectionNum;
                }

                var sectionNumStr = numStr.Substring(numArrIndex, length);
                var sectionNumStrLength = sectionNumStr.Length;

                for (int l = 0; l < sectionNumStrLength; l++)
                {
                    int sptInt = Convert.ToInt32(sectionNumStr.Substring(l, 1));

                    if (sptInt == 0)
                    {
                        // 零 is written only for a zero followed by a nonzero digit in the same
                        // section, and never twice in a row, so zero runs collapse to one and
                        // trailing zeros add nothing: 10000001 gives 一千万零一.
                        if (l < sectionNumStrLength - 1 && Convert.ToInt32(sectionNumStr.Substring(l + 1, 1)) > 0 && !returnValue.EndsWith(charArr[sptInt]))
                        {
                            returnValue += charArr[sptInt];
                        }
                    }
                    else
                    {
                        // The digit 一 is left out before 十 when the tens place starts the output
                        // or follows 零, so 12 gives 十二 and 100010 gives 十万零十; in other places 一 is
                        // written, as in 一百.
                        if ((sptInt != 1 || !(returnValue.EndsWith(charArr[0]) | returnValue.Length == 0)) || l != sectionNumStrLength - 2)
                        {
                            returnValue += charArr[sptInt];
                        }

                        // The unit index is the digit's position from the right end of its
                        // section: 0 for ones, then 十, 百 and 千.
                        returnValue += unitArr[(sectionNumStrLength - l) - 1];
                    }
                }

                numArrIndex += length;

                // A lower section of all zeros gets no unit, so 100000000 gives 一亿; the leftmost
                // section starts with a nonzero digit and always gets its unit.
                if (i < sectionCount)
                {
                    //判断当前区段是不是全0的
                    if (Convert.ToInt32(sectionNumStr) != 0)
                    {
                        returnValue += unitArr2[i - 1];
                    }
                }
                else
                {
                    returnValue += unitArr2[i - 1];
                }
            }

            return returnValue;
        }
        #endregion
    }
}
