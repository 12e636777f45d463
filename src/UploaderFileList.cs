/*
 * Handles a multi-file upload whose value is a JSON array of ImageTextListModel items.
 * GetListValue turns a stored string into that list. CheckValue parses the same string and checks
 * the extension of every item's Image against the file upload type, and JsGetValue emits the
 * client read script. SetParam may swap in an UploadFileOption parsed from JSON.
 */
using Lanravia.Enum;
using System;
using System.Collections.Generic;

namespace Lanravia
{
    public abstract partial class UIContextBase
    {

        /// <summary>
        /// 上传文件列表
        /// </summary>
        public class UploaderFileList : ControlBase
        {
            public readonly UploadType UploadType = UploadType.file;

            #region 额外选项

            public UploadFileOption UploadFileOption { get; set; } = new UploadFileOption();

            public override ControlBase SetParam(string param)
            {
                // Blank parameters are ignored; malformed JSON or a null parse leaves the current
                // options in place.
                if (!string.IsNullOrWhiteSpace(param))
                {
                    try
                    {
                        var uploadFileOption = JsonHelper.StringToJson<UploadFileOption>(param);
                        if (uploadFileOption != null)
                        {
                            UploadFileOption = uploadFileOption;
                        }
                    }
                    catch
                    {

                    }

                }
                return this;
            }

            #endregion

            public UploaderFileList(string name) : base(name, DoNetControl.Default)
            {
                this.doNetControl = DoNetControl.UploaderFileList;
            }

            /// <summary>
            /// Being static, it needs no control instance. Blank input yields a new empty list
            /// without parsing, and a parse exception is caught and also gives an empty list.
            /// </summary>
            public static IList<ImageTextListModel> GetListValue(string val)
            {
                var list = new List<ImageTextListModel>();
                if (!string.IsNullOrWhiteSpace(val))
                {
                    try
                    {
                        list = JsonHelper.StringToJson<List<ImageTextListModel>>(val);
                    }
                    catch (Exception)
                    {
                        list = new List<ImageTextListModel>();
                    }
                }
                return list;
            }



            public override bool CheckValue(string value)
            {
                var isOk = true;
                // A blank value is valid, and so is JSON that parses to null.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        var list = JsonHelper.StringToJson<List<ImageTextListModel>>(value);
                        if (list != null)
                        {

                            // The loop does not stop at the first bad item; isOk only ever goes
                            // from true to false.
                            foreach (var item in list)
                            {
                                if (!UploadHelper.CheckExtCan(UploadType, UploadHelper.GetFileExts(item.Image)))
                                {
                                    isOk = false;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception from parsing or from reading the items marks the value
                        // invalid.
                        isOk = false;
                    }
                }
                return isOk;
            }

            public override bool UpdateValue()
            {
                return true;
            }

            public override string JsGetValue(string formId = "")
            {
                var script = new System.Text.StringBuilder();
                script.AppendFormat("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "")?.Length ?? 0), GetJqueryElement());
                return script.ToString();
            }

            public static UploaderFileList Simple(string name)
            {
                return new UploaderFileList(name);
            }
        }
    }
}
