/*
 * Defines upload form controls nested in UIContextBase, each derived from ControlBase and tied to
 * one UploadType. UploaderMediaTextList holds a JSON list of file entries and checks each entry's
 * URL extension and title length. The five font-file controls hold a single file path and check
 * only its extension. Every control passes DoNetControl.Default to the base constructor and then
 * sets its own doNetControl value. Each one accepts blank values as valid, reports UpdateValue as
 * successful, and emits the same jQuery value expression from JsGetValue.
 */
using Lanravia.Enum;
using System;
using System.Collections.Generic;
using System.Text;

namespace Lanravia
{
    /// <summary>
    /// 所有控件集合
    /// </summary>
    public abstract partial class UIContextBase
    {
        #region 各种categoryTree控件

        #region 多文本行
        /// <summary>
        /// 文件多文本行控件
        /// </summary>
        public partial class UploaderMediaTextList : ControlBase
        {
            /// <summary>
            /// 上传类别
            /// </summary>
            public readonly UploadType UploadType = UploadType.file;

            /// <summary>
            /// 文件上传控件的上传基本选项参数
            /// </summary>
            public UploaderFileTextListOption UploadFileOption { get; set; } = new UploaderFileTextListOption();
            /// <summary>
            /// 控件
            /// </summary>
            /// <param name="name">name</param>
            public UploaderMediaTextList(string name) : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                // The base constructor runs first with Default, and this assignment then overrides
                // doNetControl with the control's own kind. Code reading doNetControl after
                // construction therefore sees UploaderMediaTextList.
                doNetControl = Lanravia.Enum.DoNetControl.UploaderMediaTextList;
            }
            #region 处理值
            /// <summary>
            /// 获取某个集合列表
            /// </summary>
            /// <param name="val"></param>
            /// <returns></returns>
            public static IList<Lanravia.UIContextBase.UploaderFileTextListModel> GetListValue(string val)
            {
                // Blank input returns this empty list rather than null.
                var listValues = new List<Lanravia.UIContextBase.UploaderFileTextListModel>();
                if (!string.IsNullOrWhiteSpace(val))
                {
                    try
                    {
                        // The value is expected to be a JSON array of UploaderFileTextListModel
                        // items, and the list comes straight from the helper.
                        listValues = JsonHelper.StringToJson<List<Lanravia.UIContextBase.UploaderFileTextListModel>>(val);
                    }
                    catch (Exception)
                    {
                        // Text that fails to parse yields an empty list, so callers cannot tell
                        // bad JSON apart from no entries.
                        listValues = new List<UploaderFileTextListModel>();
                    }
                }
                return listValues;
            }
            /// <summary>
            /// 检测值是否合法
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                // Blank or whitespace values count as valid; whether a value is required is not
                // judged here.
                bool bo = true;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        // Parse errors throw into the catch below and make the value invalid.
                        // GetListValue, by contrast, swallows them into an empty list.
                        var listValues = JsonHelper.StringToJson<List<Lanravia.UIContextBase.UploaderFileTextListModel>>(value);
                        if (listValues != null)
                        {
                            foreach (var model in listValues)
                            {
                                // Each entry's URL extension must be allowed for UploadType.file.
                                // The loop does not stop at the first failure, but any failing
                                // entry leaves bo false.
                                if (!UploadHelper.CheckExtCan(this.UploadType, UploadHelper.GetFileExts(model.Url)))
                                {
                                    bo = false;
                                }
                                else
                                {
                                    // The title limit applies only when TitleMaxLength is above 0,
                                    // and only to entries whose extension passed. With a limit of
                                    // 10, a title of 18 characters fails. A null Title throws
                                    // here, and the catch marks the value invalid.
                                    if (this.UploadFileOption.TitleMaxLength > 0 && model.Title.Length > this.UploadFileOption.TitleMaxLength)
                                    {
                                        bo = false;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        bo = false;
                    }
                }
                return bo;
            }
            /// <summary>
            /// 更新值
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                // Always reports success; this control has no value-updating work of its own.
                return true;
            }
            /// <summary>
            /// 获取值
            /// </summary>
            /// <param name="formId">值所在的form的元素id</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                var sb = new StringBuilder();
                // Produces a JSON-style pair for client script. For example, it gives
                // "title":<jQuery element>.val() when Name is "form1_title" and formId is
                // "form1_". The first formId.Length characters of Name are cut without checking
                // that they match formId. formId must be no longer than Name, or Substring throws.
                sb.AppendFormat("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
                return sb.ToString();
            }
            #endregion

            /// <summary>
            /// 获取控件
            /// </summary>
            /// <param name="name"></param>
            /// <returns></returns>
            public static UploaderMediaTextList Simple(string name)
            {
                // Shorthand for the constructor, so a control can be created inline by name.
                return new UploaderMediaTextList(name);
            }
        }

        #endregion

        #region 字体文件上传
        /// <summary>
        /// 文件字体文件上传控件
        /// </summary>
        public class UploaderEotFile : ControlBase
        {
            /// <summary>
            /// 上传类型
            /// </summary>
            public readonly UploadType UploadType = UploadType.Eot;

            /// <summary>
            /// 控件
            /// </summary>
            /// <param name="name">name</param>
            public UploaderEotFile(string name) : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                // Follows the same pattern as the other uploaders: Default goes to the base
                // constructor, then doNetControl is set to UploaderEotFile.
                doNetControl = Lanravia.Enum.DoNetControl.UploaderEotFile;
            }
            #region 处理值
            /// <summary>
            /// 检测值是否合法
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                // bo begins true, so blank values pass.
                bool bo = true;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    // Only the extension of the given path is checked against UploadType.Eot
                    // through UploadHelper; the file itself is not examined.
                    if (!UploadHelper.CheckExtCan(UploadType, UploadHelper.GetFileExts(value)))
                    {
                        bo = false;
                    }
                }
                return bo;
            }
            /// <summary>
            /// 更新值
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                // There is nothing to update, so the result is always true.
                return true;
            }
            /// <summary>
            /// 获取某个值
            /// </summary>
            /// <param name="formId">值所在的form的元素id</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                // Returns the same "key":element.val() fragment as the list control, ending with
                // Environment.NewLine. The key is Name without its first formId.Length characters.
                return string.Format("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }
            #endregion

            /// <summary>
            /// 获取控件
            /// </summary>
            /// <param name="name"></param>
            /// <returns></returns>
            public static UploaderEotFile Simple(string name)
            {
                // Factory shorthand for new UploaderEotFile(name).
                return new UploaderEotFile(name);
            }
        }
        #endregion

        #region 字体文件上传
        /// <summary>
        /// 文件字体文件上传控件
        /// </summary>
        public class UploaderSvgFile : ControlBase
        {
            /// <summary>
            /// 上传类型
            /// </summary>
            public readonly UploadType UploadType = UploadType.Svg;

            /// <summary>
            /// 控件
            /// </summary>
            /// <param name="name">name</param>
            public UploaderSvgFile(string name) : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                // Identical to the Eot control apart from UploadType.Svg and the doNetControl
                // value.
                doNetControl = Lanravia.Enum.DoNetControl.UploaderSvgFile;
            }
            #region 处理值
            /// <summary>
            /// 检测值是否合法
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                bool bo = true;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    // A blank value skips this test. Any other value passes only if UploadHelper
                    // accepts its extension for Svg.
                    if (!UploadHelper.CheckExtCan(UploadType, UploadHelper.GetFileExts(value)))
                    {
                        bo = false;
                    }
                }
                return bo;
            }
            /// <summary>
            /// 更新值
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                // UpdateValue does no work and always succeeds.
                return true;
            }
            /// <summary>
            /// 获取某个值
            /// </summary>
            /// <param name="formId">值所在的form的元素id</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                // formId defaults to "", which leaves Name whole as the key; a null formId is
                // treated the same way.
                return string.Format("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }
            #endregion

            /// <summary>
            /// 获取控件
            /// </summary>
            /// <param name="name"></param>
            /// <returns></returns>
            public static UploaderSvgFile Simple(string name)
            {
                // Factory shorthand returning a new UploaderSvgFile.
                return new UploaderSvgFile(name);
            }
        }
        #endregion

        #region 字体文件上传
        /// <summary>
        /// 文件字体文件上传控件
        /// </summary>
        public class UploaderTtfFile : ControlBase
        {
            /// <summary>
            /// 上传类型
            /// </summary>
            public readonly UploadType UploadType = UploadType.Ttf;

            /// <summary>
            /// 控件
            /// </summary>
            /// <param name="name">name</param>
            public UploaderTtfFile(string name) : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                // The Ttf variant of the same control; only UploadType and doNetControl differ.
                doNetControl = Lanravia.Enum.DoNetControl.UploaderTtfFile;
            }
            #region 处理值
            /// <summary>
            /// 检测值是否合法
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                bool bo = true;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    // Validity rests solely on UploadHelper accepting the extension for Ttf.
                    if (!UploadHelper.CheckExtCan(UploadType, UploadHelper.GetFileExts(value)))
                    {
                        bo = false;
                    }
                }
                return bo;
            }
            /// <summary>
            /// 更新值
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                // There is no update step, so this returns true.
                return true;
            }
            /// <summary>
            /// 获取某个值
            /// </summary>
            /// <param name="formId">值所在的form的元素id</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                // With Name "f_font" and formId "f_", the key becomes "font".
                return string.Format("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }
            #endregion

            /// <summary>
            /// 获取控件
            /// </summary>
            /// <param name="name"></param>
            /// <returns></returns>
            public static UploaderTtfFile Simple(string name)
            {
                // Shorthand constructor call for UploaderTtfFile.
                return new UploaderTtfFile(name);
            }
        }
        #endregion

        #region 字体文件上传
        /// <summary>
        /// 文件字体文件上传控件
        /// </summary>
        public class UploaderWoff2File : ControlBase
        {
            /// <summary>
            /// 上传类型
            /// </summary>
            public readonly UploadType UploadType = UploadType.Woff2;

            /// <summary>
            /// 控件
            /// </summary>
            /// <param name="name">name</param>
            public UploaderWoff2File(string name) : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                // The Woff2 variant: Default goes to the base constructor before doNetControl is
                // overwritten.
                doNetControl = Lanravia.Enum.DoNetControl.UploaderWoff2File;
            }
            #region 处理值
            /// <summary>
            /// 检测值是否合法
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                bool bo = true;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    // Validated against UploadType.Woff2, which is a separate type from the Woff
                    // used below.
                    if (!UploadHelper.CheckExtCan(UploadType, UploadHelper.GetFileExts(value)))
                    {
                        bo = false;
                    }
                }
                return bo;
            }
            /// <summary>
            /// 更新值
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                // Returns true; nothing is updated.
                return true;
            }
            /// <summary>
            /// 获取某个值
            /// </summary>
            /// <param name="formId">值所在的form的元素id</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                // Ends with Environment.NewLine, like the other controls' fragments.
                return string.Format("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }
            #endregion

            /// <summary>
            /// 获取控件
            /// </summary>
            /// <param name="name"></param>
            /// <returns></returns>
            public static UploaderWoff2File Simple(string name)
            {
                // Shorthand for new UploaderWoff2File(name).
                return new UploaderWoff2File(name);
            }
        }
        #endregion

        #region 字体文件上传
        /// <summary>
        /// 文件字体文件上传控件
        /// </summary>
        public class UploaderWoffFile : ControlBase
        {
            /// <summary>
            /// 上传类型
            /// </summary>
            public readonly UploadType UploadType = UploadType.Woff;

            /// <summary>
            /// 控件
            /// </summary>
            /// <param name="name">name</param>
            public UploaderWoffFile(string name) : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                // The Woff variant, the last of the five near-identical font uploaders.
                doNetControl = Lanravia.Enum.DoNetControl.UploaderWoffFile;
            }
            #region 处理值
            /// <summary>
            /// 检测值是否合法
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override bool CheckValue(string value)
            {
                bool bo = true;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    // Checked against UploadType.Woff only.
                    if (!UploadHelper.CheckExtCan(UploadType, UploadHelper.GetFileExts(value)))
                    {
                        bo = false;
                    }
                }
                return bo;
            }
            /// <summary>
            /// 更新值
            /// </summary>
            /// <returns></returns>
            public override bool UpdateValue()
            {
                // Always true, as for every control in this file.
                return true;
            }
            /// <summary>
            /// 获取某个值
            /// </summary>
            /// <param name="formId">值所在的form的元素id</param>
            /// <returns></returns>
            public override string JsGetValue(string formId = "")
            {
                // Uses the same key derivation as the other controls: Name minus its first
                // formId.Length characters, followed by the jQuery element's val().
                return string.Format("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }
            #endregion

            /// <summary>
            /// 获取控件
            /// </summary>
            /// <param name="name"></param>
            /// <returns></returns>
            public static UploaderWoffFile Simple(string name)
            {
                // Creates a Woff upload control with the given name.
                return new UploaderWoffFile(name);
            }
        }
        #endregion
        #endregion
    }

}
