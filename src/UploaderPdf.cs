/*
 * Single PDF upload control. SetParam may replace UploadFileOption with settings parsed from JSON.
 * CheckValue lets blank values through and otherwise asks UploadHelper.CheckExtCan about the
 * value's extensions for the pdf upload type. JsGetValue writes the client read expression, and
 * Simple and the constructor produce the same control.
 */
using Lanravia.Enum;
using System;

namespace Lanravia
{
    public abstract partial class UIContextBase
    {

        /// <summary>
        /// 上传pdf重点公文
        /// </summary>
        public class UploaderPDF : ControlBase
        {
            public readonly UploadType UploadType = UploadType.pdf;


            #region 额外选项

            public UploadFileOption UploadFileOption { get; set; } = new UploadFileOption();

            public override ControlBase SetParam(string param)
            {
                // Nothing happens for blank parameters.
                if (!string.IsNullOrWhiteSpace(param))
                {
                    try
                    {
                        // On a parse exception or a null result the existing options are kept, and
                        // nothing is reported.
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



            public UploaderPDF(string name) : base(name, DoNetControl.Default)
            {
                // The kind passed to the base is Default, and it is replaced here with
                // UploaderPDF.
                this.doNetControl = DoNetControl.UploaderPDF;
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
                // A null formId is treated as empty, so the whole Name becomes the key.
                return string.Format("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "")?.Length ?? 0), GetJqueryElement());
            }

            public static UploaderPDF Simple(string name)
            {
                return new UploaderPDF(name);
            }
        }
    }
}
