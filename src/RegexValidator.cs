/*
 * Validates a field value against a set of regular expressions, given either as pattern strings or
 * as RegexEnum entries handled by RegexHelper.Validate. The constructor chosen fixes datatype, and
 * Check routes to CheckString or CheckEnum accordingly. Each check converts the JavaScript-style
 * flag letters in param into RegexOptions and combines the individual results with And or Or. On
 * failure it calls rt.Set(false, ...) with the field name plus _regex_onerror and the onerror
 * text. The same ResultModel passed in is returned, so several validators can run over one result
 * in turn.
 */
using System;
using System.Text.RegularExpressions;

namespace Lanravia
{
    public class RegexValidator
    {
        /// <summary>
        /// Used only when datatype is String.
        /// </summary>
        private string[] _regexpString;
        /// <summary>
        /// 校验正则数组(string,Lanravia.Enum.RegexValidatorDataType.String) [指定的String字符串类型 datatype]
        /// </summary>
        public string[] regexpString
        {
            get { return _regexpString; }
            set { _regexpString = value; }
        }

        /// <summary>
        /// Used only when datatype is Enum; the String constructors leave it null.
        /// </summary>
        private Lanravia.Enum.RegexEnum[] _regexpEnum;

        /// <summary>
        /// 校验正则数组(Lanravia.Enum.RegexEnum,Lanravia.Enum.RegexValidatorDataType.Enum) [指定的Enum枚举类型 datatype]
        /// </summary>
        public Lanravia.Enum.RegexEnum[] regexpEnum
        {
            get { return _regexpEnum; }
            set { _regexpEnum = value; }
        }

        /// <summary>
        /// 正则匹配参数
        /// </summary>
        public Lanravia.Enum.RegexValidatorParam param
        {
            get { return _param; }
            set { _param = value; }
        }

        /// <summary>
        /// Defaults to gi, which maps to case-insensitive matching.
        /// </summary>
        private Lanravia.Enum.RegexValidatorParam _param = Lanravia.Enum.RegexValidatorParam.gi;

        /// <summary>
        /// 比较类型
        /// </summary>
        public Lanravia.Enum.RegexValidatorCompareType comparetype
        {
            get { return _comparetype; }
            set { _comparetype = value; }
        }

        private Lanravia.Enum.RegexValidatorCompareType _comparetype = Lanravia.Enum.RegexValidatorCompareType.And;

        /// <summary>
        /// Each constructor sets this to match the array it filled; setting it later to a type
        /// whose array is null turns the check into a no-op.
        /// </summary>
        private Lanravia.Enum.RegexValidatorDataType _datatype = Enum.RegexValidatorDataType.String;
        /// <summary>
        /// 数据源类型 
        /// </summary>
        public Lanravia.Enum.RegexValidatorDataType datatype
        {
            get { return _datatype; }
            set { _datatype = value; }
        }

        /// <summary>
        /// 错误文本
        /// </summary>
        public string onerror
        {
            get { return _onerror; }
            set { _onerror = value; }
        }
        private string _onerror = string.Empty;


        /// <summary>
        /// The array is stored by reference, so changes to it after construction affect later
        /// checks.
        /// </summary>
        public RegexValidator(string[] regeXp, string onError, Lanravia.Enum.RegexValidatorCompareType compareType = Lanravia.Enum.RegexValidatorCompareType.And, Lanravia.Enum.RegexValidatorParam parAm = Lanravia.Enum.RegexValidatorParam.gi)
        {
            _datatype = Enum.RegexValidatorDataType.String;
            _regexpString = regeXp;
            _param = parAm;
            _comparetype = compareType;
            _onerror = onError;
        }

        /// <summary>
        /// Wraps the single pattern in a one-element array; a null pattern becomes an array holding
        /// null, which CheckString skips as empty.
        /// </summary>
        public RegexValidator(string regeXp, string onError, Lanravia.Enum.RegexValidatorCompareType compareType = Lanravia.Enum.RegexValidatorCompareType.And, Lanravia.Enum.RegexValidatorParam parAm = Lanravia.Enum.RegexValidatorParam.gi)
        {
            _datatype = Enum.RegexValidatorDataType.String;
            _regexpString = new string[] { regeXp };
            _param = parAm;
            _comparetype = compareType;
            _onerror = onError;
        }


        public RegexValidator(Lanravia.Enum.RegexEnum[] regeXp, string onError, Lanravia.Enum.RegexValidatorCompareType compareType = Lanravia.Enum.RegexValidatorCompareType.And, Lanravia.Enum.RegexValidatorParam parAm = Lanravia.Enum.RegexValidatorParam.gi)
        {
            _datatype = Enum.RegexValidatorDataType.Enum;
            _regexpEnum = regeXp;
            _param = parAm;
            _comparetype = compareType;
            _onerror = onError;
        }


        /// <summary>
        /// The single enum is wrapped in a one-element array, so And and Or give the same result
        /// for it.
        /// </summary>
        public RegexValidator(Lanravia.Enum.RegexEnum regeXp, string onError, Lanravia.Enum.RegexValidatorCompareType compareType = Lanravia.Enum.RegexValidatorCompareType.And, Lanravia.Enum.RegexValidatorParam parAm = Lanravia.Enum.RegexValidatorParam.gi)
        {
            _datatype = Enum.RegexValidatorDataType.Enum;
            _regexpEnum = new Lanravia.Enum.RegexEnum[] { regeXp };
            _param = parAm;
            _comparetype = compareType;
            _onerror = onError;
        }

        /// <summary>
        /// 正则验证 是否符合格式 不符合时写入错误信息
        /// </summary>
        public ResultModel Check(ResultModel rt, string name, string value)
        {
            // Empty or null values pass untouched; this checks format only, not whether a value is
            // present.
            if (string.IsNullOrEmpty(value))
            {
                return rt;
            }
            if (this == null)
            {
                return rt;
            }
            // Anything other than String, which the constructors only ever set to Enum, goes to
            // the enum check.
            if (datatype == Lanravia.Enum.RegexValidatorDataType.String)
            {
                return CheckString(rt, name, value);
            }
            else
            {
                return CheckEnum(rt, name, value);
            }
        }

        private ResultModel CheckString(ResultModel rt, string name, string value)
        {
            if (regexpString != null)
            {
                // This initial value is always replaced by the switch.
                RegexOptions options = RegexOptions.IgnoreCase;
                // The g letter adds nothing, because Regex.IsMatch only looks for one match. So g
                // becomes None, gi IgnoreCase, gm Multiline and gim both, the same as i, m and im;
                // n and unlisted values give None.
                switch (param)
                {
                    case Lanravia.Enum.RegexValidatorParam.i:
                        options = System.Text.RegularExpressions.RegexOptions.IgnoreCase;
                        break;
                    case Lanravia.Enum.RegexValidatorParam.im:
                        options = RegexOptions.IgnoreCase | RegexOptions.Multiline;
                        break;
                    case Lanravia.Enum.RegexValidatorParam.m:
                        options = RegexOptions.Multiline;
                        break;
                    case Lanravia.Enum.RegexValidatorParam.n:
                        options = RegexOptions.None;
                        break;
                    case Lanravia.Enum.RegexValidatorParam.g:
                        options = RegexOptions.None;
                        break;
                    case Lanravia.Enum.RegexValidatorParam.gi:
                        options = RegexOptions.IgnoreCase;
                        break;
                    case Lanravia.Enum.RegexValidatorParam.gim:
                        options = RegexOptions.IgnoreCase | RegexOptions.Multiline;
                        break;
                    case Lanravia.Enum.RegexValidatorParam.gm:
                        options = RegexOptions.Multiline;
                        break;
                    default:
                        options = RegexOptions.None;
                        break;
                }
                // And mode: the flag starts true and turns false at the first non-empty pattern
                // that does not match, so the value must match every non-empty pattern. Empty
                // entries are skipped, and an array of only empty strings passes.
                if (comparetype == Lanravia.Enum.RegexValidatorCompareType.And)
                {
                    bool error = true;
                    foreach (string str in regexpString)
                    {
                        if (!string.IsNullOrEmpty(str))
                        {
                            // Patterns are not anchored by this code, so a pattern like [0-9]
                            // passes any value containing a digit unless it carries its own ^ and
                            // $.
                            if (!Regex.IsMatch(value, str, options))
                            {
                                error = false;
                                break;
                            }
                        }
                    }
                    if (!error)
                    {
                        // The error key is built from the field name: a field email yields
                        // email_regex_onerror.
                        rt.Set(false, name + "_regex_onerror", onerror);
                    }
                }
                else
                {
                    // Or mode: the flag turns true at the first non-empty pattern that matches, so
                    // one match is enough. If nothing matches, including when every entry is empty
                    // or the array has no entries, the error is set.
                    bool error = false;
                    foreach (string str in regexpString)
                    {
                        if (!string.IsNullOrEmpty(str))
                        {
                            if (Regex.IsMatch(value, str, options))
                            {
                                error = true;
                                break;
                            }
                        }
                    }
                    if (!error)
                    {
                        rt.Set(false, name + "_regex_onerror", onerror);
                    }
                }
            }
            // With a null pattern array the result is returned unchanged.
            return rt;
        }

        private ResultModel CheckEnum(ResultModel rt, string name, string value)
        {
            if (regexpEnum != null)
            {
                // Same flag mapping as CheckString.
                RegexOptions options = RegexOptions.IgnoreCase;
                switch (param)
                {
                    case Lanravia.Enum.RegexValidatorParam.i:
                        options = System.Text.RegularExpressions.RegexOptions.IgnoreCase;
                        break;
                    case Lanravia.Enum.RegexValidatorParam.im:
                        options = RegexOptions.IgnoreCase | RegexOptions.Multiline;
                        break;
                    case Lanravia.Enum.RegexValidatorParam.m:
                        options = RegexOptions.Multiline;
                        break;
                    case Lanravia.Enum.RegexValidatorParam.n:
                        options = RegexOptions.None;
                        break;
                    case Lanravia.Enum.RegexValidatorParam.g:
                        options = RegexOptions.None;
                        break;
                    case Lanravia.Enum.RegexValidatorParam.gi:
                        options = RegexOptions.IgnoreCase;
                        break;
                    case Lanravia.Enum.RegexValidatorParam.gim:
                        options = RegexOptions.IgnoreCase | RegexOptions.Multiline;
                        break;
                    case Lanravia.Enum.RegexValidatorParam.gm:
                        options = RegexOptions.Multiline;
                        break;
                    default:
                        options = RegexOptions.None;
                        break;
                }
                // And mode over RegexEnum entries: one failing entry fails the field, and unlike
                // the string path, no entry is skipped.
                if (comparetype == Lanravia.Enum.RegexValidatorCompareType.And)
                {
                    bool error = true;
                    foreach (Lanravia.Enum.RegexEnum item in regexpEnum)
                    {
                        if (!RegexHelper.Validate(value, item, options))
                        {
                            error = false;
                            break;
                        }
                    }
                    if (!error)
                    {
                        rt.Set(false, name + "_regex_onerror", onerror);
                    }
                }
                else
                {
                    // Or mode: one passing entry is enough, and an empty array always sets the
                    // error.
                    bool error = false;
                    foreach (Lanravia.Enum.RegexEnum item in regexpEnum)
                    {
                        if (RegexHelper.Validate(value, item, options))
                        {
                            error = true;
                            break;
                        }
                    }
                    if (!error)
                    {
                        rt.Set(false, name + "_regex_onerror", onerror);
                    }
                }
            }
            // rt may already carry earlier failures; this method only adds to it and never marks
            // it as successful.
            return rt;
        }
    }
}
