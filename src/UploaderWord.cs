/*
 * Single Word-document upload control. SetParam can swap UploadFileOption for one parsed from JSON
 * and returns the control. CheckValue accepts blank values and otherwise requires
 * UploadHelper.CheckExtCan to approve the value's extensions for the word upload type. JsGetValue
 * writes the client read expression.
 */
using Lanravia.Enum;
using System;

namespace Lanravia
{
    public abstract partial class UIContextBase
    {

        /// <summary>
        /// 上传word文档
        /// </summary>
        public class UploaderWord : ControlBase
        {
            public readonly UploadType UploadType = UploadType.word;


            #region 额外选项

            public UploadFileOption UploadFileOption { get; set; } = new UploadFileOption();

            public override ControlBase SetParam(string param)
            {
                // Skipped for null, empty or whitespace input.
                if (!string.IsNullOrWhiteSpace(param))
                {
                    try
                    {
                        // If the JSON cannot be parsed the exception is discarded, and if it
                        // parses to null the old options remain.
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



            public UploaderWord(string name) : base(name, DoNetControl.Default)
            {
                // Replaces the Default kind given to the base.
                this.doNetControl = DoNetControl.UploaderWord;
            }

            public override bool CheckValue(string value)
            {
                var isOk = true;
                if (!string.IsNullOrWhiteSpace(value) && !UploadHelper.CheckExtCan(UploadType, UploadHelper.GetFileExts(value)))
                {
                    isOk = false;
                }
                return isOk;
            }

            public override bool UpdateValue()
            {
                return true;
            }

            public override string JsGetValue(string formId = "")
            {
                // Name "w_doc" with formId "w_" gives "doc":<jQuery element>.val() and a newline.
                return string.Format("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "")?.Length ?? 0), GetJqueryElement());
            }

            public static UploaderWord Simple(string name)
            {
                return new UploaderWord(name);
            }
        }
    }
}
