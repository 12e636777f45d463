/*
 * Validates one text input on the server by the rules a form control declares. Settings come from
 * either constructor and can be changed afterwards by the chaining setters Creat, SetIsEmpty,
 * SetOnError and SetOnEmpty, each of which returns this. Check first rejects leading or trailing
 * spaces when they are disallowed. It then applies the rule for type: length limits for Size,
 * numeric or date ranges for Number, Date and DateTime, and string-ordering limits for any other
 * type. Failures go to the supplied ResultModel under keys made from the field name, and that same
 * object is returned.
 */
using System;
using Lanravia.Enum;

namespace Lanravia
{
    /// <summary>
    /// 输入框验证
    /// </summary>
    public class InputValidator
    {
        /// <summary>
        /// 类型
        /// </summary>
        public FormValidType type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// 类型
        /// </summary>
        public string min
        {
            // min and max are kept as text and read per type in Check: as a length for Size, a
            // decimal for Number, a date for Date and DateTime, and plain strings otherwise. A
            // blank value means no bound, except for min in the plain-string case.
            get { return _min; }
            set { _min = value; }
        }
        /// <summary>
        /// 类型
        /// </summary>
        public string max
        {
            get { return _max; }
            set { _max = value; }
        }

        /// <summary>
        /// 默认提示
        /// </summary>
        public string onerror
        {
            get { return _onerror; }
            set { _onerror = value; }
        }
        /// <summary>
        /// 超过左边值域的提示
        /// </summary>
        public string onerrormin
        {
            get { return _onerrormin; }
            set { _onerrormin = value; }
        }

        /// <summary>
        /// 超过右边值域的提示
        /// </summary>
        public string onerrormax
        {
            get { return _onerrormax; }
            set { _onerrormax = value; }
        }

        /// <summary>
        /// 是否支持左空格
        /// <para>true 是 false 否</para>
        /// </summary>
        public bool leftempty
        {
            get { return _leftempty; }
            set { _leftempty = value; }
        }

        /// <summary>
        /// 是否支持右空格
        /// <para>true 是 false 否</para>
        /// </summary>
        public bool rightempty
        {
            get { return _rightempty; }
            set { _rightempty = value; }
        }

        /// <summary>
        /// 空格提示
        /// </summary>
        public string emptyerror
        {
            get { return _emptyerror; }
            set { _emptyerror = value; }
        }

        /// <summary>
        /// 是否浮点数
        /// </summary>
        public bool isDouble
        {
            get { return _isDouble; }
            set { _isDouble = value; }
        }


        private FormValidType _type;
        private string _min = "";
        private string _max = "";
        /// <summary>
        /// Stays false unless the second constructor or the isDouble property sets it. Check uses
        /// it only as the argument to the length helper for Size.
        /// </summary>
        private bool _isDouble;

        private string _onerror = string.Empty;
        private string _onerrormin = string.Empty;
        private string _onerrormax = string.Empty;

        /// <summary>
        /// When true, a value may start with a space; Check reports emptyerror only when this is
        /// false.
        /// </summary>
        private bool _leftempty = true;//Trim.Left
        private bool _rightempty = true;//Trim.Right
        private string _emptyerror = string.Empty;

        /// <summary>
        /// 输入框验证
        /// </summary>
        /// <param name="Type">类型</param>
        /// <param name="min">最小值</param>
        /// <param name="max">最大值</param>
        /// <param name="onError">错误提示</param>
        /// <param name="leftEmpty">是否支持左空格</param>
        /// <param name="rightEmpty">是否支持右空格</param>
        /// <param name="emptyError">空格提示</param>
        /// <param name="onErrorMin">超出最小值范围的提示</param>
        /// <param name="onErrorMax">超出最大值范围的提示</param>
        public InputValidator(FormValidType Type, string min, string max, string onError, bool leftEmpty = true, bool rightEmpty = true, string emptyError = "", string onErrorMin = "", string onErrorMax = "")
        {
            // This constructor never touches _isDouble, so it keeps its default of false.
            _type = Type;
            _min = min;
            _max = max;
            _leftempty = leftEmpty;
            _rightempty = rightEmpty;
            _onerror = onError;
            _onerrormin = onErrorMin;
            _onerrormax = onErrorMax;
            _emptyerror = emptyError;
        }

        /// <summary>
        /// 输入框验证
        /// </summary>
        /// <param name="Type">类型</param>
        /// <param name="isDouble">小数</param>
        /// <param name="min">最小值</param>
        /// <param name="max">最大值</param>
        /// <param name="onError">错误提示</param>
        /// <param name="leftEmpty">是否支持左空格</param>
        /// <param name="rightEmpty">是否支持右空格</param>
        /// <param name="emptyError">空格提示</param>
        /// <param name="onErrorMin">超出最小值范围的提示</param>
        /// <param name="onErrorMax">超出最大值范围的提示</param>
        public InputValidator(FormValidType Type, bool isDouble, string min, string max, string onError, bool leftEmpty = true, bool rightEmpty = true, string emptyError = "", string onErrorMin = "", string onErrorMax = "")
        {
            // Same as the first constructor, but also stores isDouble for the Size length check.
            _type = Type;
            _min = min;
            _max = max;
            _isDouble = isDouble;
            _leftempty = leftEmpty;
            _rightempty = rightEmpty;
            _onerror = onError;
            _onerrormin = onErrorMin;
            _onerrormax = onErrorMax;
            _emptyerror = emptyError;
        }

        /// <summary>
        /// 初始化起来
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="onError"></param>
        /// <returns></returns>
        public InputValidator Creat(FormValidType Type, string min, string max, string onError)
        {
            // Resets type, bounds and the main message on an existing instance and returns it for
            // chaining. The space rules and range messages stay as they were.
            _type = Type;
            _min = min;
            _max = max;
            _onerror = onError;
            return this;
        }

        /// <summary>
        /// 设置空格
        /// </summary>
        /// <param name="leftEmpty">是否支持左空格</param>
        /// <param name="rightEmpty">是否支持右空格</param>
        /// <param name="emptyError">空格提示</param>
        /// <returns></returns>
        public InputValidator SetIsEmpty(bool leftEmpty = true, bool rightEmpty = true, string emptyError = "")
        {
            // The defaults restore the permissive state: leading and trailing spaces allowed, and
            // no space message.
            _leftempty = leftEmpty;
            _rightempty = rightEmpty;
            _emptyerror = emptyError;
            return this;
        }

        /// <summary>
        /// 设置错误提示
        /// </summary>
        /// <param name="onError"></param>
        /// <returns></returns>
        public InputValidator SetOnError(string onError)
        {
            // Goes through the onerror property, which writes the same field, _onerror.
            this.onerror = onError;
            return this;
        }
        /// <summary>
        /// 最大最小值高出的提示
        /// </summary>
        /// <param name="onErrorMin">超出最小值范围的提示</param>
        /// <param name="onErrorMax">超出最大值范围的提示</param>
        /// <returns></returns>
        public InputValidator SetOnEmpty(string onErrorMin = "", string onErrorMax = "")
        {
            // Sets only the below-minimum and above-maximum messages, which Number, Date, DateTime
            // and the plain-string branch use; Size never reads them. Empty strings make those
            // cases fall back to onerror.
            _onerrormin = onErrorMin;
            _onerrormax = onErrorMax;
            return this;
        }

        #region 方法
        /// <summary>
        /// 验证
        /// </summary>
        /// <param name="rt"></param>
        /// <param name="name"></param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public ResultModel Check(ResultModel rt, string name, string value)
        {
            if (this != null)
            {
                // The space checks come first, and the whole chain is exclusive. A value with a
                // disallowed leading space therefore reports only the space message and skips the
                // type rule. For example, " 12" with leftempty false fails here even for Number.
                if (!leftempty && value.StartsWith(" "))
                {
                    rt.Set(false, name + "_input_emptyerror", emptyerror);

                }
                else if (!rightempty && value.EndsWith(" "))
                {
                    // Both space cases share one key, the name plus "_input_emptyerror", so the
                    // key cannot tell them apart.
                    rt.Set(false, name + "_input_emptyerror", emptyerror);
                }
                else if (type == FormValidType.Size)
                {
                    // Size does not reject an empty value by itself; the outcome depends only on
                    // the length and the bounds.
                    try
                    {
                        // For Size, min and max bound the length given by the helper, not the text
                        // itself. A blank bound is skipped, and only onerror is used.
                        long? minno = null;
                        if (!string.IsNullOrWhiteSpace(min))
                        {
                            minno = SetHelper.GetLong(min);
                        }
                        long? maxno = null;
                        if (!string.IsNullOrWhiteSpace(max))
                        {
                            maxno = SetHelper.GetLong(max);
                        }
                        long jsno = value.Lanravia_GetLength(isDouble);

                        // Example: with min "2" and max "5", a length of 7 from the helper passes
                        // this first test, and then 7 > 5 reports onerror.
                        if (minno != null && jsno < (long)minno)
                        {
                            rt.Set(false, name + "_input_onerror", onerror);
                        }
                        else if (maxno != null && maxno >= 0 && jsno > (long)maxno)
                        {
                            // A negative max turns the upper bound off, because the test above
                            // also requires maxno >= 0.
                            rt.Set(false, name + "_input_onerror", onerror);
                        }
                    }
                    catch
                    {
                        // A bound or value that the helpers cannot handle reports onerror instead
                        // of throwing.
                        rt.Set(false, name + "_input_onerror", onerror);
                    }
                }
                else if (type == FormValidType.Number)
                {
                    try
                    {
                        // An empty value always fails Number, whatever the bounds.
                        if (string.IsNullOrEmpty(value))
                        {
                            rt.Set(false, name + "_input_onerror", onerror);
                        }
                        else
                        {
                            decimal? minno = null;
                            if (!string.IsNullOrWhiteSpace(min))
                            {
                                minno = SetHelper.GetDecimal(min, (decimal?)null);
                            }
                            decimal? maxno = null;
                            if (!string.IsNullOrWhiteSpace(max))
                            {
                                maxno = SetHelper.GetDecimal(max, (decimal?)null);
                            }
                            // Convert.ToDecimal throws on text that is not a number, such as
                            // "12a", and the catch below reports onerror.
                            decimal nowno = Convert.ToDecimal(value);

                            // Min is tested before max and the two tests are exclusive, so one
                            // value reports at most one range message. With min "1", max "10" and
                            // value "12", this test passes. The max test then reports onerrormax,
                            // or onerror if onerrormax is empty.
                            if (minno != null && nowno < (decimal)minno)
                            {
                                if (string.IsNullOrEmpty(onerrormin))
                                {
                                    rt.Set(false, name + "_input_onerror", onerror);

                                }
                                else
                                {
                                    rt.Set(false, name + "_input_onerrormin", onerrormin);
                                }
                            }
                            else if (maxno != null && nowno > (decimal)maxno)
                            {
                                if (string.IsNullOrEmpty(onerrormax))
                                {
                                    rt.Set(false, name + "_input_onerror", onerror);
                                }
                                else
                                {
                                    rt.Set(false, name + "_input_onerrormax", onerrormax);
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Any exception in this branch, including one from SetHelper while reading
                        // a bound, reports onerror under the generic key.
                        rt.Set(false, name + "_input_onerror", onerror);
                    }
                }
                else if (type == FormValidType.Date || type == FormValidType.DateTime)
                {
                    try
                    {
                        // As for Number, an empty value fails before any bound is read.
                        if (string.IsNullOrEmpty(value))
                        {
                            rt.Set(false, name + "_input_onerror", onerror);
                        }
                        else
                        {
                            DateTime? minno = null;
                            if (!string.IsNullOrWhiteSpace(min))
                            {
                                minno = SetHelper.GetDateTime(min, (DateTime?)null);
                            }
                            DateTime? maxno = null;
                            if (!string.IsNullOrWhiteSpace(max))
                            {
                                maxno = SetHelper.GetDateTime(max, (DateTime?)null);
                            }
                            // The value is parsed with Convert.ToDateTime under the current
                            // culture. The comparisons below use lifted nullable operators, so a
                            // null bound never fails.
                            DateTime nowno = Convert.ToDateTime(value);

                            // Date and DateTime are treated alike. Both compare the full DateTime
                            // value, so time of day counts even for Date.
                            if (minno != null && nowno < minno)
                            {
                                if (string.IsNullOrEmpty(onerrormin))
                                {
                                    rt.Set(false, name + "_input_onerror", onerror);

                                }
                                else
                                {
                                    rt.Set(false, name + "_input_onerrormin", onerrormin);
                                }
                            }
                            else if (maxno != null && nowno > maxno)
                            {
                                if (string.IsNullOrEmpty(onerrormax))
                                {
                                    rt.Set(false, name + "_input_onerror", onerror);
                                }
                                else
                                {
                                    rt.Set(false, name + "_input_onerrormax", onerrormax);
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Unparseable dates, whether in the value or a bound, end here under the
                        // generic key.
                        rt.Set(false, name + "_input_onerror", onerror);
                    }
                }
                else
                {
                    // Plain-string types compare with culture-aware string.Compare. min is not
                    // checked for blank here, but an empty min never fails, because every value
                    // sorts at or after it. With min "b", value "a" returns -1 and reports the
                    // minimum message.
                    if (string.Compare(value, min) == -1)
                    {
                        if (string.IsNullOrEmpty(onerrormin))
                        {
                            rt.Set(false, name + "_input_onerror", onerror);
                        }
                        else
                        {
                            rt.Set(false, name + "_input_onerrormin", onerrormin);
                        }
                    }
                    // Unlike the branches above, this test runs even when the min test already
                    // failed, so a second rt.Set can follow the first.
                    if (!string.IsNullOrWhiteSpace(max) && string.Compare(value, max) == 1)
                    {
                        if (string.IsNullOrEmpty(onerrormax))
                        {
                            rt.Set(false, name + "_input_onerror", onerror);
                        }
                        else
                        {
                            rt.Set(false, name + "_input_onerrormax", onerrormax);
                        }
                    }
                }
            }
            return rt;
        }
        #endregion
    }
}
