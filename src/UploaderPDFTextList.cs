/*
 * Upload control for a list of PDF entries, stored as a JSON array of ImageTextListModel, whose
 * Image field is checked against the pdf upload type. CheckValue also limits the length of each
 * Title when the UploaderFileTextListOption set through SetParam has a positive TitleMaxLength.
 * GetListValue converts the stored string to the list and falls back to an empty list.
 */
using Lanravia.Enum;
using System;
using System.Collections.Generic;

namespace Lanravia
{
    public abstract partial class UIContextBase
    {

        /// <summary>
        /// 上传pdf支持构建文本列表
        /// </summary>
        public class UploaderPDFTextList : ControlBase
        {
            public readonly UploadType UploadType = UploadType.pdf;


            #region 额外选项

            /// <summary>
            /// CheckValue reads TitleMaxLength from here; the default instance is used until
            /// SetParam parses a replacement.
            /// </summary>
            public UploaderFileTextListOption UploadFileOption { get; set; } = new UploaderFileTextListOption();

            public override ControlBase SetParam(string param)
            {
                if (!string.IsNullOrWhiteSpace(param))
                {
                    try
                    {
                        // Bad JSON or a null result leaves the current options and their title
                        // limit unchanged.
                        var uploadFileOption = JsonHelper.StringToJson<UploaderFileTextListOption>(param);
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



            public UploaderPDFTextList(string name) : base(name, DoNetControl.Default)
            {
                // After the base stores Default, the kind becomes UploaderPDFTextList.
                this.doNetControl = DoNetControl.UploaderPDFTextList;
            }

            public static IList<ImageTextListModel> GetListValue(string val)
            {
                // Blank input and parse exceptions both yield an empty list.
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
                if (!string.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        var list = JsonHelper.StringToJson<List<ImageTextListModel>>(value);
                        if (list != null)
                        {

                            foreach (var item in list)
                            {
                                // A failing extension marks the value invalid and skips the title
                                // test for that item.
                                if (!UploadHelper.CheckExtCan(UploadType, UploadHelper.GetFileExts(item.Image)))
                                {
                                    isOk = false;
                                }
                                else if (this.UploadFileOption.TitleMaxLength > 0 && item.Title.Length > this.UploadFileOption.TitleMaxLength)
                                {
                                    // The title rule is active only when TitleMaxLength is above
                                    // zero; with a limit of 20, a 25-character title fails.
                                    isOk = false;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception while parsing or reading items, such as one from a null
                        // Title while the limit is active, is caught here and fails validation.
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
                // The key is Name without its first formId.Length characters.
                script.AppendFormat("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "")?.Length ?? 0), GetJqueryElement());
                return script.ToString();
            }

            public static UploaderPDFTextList Simple(string name)
            {
                return new UploaderPDFTextList(name);
            }
        }
    }
}
