/*
 * Multi-image upload whose value is a comma-separated string of paths rather than JSON.
 * GetListValue splits that string for callers. CheckValue splits it the same way and checks each
 * non-blank part against the image upload type. SetParam only reads crop options and switches
 * IsCrop on when they parse; this control keeps no UploadFileOption.
 */
using Lanravia.Enum;
using System;
using System.Collections.Generic;

namespace Lanravia
{
    public abstract partial class UIContextBase
    {

        /// <summary>
        /// 上传图片   支持选择多张图片自动上传
        /// </summary>
        public class UploaderImageList : ControlBase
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
                        // A parse exception is swallowed and leaves Width, Height, Scale and
                        // IsCrop as they were.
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

            public UploaderImageList(string name) : base(name, DoNetControl.Default)
            {
                // Replaces the Default kind given to the base with UploaderImageList.
                this.doNetControl = DoNetControl.UploaderImageList;
            }

            /// <summary>
            /// Splitting "a.jpg,,b.png, " gives "a.jpg", "", "b.png" and " "; the blank pieces are
            /// dropped, leaving two entries. Non-blank pieces are kept untrimmed, so " c.jpg" keeps
            /// its leading space.
            /// </summary>
            public static IList<string> GetListValue(string val)
            {
                var list = new System.Collections.Generic.List<string>();
                if (!string.IsNullOrWhiteSpace(val))
                {
                    var arr = val.Split(new char[] { ',' });
                    foreach (var item in arr)
                    {
                        if (!string.IsNullOrWhiteSpace(item))
                        {
                            list.Add(item);
                        }
                    }
                }
                return list;
            }

            public override bool CheckValue(string value)
            {
                var isOk = true;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    // Uses the same comma split as GetListValue, so both agree on what the parts
                    // are.
                    var arr = value.Split(new char[] { ',' });
                    foreach (var item in arr)
                    {
                        // Blank parts are skipped rather than rejected, so doubled or trailing
                        // commas do not fail validation. Every remaining part is checked, even
                        // after one has failed.
                        if (!string.IsNullOrWhiteSpace(item) && !UploadHelper.CheckExtCan(UploadType, UploadHelper.GetFileExts(item)))
                        {
                            isOk = false;
                        }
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
                return string.Format("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "")?.Length ?? 0), GetJqueryElement());
            }

            public static UploaderImageList Simple(string name)
            {
                return new UploaderImageList(name);
            }
        }
    }
}
