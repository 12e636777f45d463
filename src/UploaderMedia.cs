/*
 * Single media upload control that validates by extension for the media upload type. SetParam
 * parses optional JSON into UploadFileOption. CheckValue passes blank values and otherwise defers
 * to UploadHelper.CheckExtCan, and JsGetValue emits the script that reads the element's value.
 * Simple is a shorthand for the constructor.
 */
using Lanravia.Enum;
using System;

namespace Lanravia
{
    public abstract partial class UIContextBase
    {

        /// <summary>
        /// 上传音频
        /// </summary>
        public class UploaderMedia : ControlBase
        {
            public readonly UploadType UploadType = UploadType.media;

            #region 额外选项

            public UploadFileOption UploadFileOption { get; set; } = new UploadFileOption();

            public override ControlBase SetParam(string param)
            {
                // Null, empty or whitespace parameters are skipped.
                if (!string.IsNullOrWhiteSpace(param))
                {
                    try
                    {
                        var uploadFileOption = JsonHelper.StringToJson<UploadFileOption>(param);
                        if (uploadFileOption != null)
                        {
                            // Only a non-null parse result replaces the options; exceptions from
                            // bad JSON are caught without any message.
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


            public UploaderMedia(string name) : base(name, DoNetControl.Default)
            {
                this.doNetControl = DoNetControl.UploaderMedia;
            }

            public override bool CheckValue(string value)
            {
                var isOk = true;
                // For example, "" or "   " returns true without any extension check, while a
                // non-blank value returns whatever CheckExtCan decides.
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
                // Name "m_audio" with formId "m_" yields "audio":<jQuery element>.val().
                return string.Format("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "")?.Length ?? 0), GetJqueryElement());
            }

            public static UploaderMedia Simple(string name)
            {
                return new UploaderMedia(name);
            }
        }
    }
}
