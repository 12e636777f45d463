/*
 * Describes a single-file upload control. SetParam can replace its UploadFileOption with one
 * parsed from a JSON string. CheckValue accepts blank values, or values whose extensions pass the
 * file upload type, and JsGetValue writes the script entry that reads the value on the client.
 * SetParam returns the control itself, so calls can be chained after Simple.
 */
using Lanravia.Enum;
using System;

namespace Lanravia
{
    public abstract partial class UIContextBase
    {

        /// <summary>
        /// 上传文件  
        /// </summary>
        public class UploaderFile : ControlBase
        {
            public readonly UploadType UploadType = UploadType.file;

            #region 额外选项

            public UploadFileOption UploadFileOption { get; set; } = new UploadFileOption();

            public override ControlBase SetParam(string param)
            {
                // Blank parameters leave the current options untouched.
                if (!string.IsNullOrWhiteSpace(param))
                {
                    try
                    {
                        // A null result or a parse exception keeps the existing UploadFileOption;
                        // the exception is swallowed, so bad JSON changes nothing and reports
                        // nothing.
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


            public UploaderFile(string name) : base(name, DoNetControl.Default)
            {
                // The base constructor receives Default; this assignment then records the specific
                // control kind.
                this.doNetControl = DoNetControl.UploaderFile;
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
                return string.Format("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "")?.Length ?? 0), GetJqueryElement());
            }

            public static UploaderFile Simple(string name)
            {
                return new UploaderFile(name);
            }
        }
    }
}
