/*
 * Validates a favicon upload value by its file extension and emits the script that reads the value
 * back from the page; the constructor sets the control kind to UploaderFavicon after the base is
 * given Default.
 */
using Lanravia.Enum;
using System;

namespace Lanravia
{
    public abstract partial class UIContextBase
    {

        /// <summary>
        /// 上传图片  - 缩略图
        /// </summary>
        public class UploaderFavicon : ControlBase
        {
            public readonly UploadType UploadType = UploadType.favicon;

            public UploaderFavicon(string name) : base(name, DoNetControl.Default)
            {
                this.doNetControl = DoNetControl.UploaderFavicon;
            }

            public override bool CheckValue(string value)
            {
                var isOk = true;
                // A blank or whitespace value passes; otherwise CheckExtCan must accept, for the
                // favicon upload type, the extensions that UploadHelper.GetFileExts returns for
                // the value.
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
                // For Name "f1_icon" and formId "f1_" this yields "icon":<jQuery element>.val()
                // followed by a newline.
                return string.Format("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "")?.Length ?? 0), GetJqueryElement());
            }

            public static UploaderFavicon Simple(string name)
            {
                return new UploaderFavicon(name);
            }
        }
    }
}
