/*
 * Form control for a list of titled columns, each with a Type, a ValueType and a list of values,
 * posted as JSON. GetListValue normalises the posted list by dropping entries with blank,
 * over-long or repeated titles and removing duplicate values. It falls back to an empty list when
 * parsing throws. CheckValue validates every value: ValueType decides how a value is split into
 * parts (whole, by comma, slash or plus, or a two-part tilde range), and Type decides whether each
 * part is length-limited or must parse as int, long or double. JsGetValue emits the jQuery read of
 * the field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Lanravia
{
    public abstract partial class UIContextBase
    {
        public class TableTitleValueList : ControlBase
        {

            /// <summary>
            /// Caps title length in GetListValue and doubles as the Text100 value limit in
            /// CheckValue.
            /// </summary>
            public const int MaxColTitleLengthConst = 100;

            /// <summary>
            /// Param is stored as given; nothing in this class reads it.
            /// </summary>
            public override ControlBase SetParam(string param)
            {
                this.Param = param;
                return this;
            }

            public TableTitleValueList(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                this.doNetControl = Lanravia.Enum.DoNetControl.TableTitleValueList;
            }

            public int MaxColTitleLength
            {
                get
                {
                    return MaxColTitleLengthConst;
                }
            }
            /// <summary>
            /// Builds a cleaned copy of the posted list instead of returning the deserialized
            /// objects. Kept entries follow the posted order. A null or blank input gives an empty
            /// list.
            /// </summary>
            public static IList<TableTitleValueListModel> GetListValue(string val)
            {
                List<TableTitleValueListModel> data = new List<TableTitleValueListModel>();
                if (!String.IsNullOrWhiteSpace(val))
                {
                    try
                    {
                        List<TableTitleValueListModel> items = JsonHelper.StringToJson<List<TableTitleValueListModel>>(val);
                        if (items != null)
                        {
                            foreach (var li in items)
                            {
                                // An entry is kept only when its title is non-blank, at most 100
                                // characters, and not already taken. Titles compare ordinally and
                                // case-sensitively, and the first occurrence wins. For example,
                                // titles "Size", "Size", "" and "size" keep "Size" and "size".
                                if (!String.IsNullOrWhiteSpace(li.Title)
                                    && li.Title.Length <= MaxColTitleLengthConst
                                    && data.FirstOrDefault(x => x.Title == li.Title) == null)
                                {
                                    // Only Title, Type, ValueType and Values are copied into the
                                    // new model. Duplicate values are dropped, so ["S","M","S"]
                                    // becomes ["S","M"], and null Values becomes an empty list.
                                    data.Add(new TableTitleValueListModel() { Title = li.Title, Type = li.Type, ValueType = li.ValueType, Values = li.Values?.Distinct().ToList()??new List<string>() });
                                }
                            }

                        }
                    }
                    catch (Exception)
                    {
                        // Any exception, such as one from a null entry in the list, discards all
                        // entries and returns an empty list.
                        data = new List<TableTitleValueListModel>();
                    }
                }
                return data;
            }

            /// <summary>
            /// Validates every value of every entry and stops at the first failure. Each check
            /// assigns ret rather than combining with it. This holds because every failure reaches
            /// a break before another check can set ret again. Blank input passes, and a ValueType
            /// or Type not handled below imposes no check.
            /// </summary>
            public override bool CheckValue(string value)
            {
                bool ret = true;
                if (!String.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        // A parse error throws, and the outer catch returns false.
                        List<TableTitleValueListModel> data = JsonHelper.StringToJson<List<TableTitleValueListModel>>(value);
                        if (data != null)
                        {
                            // Each entry is judged by its own ValueType and Type: ValueType picks
                            // the splitting and Type the per-part rule.
                            foreach (TableTitleValueListModel model in data)
                            {
                                // Entries with null Values are skipped, so they always pass.
                                if (model.Values != null)
                                {

                                    foreach (string item in model.Values)
                                    {
                                        // Single mode treats the whole value as one part.
                                        if (model.ValueType == Lanravia.Enum.TableListValueType.Single)
                                        {
                                            string val = item;
                                            if (model.Type == Lanravia.Enum.TableListModelType.Text20)
                                            {
                                                // Text types limit length only, so an empty string
                                                // passes, while Text20 rejects a 21-character value.
                                                ret = val.Length <= 20;
                                            }
                                            else if (model.Type == Lanravia.Enum.TableListModelType.Text100)
                                            {
                                                // Text100 shares the 100-character limit used for
                                                // titles.
                                                ret = val.Length <= MaxColTitleLengthConst;
                                            }
                                            else if (model.Type == Lanravia.Enum.TableListModelType.Text200)
                                            {
                                                // Text200 allows up to 200 characters, so exactly
                                                // 200 passes.
                                                ret = val.Length <= 200;
                                            }
                                            else if (model.Type == Lanravia.Enum.TableListModelType.Int)
                                            {
                                                try
                                                {
                                                    // Int, Long and Double parse with the current
                                                    // culture, allowing leading and trailing white
                                                    // space. Values such as "" or "12a" fail, as does a
                                                    // value outside the type's range, such as
                                                    // "3000000000" for Int. A null value fails under any
                                                    // of these types, either here or at val.Length.
                                                    int.Parse(val);
                                                }
                                                catch
                                                {
                                                    ret = false;
                                                }
                                            }
                                            else if (model.Type == Lanravia.Enum.TableListModelType.Long)
                                            {
                                                try
                                                {
                                                    // Long accepts values beyond int range, such as
                                                    // "3000000000", but fails past the range of long.
                                                    long.Parse(val);
                                                }
                                                catch
                                                {
                                                    ret = false;
                                                }
                                            }
                                            else if (model.Type == Lanravia.Enum.TableListModelType.Double
                                                || model.Type == Lanravia.Enum.TableListModelType.Double1
                                                || model.Type == Lanravia.Enum.TableListModelType.Double2)
                                            {
                                                try
                                                {
                                                    // Double1 and Double2 are checked exactly like
                                                    // Double: only that the text parses, not its number
                                                    // of decimal places.
                                                    double.Parse(val);
                                                }
                                                catch
                                                {
                                                    ret = false;
                                                }
                                            }
                                        }
                                        else if (model.ValueType == Lanravia.Enum.TableListValueType.Multiple)
                                        {
                                            // In Multiple mode, a null or empty value passes;
                                            // otherwise each comma-separated part is checked with
                                            // the same type rules as Single. For Int, "1,2,3"
                                            // passes, while "1,,3" fails on the empty middle part,
                                            // which a Text type would accept.
                                            if (!string.IsNullOrEmpty(item))
                                            {
                                                // Split keeps empty parts, so a trailing comma as in
                                                // "1,2," yields an empty last part.
                                                foreach (string val in item.Split(','))
                                                {
                                                    if (model.Type == Lanravia.Enum.TableListModelType.Text20)
                                                    {
                                                        // Limits apply to each part separately, so a value
                                                        // longer than 20 characters passes Text20 when every
                                                        // comma-separated part is at most 20.
                                                        ret = val.Length <= 20;
                                                    }
                                                    else if (model.Type == Lanravia.Enum.TableListModelType.Text100)
                                                    {
                                                        ret = val.Length <= MaxColTitleLengthConst;
                                                    }
                                                    else if (model.Type == Lanravia.Enum.TableListModelType.Text200)
                                                    {
                                                        ret = val.Length <= 200;
                                                    }
                                                    else if (model.Type == Lanravia.Enum.TableListModelType.Int)
                                                    {
                                                        try
                                                        {
                                                            int.Parse(val);
                                                        }
                                                        catch
                                                        {
                                                            ret = false;
                                                        }
                                                    }
                                                    else if (model.Type == Lanravia.Enum.TableListModelType.Long)
                                                    {
                                                        try
                                                        {
                                                            long.Parse(val);
                                                        }
                                                        catch
                                                        {
                                                            ret = false;
                                                        }
                                                    }
                                                    else if (model.Type == Lanravia.Enum.TableListModelType.Double
                                                        || model.Type == Lanravia.Enum.TableListModelType.Double1
                                                        || model.Type == Lanravia.Enum.TableListModelType.Double2)
                                                    {
                                                        try
                                                        {
                                                            double.Parse(val);
                                                        }
                                                        catch
                                                        {
                                                            ret = false;
                                                        }
                                                    }

                                                    // Stops at the first failing part, before a later
                                                    // passing part could set ret back to true.
                                                    if (!ret)
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        else if (model.ValueType == Lanravia.Enum.TableListValueType.MultipleSlash)
                                        {
                                            // MultipleSlash uses the same rules with '/' as the
                                            // separator: for Int, "10/20/30" passes and "10/x"
                                            // fails.
                                            if (!string.IsNullOrEmpty(item))
                                            {
                                                // Only '/' separates here, so for Int "1,2/3" fails
                                                // on the part "1,2".
                                                foreach (string val in item.Split('/'))
                                                {
                                                    if (model.Type == Lanravia.Enum.TableListModelType.Text20)
                                                    {
                                                        ret = val.Length <= 20;
                                                    }
                                                    else if (model.Type == Lanravia.Enum.TableListModelType.Text100)
                                                    {
                                                        ret = val.Length <= MaxColTitleLengthConst;
                                                    }
                                                    else if (model.Type == Lanravia.Enum.TableListModelType.Text200)
                                                    {
                                                        ret = val.Length <= 200;
                                                    }
                                                    else if (model.Type == Lanravia.Enum.TableListModelType.Int)
                                                    {
                                                        try
                                                        {
                                                            int.Parse(val);
                                                        }
                                                        catch
                                                        {
                                                            ret = false;
                                                        }
                                                    }
                                                    else if (model.Type == Lanravia.Enum.TableListModelType.Long)
                                                    {
                                                        try
                                                        {
                                                            long.Parse(val);
                                                        }
                                                        catch
                                                        {
                                                            ret = false;
                                                        }
                                                    }
                                                    else if (model.Type == Lanravia.Enum.TableListModelType.Double
                                                        || model.Type == Lanravia.Enum.TableListModelType.Double1
                                                        || model.Type == Lanravia.Enum.TableListModelType.Double2)
                                                    {
                                                        try
                                                        {
                                                            double.Parse(val);
                                                        }
                                                        catch
                                                        {
                                                            ret = false;
                                                        }
                                                    }
                                                    // Leaves the part loop on failure so that ret stays
                                                    // false.
                                                    if (!ret)
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        else if (model.ValueType == Lanravia.Enum.TableListValueType.MultipleAnd)
                                        {
                                            // MultipleAnd uses the same rules with '+' as the
                                            // separator: for Int, "1+2" passes.
                                            if (!string.IsNullOrEmpty(item))
                                            {
                                                // A leading plus, as in "+1+2", produces an empty
                                                // first part, which fails for Int.
                                                foreach (string val in item.Split('+'))
                                                {
                                                    if (model.Type == Lanravia.Enum.TableListModelType.Text20)
                                                    {
                                                        ret = val.Length <= 20;
                                                    }
                                                    else if (model.Type == Lanravia.Enum.TableListModelType.Text100)
                                                    {
                                                        ret = val.Length <= MaxColTitleLengthConst;
                                                    }
                                                    else if (model.Type == Lanravia.Enum.TableListModelType.Text200)
                                                    {
                                                        ret = val.Length <= 200;
                                                    }
                                                    else if (model.Type == Lanravia.Enum.TableListModelType.Int)
                                                    {
                                                        try
                                                        {
                                                            int.Parse(val);
                                                        }
                                                        catch
                                                        {
                                                            ret = false;
                                                        }
                                                    }
                                                    else if (model.Type == Lanravia.Enum.TableListModelType.Long)
                                                    {
                                                        try
                                                        {
                                                            long.Parse(val);
                                                        }
                                                        catch
                                                        {
                                                            ret = false;
                                                        }
                                                    }
                                                    else if (model.Type == Lanravia.Enum.TableListModelType.Double
                                                        || model.Type == Lanravia.Enum.TableListModelType.Double1
                                                        || model.Type == Lanravia.Enum.TableListModelType.Double2)
                                                    {
                                                        try
                                                        {
                                                            double.Parse(val);
                                                        }
                                                        catch
                                                        {
                                                            ret = false;
                                                        }
                                                    }

                                                    if (!ret)
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        else if (model.ValueType == Lanravia.Enum.TableListValueType.Range)
                                        {
                                            // In Range mode, a non-empty value must split on '~'
                                            // into exactly two parts, each checked by type. For
                                            // Int, "1~5" passes, "5" and "1~5~9" fail on the part
                                            // count, and "1~" fails because its second part is
                                            // empty.
                                            if (!string.IsNullOrEmpty(item))
                                            {
                                                // Parts are not trimmed, but int.Parse allows
                                                // surrounding white space, so " 1 ~ 5 " passes for
                                                // Int.
                                                string[] vs = item.Split('~');
                                                if (vs.Length != 2)
                                                {
                                                    ret = false;
                                                }
                                                else
                                                {
                                                    // Each bound is checked on its own by the same type
                                                    // rules; for Int, "-5~10" passes.
                                                    foreach (string val in vs)
                                                    {
                                                        if (model.Type == Lanravia.Enum.TableListModelType.Text20)
                                                        {
                                                            ret = val.Length <= 20;
                                                        }
                                                        else if (model.Type == Lanravia.Enum.TableListModelType.Text100)
                                                        {
                                                            ret = val.Length <= MaxColTitleLengthConst;
                                                        }
                                                        else if (model.Type == Lanravia.Enum.TableListModelType.Text200)
                                                        {
                                                            ret = val.Length <= 200;
                                                        }
                                                        else if (model.Type == Lanravia.Enum.TableListModelType.Int)
                                                        {
                                                            try
                                                            {
                                                                int.Parse(val);
                                                            }
                                                            catch
                                                            {
                                                                ret = false;
                                                            }
                                                        }
                                                        else if (model.Type == Lanravia.Enum.TableListModelType.Long)
                                                        {
                                                            try
                                                            {
                                                                long.Parse(val);
                                                            }
                                                            catch
                                                            {
                                                                ret = false;
                                                            }
                                                        }
                                                        else if (model.Type == Lanravia.Enum.TableListModelType.Double
                                                            || model.Type == Lanravia.Enum.TableListModelType.Double1
                                                            || model.Type == Lanravia.Enum.TableListModelType.Double2)
                                                        {
                                                            try
                                                            {
                                                                // For example, "0.5~2" passes under a culture whose
                                                                // decimal separator is '.'.
                                                                double.Parse(val);
                                                            }
                                                            catch
                                                            {
                                                                ret = false;
                                                            }
                                                        }
                                                        // On failure, stops before the second bound is
                                                        // checked.
                                                        if (!ret)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                        // Stops the value loop for this entry at the first
                                        // failure.
                                        if (!ret)
                                        {
                                            break;
                                        }
                                    }
                                }
                                // Then stops the entry loop too, so ret is returned as false.
                                if (!ret)
                                {
                                    break;
                                }
                            };
                        }
                    }
                    catch (Exception)
                    {
                        // Deserialization errors, and null-reference errors from a null entry or
                        // from a null value of a Text type, end up here as false.
                        ret = false;
                    }
                }
                // True when the value is blank, or when it parses and every checked part passes.
                return ret;
            }

            public override bool UpdateValue()
            {
                return true;
            }

            public override string JsGetValue(string formId = "")
            {
                StringBuilder s = new StringBuilder();
                // Emits one object-literal entry with the first formId.Length characters of Name
                // removed. For example, Name "f1specs" with formId "f1" gives the key "specs";
                // Substring throws if formId is longer than Name.
                s.AppendFormat("\"{0}\":{1}.val(){2}", this.Name.Substring((formId ?? "").Length), this.GetJqueryElement(), Environment.NewLine);
                return s.ToString();
            }

            public static UIContextBase.TableTitleValueList Simple(string name)
            {
                return new UIContextBase.TableTitleValueList(name);
            }
        }
    }
}
