/*
 * Configures and validates a Flash upload control. SetParam may replace UploadFileOption with one
 * parsed from JSON and returns the control for chaining. CheckValue lets a blank value pass and
 * otherwise asks UploadHelper.CheckExtCan whether the value's extensions suit the flash upload
 * type. JsGetValue builds the client read expression, keyed by Name without the form prefix.
 */
using Lanravia.Enum;
using System;

namespace Lanravia
{
    public abstract partial class UIContextBase
    {

        /// <summary>
        /// 上传Flash文件
        /// </summary>
        public class UploaderFlash : ControlBase
        {
            public readonly UploadType UploadType = UploadType.flash;

            #region 额外选项

            public UploadFileOption UploadFileOption { get; set; } = new UploadFileOption();

            public override ControlBase SetParam(string param)
            {
                if (!string.IsNullOrWhiteSpace(param))
                {
                    try
                    {
                        // If parsing throws or returns null, the previous UploadFileOption stays
                        // and no error is reported.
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

            public UploaderFlash(string name) : base(name, DoNetControl.Default)
            {
                // Overwrites the Default kind passed to the base, so the control records itself as
                // UploaderFlash.
                this.doNetControl = DoNetControl.UploaderFlash;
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
                // Always reports success and changes no state.
                return true;
            }

            public override string JsGetValue(string formId = "")
            {
                return string.Format("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "")?.Length ?? 0), GetJqueryElement());
            }

            public static UploaderFlash Simple(string name)
            {
                return new UploaderFlash(name);
            }
        }
    }
}
