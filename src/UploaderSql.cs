/*
 * Single SQL-file upload control with the same option, validation and script pattern as the other
 * single-file uploaders, checked against the sql upload type. It also holds a successFun string
 * that starts empty and can be set only from this class or a subclass; nothing in this class
 * assigns it.
 */
using Lanravia.Enum;
using System;

namespace Lanravia
{
    public abstract partial class UIContextBase
    {

        /// <summary>
        /// 上传sql文件
        /// </summary>
        public class UploaderSql : ControlBase
        {
            public readonly UploadType UploadType = UploadType.sql;


            #region 额外选项

            public UploadFileOption UploadFileOption { get; set; } = new UploadFileOption();

            public override ControlBase SetParam(string param)
            {
                if (!string.IsNullOrWhiteSpace(param))
                {
                    try
                    {
                        // Malformed JSON is swallowed and a null result is ignored; in both cases
                        // UploadFileOption keeps its earlier value.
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

            /// <summary>
            /// Starts as an empty string rather than null.
            /// </summary>
            string _successFun = string.Empty;

            public string successFun
            {
                get
                {
                    return this._successFun;
                }
                // Because the setter is protected, outside code can read successFun but cannot
                // change it.
                protected set
                {
                    this._successFun = value;
                }
            }
            #endregion
            public UploaderSql(string name) : base(name, DoNetControl.Default)
            {
                // The base receives Default, and the kind is set to UploaderSql here.
                this.doNetControl = DoNetControl.UploaderSql;
            }

            public override bool CheckValue(string value)
            {
                var isOk = true;
                // Blank values pass; other values fail when CheckExtCan rejects their extensions
                // for the sql type.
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
                return string.Format("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "")?.Length ?? 0), GetJqueryElement());
            }

            public static UploaderSql Simple(string name)
            {
                return new UploaderSql(name);
            }
        }
    }
}
