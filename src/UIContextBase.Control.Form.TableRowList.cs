/*
 * Form control for a table posted as a JSON list of rows, each with a list of string Values.
 * GetListValue deserializes the list and pads every row with empty strings to the length of the
 * longest row, so the result is rectangular. CheckValue only checks that the JSON deserializes.
 * GetValueMaxLength maps a column type to its length limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Lanravia
{
    public abstract partial class UIContextBase
    {
        public class TableRowList : ControlBase
        {

            public const int MaxColTitleLengthConst = 100;

            /// <summary>
            /// Param is stored as given; nothing in this class reads it.
            /// </summary>
            public override ControlBase SetParam(string param)
            {
                this.Param = param;
                return this;
            }

            public TableRowList(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                this.doNetControl = Lanravia.Enum.DoNetControl.TableRowList;
            }

            /// <summary>
            /// Instance accessor for the constant, which GetValueMaxLength also returns for
            /// Text100.
            /// </summary>
            public int MaxColTitleLength
            {
                get
                {
                    return MaxColTitleLengthConst;
                }
            }
            public static IList<TableRowListModel> GetListValue(string val)
            {
                List<TableRowListModel> data = new List<TableRowListModel>();
                if (!String.IsNullOrWhiteSpace(val))
                {
                    try
                    {
                        data = JsonHelper.StringToJson<List<TableRowListModel>>(val) ?? new List<TableRowListModel>();
                        if (data != null)
                        {
                            // Takes the longest row length, counting a null Values as 0. For
                            // example, rows with 3 values, 1 value and no values give max 3, and
                            // the two short rows get two and three empty strings. On an empty list
                            // Max throws, and the catch below returns an empty list anyway.
                            int max = data.Max(c => c.Values?.Count ?? 0);
                            foreach (TableRowListModel item in data)
                            {
                                if (item.Values == null)
                                {
                                    item.Values = new List<string>();
                                }
                                if (item.Values.Count < max)
                                {
                                    for (int i = item.Values.Count; i < max; i++)
                                    {
                                        item.Values.Add("");
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception, including one from a null row in the list, discards
                        // everything and returns an empty list.
                        data = new List<TableRowListModel>();
                    }
                }
                return data;
            }

            /// <summary>
            /// 获取类型最大长度
            /// </summary>
            /// <param name="tableRowListModelType"></param>
            /// <returns></returns>
            public virtual int GetValueMaxLength(Lanravia.Enum.TableRowListModelType tableRowListModelType)
            {
                // Text200 gives 200, Text100 gives 100 and Text20 gives 20. Any other type gets
                // int.MaxValue, which is effectively no limit. The method is virtual, so
                // subclasses can change these limits.
                if (tableRowListModelType == Enum.TableRowListModelType.Text200)
                {
                    return 200;
                }
                else if (tableRowListModelType == Enum.TableRowListModelType.Text100)
                {
                    return MaxColTitleLengthConst;
                }
                else if (tableRowListModelType == Enum.TableRowListModelType.Text20)
                {
                    return 20;
                }
                return int.MaxValue;
            }

            public override bool CheckValue(string value)
            {
                bool ret = true;
                if (!String.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        // Only deserializability is checked, using Newtonsoft.Json directly.
                        // Lengths and row sizes are not validated here.
                        Newtonsoft.Json.JsonConvert.DeserializeObject<List<TableRowListModel>>(value);
                    }
                    catch (Exception)
                    {
                        ret = false;
                    }
                }
                return ret;
            }

            public override bool UpdateValue()
            {
                return true;
            }

            public override string JsGetValue(string formId = "")
            {
                StringBuilder s = new StringBuilder();
                s.AppendFormat("\"{0}\":{1}.val(){2}", this.Name.Substring((formId ?? "").Length), this.GetJqueryElement(), Environment.NewLine);
                return s.ToString();
            }

            public static UIContextBase.TableRowList Simple(string name)
            {
                return new UIContextBase.TableRowList(name);
            }
        }
    }
}
