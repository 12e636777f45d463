/*
 * Provides string extensions that split delimited numbers, convert between simplified and
 * traditional Chinese, and forward to other helper classes. Each conversion direction builds a
 * character map from a pair of parallel strings on first use. It then maps the text one character
 * at a time and passes the result to SimplifiedAndTraditionalConversionManager.ConvertAppend for
 * correction.
 */
using Lanravia.BLL;
using System.Collections.Generic;
using System.Text;

namespace Lanravia
{
    /// <summary>
    /// 字符串帮助类
    /// </summary>
    public static partial class StringHelper
    {
        /// <summary>
        /// 按分隔符取长整形集合，无法转换的项跳过
        /// </summary>
        public static List<long> GetLongList(this string value, char sp)
        {
            var list = new List<long>();
            // Null, empty or whitespace-only input returns an empty list, never null.
            if (!string.IsNullOrWhiteSpace(value))
            {
                foreach (string item in value.Split(sp))
                {
                    long num;
                    // Items are trimmed before parsing, so "1, x,,3" split on ',' gives [1, 3];
                    // out-of-range numbers are skipped as well.
                    if (long.TryParse(item.Trim(), out num))
                    {
                        list.Add(num);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 按分隔符取整形集合，无法转换的项跳过
        /// </summary>
        public static List<int> GetIntList(this string value, char sp)
        {
            var list = new List<int>();
            if (!string.IsNullOrWhiteSpace(value))
            {
                foreach (string item in value.Split(sp))
                {
                    int num;
                    // Values beyond int range are skipped here, so "3000000000" is dropped even
                    // though GetLongList would keep it.
                    if (int.TryParse(item.Trim(), out num))
                    {
                        list.Add(num);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 截取字符串，最多 maxlength 个字符
        /// </summary>
        public static string GetLength2(this string value, int maxlength)
        {
            return value.Lanravia_SubStringPading(maxlength);
        }

        /// <summary>
        /// These stay null until the first conversion in that direction builds them, and every
        /// later call reuses that map.
        /// </summary>
        private static Dictionary<char, char> toTraditional;
        private static Dictionary<char, char> toSimplified;

        private static Dictionary<char, char> BuildMap(string from, string to)
        {
            var map = new Dictionary<char, char>(from.Length);
            for (int i = 0; i < from.Length; i++)
            {
                // Characters are paired by index, so the target string must be at least as long as
                // the source string. A character repeated in the source keeps its last pairing.
                map[from[i]] = to[i];
            }
            return map;
        }

        private static string ConvertChars(string value, Dictionary<char, char> map)
        {
            var sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                char r;
                // Characters with no mapping are copied unchanged, so the output has the same
                // length as the input.
                sb.Append(map.TryGetValue(c, out r) ? r : c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 简体转繁体(逐字转换后再用简繁补充表修正)
        /// </summary>
        public static string ConvertToTraditional(string value)
        {
            // Null or empty input returns before the map is built.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            if (toTraditional == null)
            {
                toTraditional = BuildMap(SimplifiedChars, TraditionalOfSimplified);
            }
            // The mapped text goes through ConvertAppend with the Zh_Tw target, so the correction
            // step sees already converted text.
            return SimplifiedAndTraditionalConversionManager.ConvertAppend(ConvertChars(value, toTraditional), Lanravia.Enum.Language.Zh_Tw);
        }

        /// <summary>
        /// 繁体转简体(逐字转换后再用简繁补充表修正)
        /// </summary>
        public static string ConvertToSimplified(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            if (toSimplified == null)
            {
                // This map comes from its own pair of strings rather than from inverting
                // toTraditional.
                toSimplified = BuildMap(TraditionalChars, SimplifiedOfTraditional);
            }
            return SimplifiedAndTraditionalConversionManager.ConvertAppend(ConvertChars(value, toSimplified), Lanravia.Enum.Language.Zh_Cn);
        }

        /// <summary>
        /// 转为可在js字符串中使用的值
        /// </summary>
        public static string GetJsUseValue(this string str)
        {
            return EncodingHelper.GetJsUseValue(str);
        }

        /// <summary>
        /// Base64编码
        /// </summary>
        public static string EncodeBase64(this string SourceString)
        {
            return EncodingHelper.EncodeBase64(SourceString);
        }

        /// <summary>
        /// 转换成json字符串
        /// </summary>
        public static string ToJsonString(this object model)
        {
            return model.Lanravia_ToJsonString();
        }

        /// <summary>
        /// Json转对象
        /// </summary>
        public static T StringToJson<T>(this string data)
        {
            return JsonHelper.StringToJson<T>(data);
        }

        /// <summary>
        /// 短路取参，无法转换时返回 yuan
        /// </summary>
        public static long GetLong(this string value, long yuan)
        {
            return SetHelper.GetLong(value, yuan);
        }

        /// <summary>
        /// 取文件所在目录
        /// </summary>
        public static string GetDirectoryName(this string path)
        {
            return FileHelper.GetDirectoryName(path);
        }
    }
}
