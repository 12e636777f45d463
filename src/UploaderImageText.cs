/*
 * Defines two image-list upload controls whose values are JSON arrays. UploaderImageText parses
 * items as ImageTextListModel and checks each Image against the image upload type. When
 * UploaderFileTextListOption.TitleMaxLength is positive, it also checks the length of each Title.
 * Its SetParam fills the crop settings from ImageTextListCropOption and the options from
 * UploaderFileTextListOption. UploaderImageText2 uses ImageText2ListModel, reads crop settings
 * from ImageCropOption and checks only image extensions. Both have a GetListValue that returns an
 * empty list on blank or unparsable input.
 */
using Lanravia.Enum;
using System;
using System.Collections.Generic;

namespace Lanravia
{
    public abstract partial class UIContextBase
    {

        /// <summary>
        /// 上传图片支持构建文本列表
        /// </summary>
        public class UploaderImageText : ControlBase
        {
            /// <summary>
            /// 
            /// 后台验证规则 必和UploaderImage 一致
            /// </summary>
            public readonly UploadType UploadType = UploadType.image;

            #region 额外选项
            int _width;
            int _height;
            bool _scale = true;
            /// <summary>
            /// Until SetParam parses crop settings, the control has zero width and height, scaling
            /// on and cropping off.
            /// </summary>
            bool _isCrop = false;
            public int Width { get { return _width; } set { _width = value; } }
            public int Height { get { return _height; } set { _height = value; } }
            public bool Scale { get { return _scale; } set { _scale = value; } }

            public bool IsCrop { get { return _isCrop; } set { _isCrop = value; } }

            /// <summary>
            /// CheckValue reads TitleMaxLength from this object, so replacing it through SetParam
            /// changes the title rule.
            /// </summary>
            public UploaderFileTextListOption UploadFileOption { get; set; } = new UploaderFileTextListOption();

            public override ControlBase SetParam(string param)
            {
                if (!string.IsNullOrWhiteSpace(param))
                {
                    try
                    {
                        // This crop parse and the option parse below use the same string in
                        // separate try blocks, so either may succeed without the other. A non-null
                        // crop result always sets IsCrop.
                        var imageCropOption = JsonHelper.StringToJson<ImageTextListCropOption>(param);
                        if (imageCropOption != null)
                        {
                            this.Width = imageCropOption.Width;
                            this.Height = imageCropOption.Height;
                            this.Scale = imageCropOption.Scale;
                            IsCrop = true;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        // A null or failed parse keeps the current options, including their
                        // TitleMaxLength.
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

            public UploaderImageText(string name) : base(name, DoNetControl.Default)
            {
                // Sets the control kind to UploaderImageText after the base was given Default.
                this.doNetControl = DoNetControl.UploaderImageText;
            }

            /// <summary>
            /// Blank input returns an empty list, and an exception during parsing is caught and
            /// also returns an empty list.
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
                // A blank value counts as valid, as does JSON that parses to null.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        var list = JsonHelper.StringToJson<List<ImageTextListModel>>(value);
                        if (list != null)
                        {

                            foreach (var item in list)
                            {
                                // A bad extension marks the value invalid and skips the title
                                // check for that item; the loop still visits later items.
                                if (!UploadHelper.CheckExtCan(UploadType, UploadHelper.GetFileExts(item.Image)))
                                {
                                    isOk = false;
                                }
                                else if (this.UploadFileOption.TitleMaxLength > 0 && item.Title.Length > this.UploadFileOption.TitleMaxLength)
                                {
                                    // Reached only when TitleMaxLength is above zero and the title
                                    // is longer. With TitleMaxLength 10, a 12-character title
                                    // fails and a 10-character title passes; zero or a negative
                                    // limit turns the rule off.
                                    isOk = false;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception from parsing or reading items lands here, including one
                        // from a null Title while the length rule is active, and the value is
                        // marked invalid.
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
                // The key is Name with its first formId.Length characters removed; for Name
                // "f_gallery" and formId "f_" the line is "gallery":<jQuery element>.val()
                // followed by a newline.
                script.AppendFormat("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "")?.Length ?? 0), GetJqueryElement());
                return script.ToString();
            }

            public static UploaderImageText Simple(string name)
            {
                return new UploaderImageText(name);
            }
        }

        /// <summary>
        /// 上传图片支持构建文本列表
        /// </summary>
        public class UploaderImageText2 : ControlBase
        {
            /// <summary>
            /// 
            /// 后台验证规则 必和UploaderImage 一致
            /// </summary>
            public readonly UploadType UploadType = UploadType.image;

            #region 额外选项
            int _width;
            int _height;
            bool _scale = true;
            /// <summary>
            /// Same defaults as UploaderImageText: zero size, scaling on and no cropping until
            /// SetParam parses crop settings.
            /// </summary>
            bool _isCrop = false;
            public int Width { get { return _width; } set { _width = value; } }
            public int Height { get { return _height; } set { _height = value; } }
            public bool Scale { get { return _scale; } set { _scale = value; } }

            public bool IsCrop { get { return _isCrop; } set { _isCrop = value; } }

            public override ControlBase SetParam(string param)
            {
                if (!string.IsNullOrWhiteSpace(param))
                {
                    try
                    {
                        // Reads the crop settings as ImageCropOption rather than the list-specific
                        // crop type, and parses no upload options. A non-null result sets IsCrop,
                        // and a failure is ignored.
                        var imageCropOption = JsonHelper.StringToJson<ImageCropOption>(param);
                        if (imageCropOption != null)
                        {
                            this.Width = imageCropOption.Width;
                            this.Height = imageCropOption.Height;
                            this.Scale = imageCropOption.Scale;
                            IsCrop = true;
                        }
                    }
                    catch
                    {

                    }

                }
                return this;
            }


            #endregion

            public UploaderImageText2(string name) : base(name, DoNetControl.Default)
            {
                // Replaces the Default kind from the base with UploaderImageText2.
                this.doNetControl = DoNetControl.UploaderImageText2;
            }

            /// <summary>
            /// Same empty-list fallback as UploaderImageText.GetListValue, but the items are
            /// ImageText2ListModel.
            /// </summary>
            public static IList<ImageText2ListModel> GetListValue(string val)
            {
                var list = new List<ImageText2ListModel>();
                if (!string.IsNullOrWhiteSpace(val))
                {
                    try
                    {
                        list = JsonHelper.StringToJson<List<ImageText2ListModel>>(val);
                    }
                    catch (Exception)
                    {
                        list = new List<ImageText2ListModel>();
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
                        var list = JsonHelper.StringToJson<List<ImageText2ListModel>>(value);
                        if (list != null)
                        {

                            foreach (var item in list)
                            {
                                // Only the image extension is checked; this control applies no
                                // title length rule.
                                if (!UploadHelper.CheckExtCan(UploadType, UploadHelper.GetFileExts(item.Image)))
                                {
                                    isOk = false;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Malformed JSON or any exception while reading the items makes the value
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

            public static UploaderImageText2 Simple(string name)
            {
                return new UploaderImageText2(name);
            }
        }
    }
}
