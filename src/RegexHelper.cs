/*
 * Maps each RegexEnum value to a pattern string, and validates or replaces text through
 * System.Text.RegularExpressions. The enum overload of Validate looks the pattern up first and
 * passes any value whose enum has no pattern. The string overload and Replace hand the caller's
 * pattern straight to Regex. Null input counts as empty when validating and is returned unchanged
 * by Replace.
 */
using Lanravia.Enum;
using System.Text.RegularExpressions;

namespace Lanravia
{
    /// <summary>
    /// 正则帮助类
    /// </summary>
    public static class RegexHelper
    {
        /// <summary>
        /// 获取正则枚举对应的表达式(同时用于服务端和前端JS，只用两边通用的语法)
        /// </summary>
        public static string GetRegexString(RegexEnum regexEnum)
        {
            // Any value not listed falls to the default and gets an empty pattern, which Validate
            // treats as always passing.
            switch (regexEnum)
            {
                // A letter followed by 3 to 19 letters, digits or underscores gives a total length
                // of 4 to 20, so "a123" passes and "1abc" fails.
                case RegexEnum.username: return "^[a-zA-Z][a-zA-Z0-9_]{3,19}$";
                // \x21-\x7e is printable ASCII without the space, so spaces and non-ASCII
                // characters fail, and the length must be 6 to 20.
                case RegexEnum.userpass: return "^[\\x21-\\x7e]{6,20}$";
                case RegexEnum.adminusername: return "^[a-zA-Z][a-zA-Z0-9_]{3,19}$";
                case RegexEnum.adminuserpass: return "^[\\x21-\\x7e]{6,20}$";
                // Extension patterns are anchored only at the end and are case-sensitive, so
                // "a.JPG" fails unless the caller passes RegexOptions.IgnoreCase.
                case RegexEnum.img: return "\\.(jpg|jpeg|gif|png|bmp|webp)$";
                case RegexEnum.video: return "\\.(mp4|flv|avi|wmv|mov|mkv|webm|rm|rmvb|3gp|mpg|mpeg)$";
                case RegexEnum.uploadfiles: return "\\.(jpg|jpeg|gif|png|bmp|webp|txt|pdf|doc|docx|xls|xlsx|ppt|pptx|rar|zip|7z|mp3|mp4)$";
                // This accepts either 2 to 20 characters from the CJK range plus the middle dot,
                // or a letter followed by 1 to 39 letters, spaces or dots.
                case RegexEnum.realname: return "^([\\u4E00-\\u9FA5\\u00B7]{2,20}|[a-zA-Z][a-zA-Z .]{1,39})$";
                case RegexEnum.banknum: return "^\\d{12,19}$";
                case RegexEnum.huzhao: return "^[a-zA-Z0-9]{5,17}$";
                // This accepts "0" and "-12", and rejects "-0" and "012", because a nonzero value
                // may not start with 0.
                case RegexEnum.intege: return "^-?[1-9]\\d*$|^0$";
                case RegexEnum.intege1: return "^[1-9]\\d*$";
                case RegexEnum.intege2: return "^-[1-9]\\d*$";
                // At least one digit must come last, so ".5" passes and "5." fails.
                case RegexEnum.num: return "^[+-]?\\d*\\.?\\d+$";
                case RegexEnum.num1: return "^\\d*\\.?\\d+$";
                case RegexEnum.num2: return "^-\\d*\\.?\\d+$";
                case RegexEnum.decmal: return "^[+-]?\\d*\\.\\d+$";
                // The "0." branch needs a nonzero digit, so "0.0" fails while "1.0" passes.
                case RegexEnum.decmal1: return "^([1-9]\\d*\\.\\d+|0\\.\\d*[1-9]\\d*)$";
                case RegexEnum.decmal2: return "^-([1-9]\\d*\\.\\d+|0\\.\\d*[1-9]\\d*)$";
                // This extends decmal1 and decmal2 with zero forms, so "0", ".0" and "0.00" also
                // pass.
                case RegexEnum.decmal3: return "^-?([1-9]\\d*\\.\\d+|0\\.\\d*[1-9]\\d*|0?\\.0+|0)$";
                case RegexEnum.decmal4: return "^([1-9]\\d*\\.\\d+|0\\.\\d*[1-9]\\d*|0?\\.0+|0)$";
                case RegexEnum.decmal5: return "^(-([1-9]\\d*\\.\\d+|0\\.\\d*[1-9]\\d*)|0?\\.0+|0)$";
                case RegexEnum.email: return "^\\w+([-+.]\\w+)*@[A-Za-z0-9]+([-.][A-Za-z0-9]+)*\\.[A-Za-z0-9]+$";
                case RegexEnum.color: return "^#?([a-fA-F0-9]{6}|[a-fA-F0-9]{3})$";
                case RegexEnum.htmlurl: return "^https?:\\/\\/([\\w-]+\\.)+[\\w-]+(:\\d+)?([\\w\\-.,@?^=%&:\\/~+#]*)?$";
                case RegexEnum.chinese: return "^[\\u4E00-\\u9FA5\\uF900-\\uFA2D]+$";
                case RegexEnum.ascii: return "^[\\x00-\\xFF]+$";
                case RegexEnum.zipcode: return "^\\d{6}$";
                case RegexEnum.mobile: return "^1[3-9]\\d{9}$";
                // An optional country code and area code, each followed by a hyphen, then 7 or 8
                // digits and an optional extension, so "010-12345678-123" passes.
                case RegexEnum.tel: return "^((\\+?\\d{2,3}-)?(0\\d{2,3})-)?\\d{7,8}(-\\d{1,6})?$";
                case RegexEnum.phone: return "^1[3-9]\\d{9}$|^((\\+?\\d{2,3}-)?(0\\d{2,3})-)?\\d{7,8}(-\\d{1,6})?$";
                case RegexEnum.ip4: return "^((25[0-5]|2[0-4]\\d|1\\d{2}|[1-9]?\\d)\\.){3}(25[0-5]|2[0-4]\\d|1\\d{2}|[1-9]?\\d)$";
                case RegexEnum.timefield: return "^([01]?\\d|2[0-3]):[0-5]\\d(:[0-5]\\d)?$";
                case RegexEnum.picture: return "\\.(jpg|jpeg|gif|png|bmp|webp|ico|pcx|tif|tiff|raw|tga|svg)$";
                case RegexEnum.rar: return "\\.(rar|zip|7z|7zip|tgz|gz|tar)$";
                // Only digit ranges are checked, so day 31 is accepted for every month.
                case RegexEnum.datefield: return "^\\d{4}-(0?[1-9]|1[0-2])-(0?[1-9]|[12]\\d|3[01])$";
                case RegexEnum.qq: return "^[1-9]\\d{4,11}$";
                case RegexEnum.letter: return "^[A-Za-z]+$";
                case RegexEnum.letter_u: return "^[A-Z]+$";
                case RegexEnum.letter_l: return "^[a-z]+$";
                // The 18-digit form is a nonzero 6-digit area, a year starting 18, 19 or 20, a
                // month, a day, three digits and a digit or X. A bare 15-digit number starting
                // nonzero also passes.
                case RegexEnum.idcard: return "^[1-9]\\d{5}(18|19|20)\\d{2}(0[1-9]|1[0-2])(0[1-9]|[12]\\d|3[01])\\d{3}[\\dXx]$|^[1-9]\\d{14}$";
                // This is not anchored, so any single non-whitespace character anywhere in the
                // value passes.
                case RegexEnum.required: return "\\S";
                case RegexEnum.letterornum: return "^[A-Za-z0-9]+$";
                case RegexEnum.empty: return "^\\s*$";
                case RegexEnum.jarfile: return "\\.jar$";
                case RegexEnum.apkfile: return "\\.apk$";
                // The class spans both CJK ranges, then letters, digits, underscore and an escaped
                // hyphen, with a length of 2 to 20.
                case RegexEnum.nickname: return "^[\\u4E00-\\u9FA5\\uF900-\\uFA2DA-Za-z0-9_\\-]{2,20}$";
                case RegexEnum.leaguesname: return "^[\\u4E00-\\u9FA5\\uF900-\\uFA2DA-Za-z0-9_\\-]{2,30}$";
                case RegexEnum.AmazonOrderId: return "^\\d{3}-\\d{7}-\\d{7}$";
                case RegexEnum.customUrl: return "^[a-zA-Z0-9_\\-]+$";
                case RegexEnum.useremail: return "^\\w+([-+.]\\w+)*@[A-Za-z0-9]+([-.][A-Za-z0-9]+)*\\.[A-Za-z0-9]+$";
                default: return "";
            }
        }

        /// <summary>
        /// 用正则枚举验证字符串，none始终通过
        /// </summary>
        public static bool Validate(string value, RegexEnum regexEnum, RegexOptions options = RegexOptions.None)
        {
            string pattern = GetRegexString(regexEnum);
            // An empty pattern returns before Regex runs, because an empty pattern would match
            // every input anyway.
            if (string.IsNullOrEmpty(pattern))
            {
                return true;
            }
            // Null becomes "", so "required" fails for null and "empty" passes.
            return Regex.IsMatch(value ?? "", pattern, options);
        }

        /// <summary>
        /// 用正则表达式验证字符串
        /// </summary>
        public static bool Validate(string value, string pattern, RegexOptions options = RegexOptions.None)
        {
            return Regex.IsMatch(value ?? "", pattern, options);
        }

        /// <summary>
        /// 正则替换
        /// </summary>
        public static string Replace(string input, string pattern, string replacement, RegexOptions options = RegexOptions.None)
        {
            // Null or empty input returns early, so null never reaches Regex.Replace.
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }
            return Regex.Replace(input, pattern, replacement, options);
        }
    }
}
