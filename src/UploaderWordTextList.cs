/*
 * Word-document list upload control whose value is read as a JSON array of ImageTextListModel.
 * SetParam replaces its UploaderFileTextListOption when the parameter parses to a non-null object,
 * then returns the control. GetListValue turns a stored string into the list.
 */
using Lanravia.Enum;
using System;
using System.Collections.Generic;

namespace Lanravia
{
    public abstract partial class UIContextBase
    {

        /// <summary>
        /// 上传Word支持构建文本列表
        /// </summary>
        public partial class UploaderWordTextList : ControlBase
        {
            public readonly UploadType UploadType = UploadType.word;


            #region 额外选项

            public UploaderFileTextListOption UploadFileOption { get; set; } = new UploaderFileTextListOption();

            public override ControlBase SetParam(string param)
            {
                if (!string.IsNullOrWhiteSpace(param))
                {
                    try
                    {
                        // Parse errors are swallowed and a null result is ignored, so the previous
                        // options stay.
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



            public UploaderWordTextList(string name) : base(name, DoNetControl.Default)
            {
                // The base gets Default, and the kind becomes UploaderWordTextList.
                this.doNetControl = DoNetControl.UploaderWordTextList;
            }

            public static IList<ImageTextListModel> GetListValue(string val)
            {
                var list = new List<ImageTextListModel>();
                // Blank strings skip parsing and a parse exception is caught; in both cases the
                // result is an empty list.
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
        }
    }
}
