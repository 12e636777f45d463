/*
 * Video-list upload control whose value is a JSON array of UploaderVideoListModel. GetListValue
 * parses the value for callers and falls back to an empty list. CheckValue parses it again and
 * tests each item's Image field against the image upload type. The class overrides no SetParam, so
 * parameters go to the base implementation.
 */
using Lanravia.Enum;
using System;
using System.Collections.Generic;

namespace Lanravia
{
    public abstract partial class UIContextBase
    {

        /// <summary>
        /// 上传视频支持列表 视频地址、封面、标题、播放时间
        /// </summary>
        public class UploaderVideoList : ControlBase
        {
            /// <summary>
            /// Set to image, not to a video type, so the extension check applies image rules to
            /// each item's Image.
            /// </summary>
            public readonly UploadType UploadType = UploadType.image;
            public UploaderVideoList(string name) : base(name, DoNetControl.Default)
            {
                this.doNetControl = DoNetControl.UploaderVideoList;
            }

            public static IList<UploaderVideoListModel> GetListValue(string val)
            {
                var list = new List<UploaderVideoListModel>();
                // Skips parsing for blank input; exceptions also fall back to an empty list.
                if (!string.IsNullOrWhiteSpace(val))
                {
                    try
                    {
                        list = JsonHelper.StringToJson<List<UploaderVideoListModel>>(val);
                    }
                    catch (Exception)
                    {
                        list = new List<UploaderVideoListModel>();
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
                        var list = JsonHelper.StringToJson<List<UploaderVideoListModel>>(value);
                        if (list != null)
                        {

                            foreach (var item in list)
                            {
                                // Only Image is checked; no other field of an item is validated
                                // here.
                                if (!UploadHelper.CheckExtCan(UploadType, UploadHelper.GetFileExts(item.Image)))
                                {
                                    isOk = false;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Malformed JSON, or any exception while reading the items, makes the
                        // value invalid.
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
                // Emits "key":<jQuery element>.val(), where the key is Name after removing its
                // first formId.Length characters.
                script.AppendFormat("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "")?.Length ?? 0), GetJqueryElement());
                return script.ToString();
            }

            public static UploaderVideoList Simple(string name)
            {
                return new UploaderVideoList(name);
            }
        }
    }
}
