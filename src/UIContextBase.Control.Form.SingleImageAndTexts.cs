/*
 * Form control for a list of entries, each holding one image and a set of text fields, posted as
 * JSON. SetParam reads the size, scale and text-field definitions from a JSON option string. The
 * Texts property then supplies per-field MaxLength limits, which CheckValue applies to each posted
 * entry together with an image-extension check. GetListValue deserializes a posted value for
 * server-side use, and JsGetValue emits the jQuery read of the field.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Lanravia
{
    public abstract partial class UIContextBase
    {
        public class SingleImageAndTexts : ControlBase
        {
            private List<SingleImageAndTextsListItemOption> _Texts;
            /// <summary>
            /// Fixed at image. CheckValue uses it to decide which file extensions are accepted.
            /// </summary>
            public readonly Lanravia.Enum.UploadType UploadType = Lanravia.Enum.UploadType.image;
            public int Width { get; set; }
            public int Height { get; set; }
            public bool IsCrop { get; set; }
            public bool Scale { get; set; } = true;

            public List<SingleImageAndTextsListItemOption> Texts
            {
                get
                {
                    // With no configured fields, a new one-field default list (single-line, max
                    // 100) is built on each read and never stored. SetParam must therefore run
                    // first for custom fields to apply.
                    if (this._Texts == null || this._Texts.Count == 0)
                    {
                        return new List<SingleImageAndTextsListItemOption>
                        {
                            new SingleImageAndTextsListItemOption{ Title = "标题" ,IsTextArea=false,MaxLength=100}
                        };
                    }
                    return this._Texts;
                }
            }

            public override ControlBase SetParam(string param)
            {
                if (!String.IsNullOrWhiteSpace(param))
                {
                    try
                    {
                        SingleImageAndTextsListOption item = JsonHelper.StringToJson<SingleImageAndTextsListOption>(param);
                        if (item != null)
                        {
                            this.Width = item.Width;
                            this.Height = item.Height;
                            this.Scale = item.Scale;
                            // Any successfully parsed option turns cropping on; IsCrop is not read
                            // from the JSON.
                            this.IsCrop = true;
                            // A null or empty Texts here falls back to the default list through
                            // the Texts getter.
                            this._Texts = item.Texts;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // When the option JSON fails to parse, the exception is swallowed and the earlier
                // Width, Height, Scale and Texts stay as they were.
                return this;
            }
            public SingleImageAndTexts(string name)
            : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                this.doNetControl = Lanravia.Enum.DoNetControl.SingleImageAndTexts;
            }

            public static IList<SingleImageAndTextsListModel> GetListValue(string val)
            {
                List<SingleImageAndTextsListModel> data = new List<SingleImageAndTextsListModel>();
                if (!String.IsNullOrWhiteSpace(val))
                {
                    try
                    {
                        data = JsonHelper.StringToJson<List<SingleImageAndTextsListModel>>(val);
                    }
                    catch (Exception)
                    {
                        // A thrown parse error yields an empty list.
                        data = new List<SingleImageAndTextsListModel>();
                    }
                }
                return data;
            }

            public override bool CheckValue(string value)
            {
                bool ret = true;
                if (!String.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        List<SingleImageAndTextsListModel> data = JsonHelper.StringToJson<List<SingleImageAndTextsListModel>>(value);
                        if (data != null)
                        {
                            foreach (SingleImageAndTextsListModel item in data)
                            {
                                // The image's file extension must be allowed for UploadType. Any
                                // failing entry makes the whole value invalid.
                                if (!UploadHelper.CheckExtCan(this.UploadType, UploadHelper.GetFileExts(item.Image)))
                                {
                                    ret = false;
                                }
                                if (this.Texts != null)
                                {
                                    // Length limits apply only when the entry has at least as many
                                    // texts as there are configured fields. With fewer texts, or
                                    // null Texts, the length check is skipped. For example, limits
                                    // [100, 20] with texts ["a", a 25-character string] fail on
                                    // the second.
                                    if (item.Texts?.Count >= this.Texts.Count)
                                    {
                                        for (int i = 0; i < this.Texts.Count; i++)
                                        {
                                            // A null text throws here, and the outer catch turns
                                            // that into false.
                                            if (item.Texts[i].Length > this.Texts[i].MaxLength)
                                            {
                                                ret = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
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

            public static UIContextBase.SingleImageAndTexts Simple(string name)
            {
                return new UIContextBase.SingleImageAndTexts(name);
            }
        }
    }
}
