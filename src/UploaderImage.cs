/*
 * Single image upload with optional crop settings. SetParam reads the same JSON string twice. The
 * first pass reads it as ImageCropOption to fill Width, Height and Scale and to switch IsCrop on,
 * and the second reads it as UploadFileOption. The two attempts are independent, so a failure in
 * one does not block the other. CheckValue checks the value's extensions against the image upload
 * type and passes blank values.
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
        public class UploaderImage : ControlBase
        {
            public readonly UploadType UploadType = UploadType.image;


            #region 额外选项
            int _width;
            int _height;
            /// <summary>
            /// Scale starts true and IsCrop false, so until a crop parse succeeds the control does
            /// not crop, has scaling on, and has zero width and height.
            /// </summary>
            bool _scale = true;
            bool _isCrop = false;
            public int Width { get { return _width; } set { _width = value; } }
            public int Height { get { return _height; } set { _height = value; } }
            public bool Scale { get { return _scale; } set { _scale = value; } }

            public bool IsCrop { get { return _isCrop; } set { _isCrop = value; } }


            public UploadFileOption UploadFileOption { get; set; } = new UploadFileOption();

            public override ControlBase SetParam(string param)
            {
                if (!string.IsNullOrWhiteSpace(param))
                {
                    try
                    {
                        var imageCropOption = JsonHelper.StringToJson<ImageCropOption>(param);
                        if (imageCropOption != null)
                        {
                            this.Width = imageCropOption.Width;
                            this.Height = imageCropOption.Height;
                            this.Scale = imageCropOption.Scale;
                            // Any non-null parse result turns cropping on, whichever fields the
                            // JSON actually carried.
                            IsCrop = true;
                        }
                    }
                    catch
                    {

                    }

                    // Runs even if the crop parse threw, because it sits in its own try block.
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

            public UploaderImage(string name) : base(name, DoNetControl.Default)
            {
                this.doNetControl = DoNetControl.UploaderImage;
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
                // Name "form_cover" with formId "form_" gives "cover":<jQuery element>.val() and a
                // newline; a formId longer than Name makes Substring throw
                // ArgumentOutOfRangeException.
                return string.Format("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "")?.Length ?? 0), GetJqueryElement());
            }

            public static UploaderImage Simple(string name)
            {
                return new UploaderImage(name);
            }
        }
    }
}
