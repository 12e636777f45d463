/*
 * Upload control for a list of entries, each an UploaderImageLinkListModel, stored as a JSON
 * array. SetParam fills Width, Height and Scale from an ImageCropOption and switches IsCrop on.
 * CheckValue parses the stored value and checks each item's Image extension against the image
 * upload type. GetListValue gives callers the parsed list, or an empty list when the text is blank
 * or cannot be parsed.
 */
using Lanravia.Enum;
using System;
using System.Collections.Generic;

namespace Lanravia
{
    public abstract partial class UIContextBase
    {

        /// <summary>
        /// 上传控件 封面、标题、摘要、链接
        /// </summary>
        public class UploaderImageTextLink : ControlBase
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
            /// Defaults are zero width and height, Scale true and IsCrop false.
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
                        // Blank parameters skip this step. A parse exception is swallowed and
                        // leaves the crop settings unchanged, while any non-null result turns
                        // cropping on.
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

            public UploaderImageTextLink(string name) : base(name, DoNetControl.Default)
            {
                this.doNetControl = DoNetControl.UploaderImageTextLink;
            }

            /// <summary>
            /// For blank input the method returns a fresh empty list without parsing; a thrown
            /// exception is also turned into an empty list.
            /// </summary>
            public static IList<UploaderImageLinkListModel> GetListValue(string val)
            {
                var list = new List<UploaderImageLinkListModel>();
                if (!string.IsNullOrWhiteSpace(val))
                {
                    try
                    {
                        list = JsonHelper.StringToJson<List<UploaderImageLinkListModel>>(val);
                    }
                    catch (Exception)
                    {
                        list = new List<UploaderImageLinkListModel>();
                    }
                }
                return list;
            }

            public override bool CheckValue(string value)
            {
                var isOk = true;
                // Blank means valid, and so does JSON that parses to null.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        var list = JsonHelper.StringToJson<List<UploaderImageLinkListModel>>(value);
                        if (list != null)
                        {

                            // Every item is visited. One failing Image is enough to make the
                            // result false, and nothing later sets it back.
                            foreach (var item in list)
                            {
                                if (!UploadHelper.CheckExtCan(UploadType, UploadHelper.GetFileExts(item.Image)))
                                {
                                    isOk = false;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // A malformed string, or any exception while reading the items, lands here
                        // and marks the value invalid.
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
                // Produces one line of the form "key":<jQuery element>.val(), where key is Name
                // with formId's length cut from its front.
                script.AppendFormat("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "")?.Length ?? 0), GetJqueryElement());
                return script.ToString();
            }

            public static UploaderImageTextLink Simple(string name)
            {
                return new UploaderImageTextLink(name);
            }
        }
    }
}
