/*
 * Single jar-file upload. SetParam may replace UploadFileOption with settings parsed from JSON and
 * returns the control for chaining. CheckValue accepts a blank value, or one whose extensions
 * UploadHelper.CheckExtCan allows for the jar upload type. JsGetValue writes the client read
 * expression, keyed by Name without the form prefix.
 */
using Lanravia.Enum;
using System;

namespace Lanravia
{
    public abstract partial class UIContextBase
    {

        /// <summary>
        /// 上传Jar文件
        /// </summary>
        public class UploaderJar : ControlBase
        {
            public readonly UploadType UploadType = UploadType.jar;


            #region 额外选项

            public UploadFileOption UploadFileOption { get; set; } = new UploadFileOption();

            public override ControlBase SetParam(string param)
            {
                // Empty or whitespace-only parameters change nothing.
                if (!string.IsNullOrWhiteSpace(param))
                {
                    try
                    {
                        // Invalid JSON throws inside the try and is swallowed, and a null result
                        // is also ignored, so the previous options survive.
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



            public UploaderJar(string name) : base(name, DoNetControl.Default)
            {
                // The base gets Default, and the kind is then set to UploaderJar.
                this.doNetControl = DoNetControl.UploaderJar;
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
                // A formId longer than Name makes Substring throw ArgumentOutOfRangeException.
                return string.Format("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "")?.Length ?? 0), GetJqueryElement());
            }

            public static UploaderJar Simple(string name)
            {
                return new UploaderJar(name);
            }
        }
    }
}
