/*
 * Defines form controls nested in UIContextBase, each deriving from ControlBase, together with
 * part of the fluent FormValidator builder. Each control constructor shown passes
 * DoNetControl.Default to the base and then overwrites doNetControl with its own kind. Each
 * control validates a posted string in CheckValue, reports success from UpdateValue, and in
 * JsGetValue emits one "key":expression line of script that reads its value in the browser.
 * Validation ranges from none, through JSON shape checks, to file-extension checks against the
 * control's UploadType via UploadHelper. FormValidator gathers settings and FormValidatorItem
 * entries through setters that return the same instance, creates its item list on first use and
 * clamps layout widths to 1 through 12.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Lanravia
{
    public abstract partial class UIContextBase
    {              
        public partial class UploaderWordTextList : ControlBase
        {
            #region override
            /// <summary>
            /// A blank or whitespace-only value passes. Otherwise the value is parsed as a JSON
            /// list of ImageTextListModel, and each item's Image extension must pass
            /// UploadHelper.CheckExtCan for this control's UploadType. The loop does not stop at
            /// the first bad item, but a single failure makes the method return false. Any
            /// exception during parsing or checking is caught and also yields false; for example, a
            /// null Title when a length limit is set.
            /// </summary>
            public override bool CheckValue(string value)
            {
                bool flag = true;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        var l = JsonHelper.StringToJson<List<ImageTextListModel>>(value);
                        // If StringToJson returns null without throwing, no item is checked and
                        // the value passes.
                        if (l != null)
                        {
                            foreach (var m in l)
                            {
                                // The title limit sits in the else branch, so it is only consulted
                                // after the extension passes. With TitleMaxLength 10, an allowed
                                // image with a 13-character title fails. A TitleMaxLength of 0 or
                                // less turns the length check off.
                                var exts = Lanravia.UploadHelper.GetFileExts(m.Image);
                                if (!UploadHelper.CheckExtCan(UploadType, exts))
                                {
                                    flag = false;
                                }
                                else if (UploadFileOption.TitleMaxLength > 0 && m.Title.Length > UploadFileOption.TitleMaxLength)
                                {
                                    flag = false;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        flag = false;
                    }
                }
                return flag;
            }
            /// <summary>
            /// The control has nothing to write back on the server, so this always reports success.
            /// </summary>
            public override bool UpdateValue()
            {
                return true;
            }
            /// <summary>
            /// Emits a line such as "Title":&lt;element&gt;.val() followed by a newline. The key is
            /// Name with its first formId.Length characters removed, whether or not they actually
            /// match formId. With Name "form1Title" and formId "form1" the key is Title, and a null
            /// formId removes nothing. Substring throws ArgumentOutOfRangeException if formId is
            /// longer than Name. The line carries no trailing comma.
            /// </summary>
            public override string JsGetValue(string formId = "")
            {
                var script = new System.Text.StringBuilder();
                script.AppendFormat("\"{0}\":", Name.Substring((formId ?? "").Length));
                // GetJqueryElement supplies the element expression; .val() is evaluated when the
                // generated script runs, not when it is built here.
                script.AppendFormat("{0}.val()", GetJqueryElement());
                script.AppendLine();
                return script.ToString();
            }
            #endregion
            #region static
            /// <summary>
            /// Shorthand for the constructor, so a control can be created inline inside a larger
            /// expression.
            /// </summary>
            public static UploaderWordTextList Simple(string name)
            {
                return new UploaderWordTextList(name);
            }
            #endregion
        }

        /// <summary>
        /// List control whose value is a JSON array of WaterMarkListModel items, where image items
        /// are restricted by extension.
        /// </summary>
        public class WaterMarkList : ControlBase
        {
            /// <summary>
            /// CheckValue uses this fixed type to judge the extension of each image item's markUrl.
            /// </summary>
            public readonly Lanravia.Enum.UploadType UploadType = Lanravia.Enum.UploadType.image;
            public WaterMarkList(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                // The base constructor runs first with Default, so this assignment is what gives
                // the control its WaterMarkList kind.
                doNetControl = Lanravia.Enum.DoNetControl.WaterMarkList;
            }
            #region static         
            /// <summary>
            /// Turns a stored value into watermark items for server-side use. Blank input and input
            /// that makes the parser throw both give an empty list. If the parser returns null
            /// without throwing, that null is returned as is.
            /// </summary>
            public static IList<WaterMarkListModel> GetListValue(string val)
            {
                List<WaterMarkListModel> result = new List<WaterMarkListModel>();
                if (!string.IsNullOrWhiteSpace(val))
                {
                    try
                    {
                        result = JsonHelper.StringToJson<List<WaterMarkListModel>>(val);
                    }
                    catch (Exception e)
                    {
                        // A fresh empty list is used here in place of any partial result from the
                        // failed parse.
                        result = new List<WaterMarkListModel>();
                    }
                }
                return result;
            }
            #endregion
            #region override
            /// <summary>
            /// A blank value passes. Image-type items must first pass the extension check on
            /// markUrl and only then reach WaterMarkListModel.GetUpdate("1").Check(m, false). Items
            /// of any other type go straight to that check. A failure sets the result to false and
            /// moves on to the next item, so every item is visited but the verdict stays false.
            /// Parse errors and exceptions thrown by the checks also return false.
            /// </summary>
            public override bool CheckValue(string value)
            {
                bool flag = true;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        var l = JsonHelper.StringToJson<List<WaterMarkListModel>>(value);
                        if (l != null)
                        {
                            foreach (var m in l)
                            {
                                // Only Image items have their markUrl extension checked; every
                                // other item type is validated by the model check alone.
                                if (m.itemType == Lanravia.Enum.WaterMarkItemType.Image)
                                {
                                    var exts = Lanravia.UploadHelper.GetFileExts(m.markUrl);
                                    if (!UploadHelper.CheckExtCan(UploadType, exts))
                                    {
                                        flag = false;
                                        // Skips the model check for an item whose extension was
                                        // already rejected; the result is false either way.
                                        continue;
                                    }           
                                    else
                                    {
                                        // This is the same call as in the non-image branch; the
                                        // item is rejected when the returned success field is
                                        // false.
                                        var validate = WaterMarkListModel.GetUpdate("1").Check(m, false);
                                        if (!validate.success)
                                        {
                                            flag = false;
                                            continue;
                                        }
                                    }
                                }
                                else
                                {
                                    var validate = WaterMarkListModel.GetUpdate("1").Check(m, false);
                                    if (!validate.success)
                                    {
                                        flag = false;
                                        continue;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        flag = false;
                    }
                }
                return flag;
            }
            public override bool UpdateValue()
            {
                return true;
            }
            /// <summary>
            /// Produces the same script shape as UploaderWordTextList.JsGetValue: the key is Name
            /// with the formId length stripped, and the value is read through .val().
            /// </summary>
            public override string JsGetValue(string formId = "")
            {
                var script = new System.Text.StringBuilder();
                script.AppendFormat("\"{0}\":", Name.Substring((formId ?? "").Length));
                script.AppendFormat("{0}.val()", GetJqueryElement());
                script.AppendLine();
                return script.ToString();
            }
            #endregion
            #region static
            public static WaterMarkList Simple(string name)
            {
                return new WaterMarkList(name);
            }
            #endregion
        }       

        /// <summary>
        /// Editor control whose posted content is accepted without any server-side check.
        /// </summary>
        public class WeiXinKindEditor : ControlBase
        {
            public WeiXinKindEditor(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                doNetControl = Lanravia.Enum.DoNetControl.WeiXinKindEditor;
            }
            #region override
            /// <summary>
            /// Any value, including blank, is accepted here.
            /// </summary>
            public override bool CheckValue(string value)
            {
                return true;
            }
            public override bool UpdateValue()
            {
                return true;
            }
            public override string JsGetValue(string formId = "")
            {
                // Gives the same output as the StringBuilder form above, built with a single
                // String.Format call. The NewLine keeps each generated property on its own line.
                return String.Format("\"{0}\":{1}.val()" + System.Environment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }
            #endregion
            #region static
            public static WeiXinKindEditor Simple(string name)
            {
                return new WeiXinKindEditor(name);
            }
            #endregion
        }

        /// <summary>
        /// Selection control whose posted value is accepted without checks; its UploadType is fixed
        /// to weixinimage.
        /// </summary>
        public class WeiXinSelectUploaderImage : ControlBase
        {
            public readonly Lanravia.Enum.UploadType UploadType = Lanravia.Enum.UploadType.weixinimage;
            public WeiXinSelectUploaderImage(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                doNetControl = Lanravia.Enum.DoNetControl.WeiXinSelectUploaderImage;
            }
            #region override
            /// <summary>
            /// Every value passes, including blank.
            /// </summary>
            public override bool CheckValue(string value)
            {
                return true;
            }
            public override bool UpdateValue()
            {
                return true;
            }
            public override string JsGetValue(string formId = "")
            {
                return String.Format("\"{0}\":{1}.val()" + System.Environment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }
            #endregion
            #region static
            public static WeiXinSelectUploaderImage Simple(string name)
            {
                return new WeiXinSelectUploaderImage(name);
            }
            #endregion
        }
        /// <summary>
        /// Selection control with no upload type and no value check.
        /// </summary>
        public class WeiXinSelectUploaderMidea : ControlBase
        {
            /// <summary>
            /// The type is nullable and left null, so this control carries no upload type.
            /// </summary>
            public readonly Lanravia.Enum.UploadType? UploadType = null;
            public WeiXinSelectUploaderMidea(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                doNetControl = Lanravia.Enum.DoNetControl.WeiXinSelectUploaderMidea;
            }
            #region override
            public override bool CheckValue(string value)
            {                
                return true;
            }
            public override bool UpdateValue()
            {
                return true;
            }
            public override string JsGetValue(string formId = "")
            {
                return String.Format("\"{0}\":{1}.val()" + System.Environment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }
            #endregion
            #region static
            public static WeiXinSelectUploaderMidea Simple(string name)
            {
                return new WeiXinSelectUploaderMidea(name);
            }
            #endregion
        }

        /// <summary>
        /// Serializable model that WeiXinSelectUploaderMusic.CheckValue tries to parse posted JSON
        /// into.
        /// </summary>
        [Serializable]
        public class WeiXinSelectUploaderMusicModel
        {
            /// <summary>
            /// The property has no setter, so it reads "music" on every instance.
            /// </summary>
            public string MsgType
            {
                get
                {
                    return "music";
                }
            }

            public string Title { get; set; }
            public string Description { get; set; }
            public string MusicURL { get; set; }
            public string HQMusicUrl { get; set; }

            public string ThumbMediaId { get; set; }
            public string ThumbFilePath { get; set; }
        }
        /// <summary>
        /// Selection control whose value must parse as a single WeiXinSelectUploaderMusicModel.
        /// </summary>
        public class WeiXinSelectUploaderMusic : ControlBase
        {
            public readonly Lanravia.Enum.UploadType? UploadType = null;
            public WeiXinSelectUploaderMusic(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                doNetControl = Lanravia.Enum.DoNetControl.WeiXinSelectUploaderMusic;
            }
            #region override
            /// <summary>
            /// Only null or empty strings skip parsing, so a whitespace-only string is sent to the
            /// parser, unlike the IsNullOrWhiteSpace checks elsewhere. The value is valid as long
            /// as StringToJson does not throw. No field is inspected, and the parsed object is
            /// discarded.
            /// </summary>
            public override bool CheckValue(string value)
            {
                if (string.IsNullOrEmpty(value))
                {
                    return true;
                }
                try
                {
                    var obj = JsonHelper.StringToJson<WeiXinSelectUploaderMusicModel>(value);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            public override bool UpdateValue()
            {
                return true;
            }
            public override string JsGetValue(string formId = "")
            {
                return String.Format("\"{0}\":{1}.val()" + System.Environment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }
            #endregion
            #region static
            public static WeiXinSelectUploaderMusic Simple(string name)
            {
                return new WeiXinSelectUploaderMusic(name);
            }
            #endregion
        }
        /// <summary>
        /// Selection control whose value must parse as a list of
        /// Lanravia.WeiXinSelectUploaderNewsModel.
        /// </summary>
        public class WeiXinSelectUploaderNews : ControlBase
        {
            public WeiXinSelectUploaderNews(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                doNetControl = Lanravia.Enum.DoNetControl.WeiXinSelectUploaderNews;
            }
            #region override
            /// <summary>
            /// Follows the same rule as the music control: null or empty passes, and anything else
            /// is valid if parsing does not throw.
            /// </summary>
            public override bool CheckValue(string value)
            {
                if (string.IsNullOrEmpty(value))
                {
                    return true;
                }
                try
                {
                    // The value is parsed as a list, so posted text must be a JSON array for this
                    // call to succeed.
                    var obj = JsonHelper.StringToJson<IList<Lanravia.WeiXinSelectUploaderNewsModel>>(value);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            public override bool UpdateValue()
            {
                return true;
            }
            public override string JsGetValue(string formId = "")
            {
                return String.Format("\"{0}\":{1}.val()" + System.Environment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }
            #endregion
            #region static
            public static WeiXinSelectUploaderNews Simple(string name)
            {
                return new WeiXinSelectUploaderNews(name);
            }
            #endregion
        }
        /// <summary>
        /// Selection control for thumbnail media, typed weixinthumbimage, that accepts any value.
        /// </summary>
        public class WeiXinSelectUploaderThumb : ControlBase
        {
            public readonly Lanravia.Enum.UploadType UploadType = Lanravia.Enum.UploadType.weixinthumbimage;
            public WeiXinSelectUploaderThumb(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                doNetControl = Lanravia.Enum.DoNetControl.WeiXinSelectUploaderThumb;
            }
            #region override
            public override bool CheckValue(string value)
            {
                return true;
            }
            public override bool UpdateValue()
            {
                return true;
            }
            public override string JsGetValue(string formId = "")
            {
                return String.Format("\"{0}\":{1}.val()" + System.Environment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }
            #endregion
            #region static
            public static WeiXinSelectUploaderThumb Simple(string name)
            {
                return new WeiXinSelectUploaderThumb(name);
            }
            #endregion
        }
        /// <summary>
        /// Serializable model that WeiXinSelectUploaderVideo.CheckValue tries to parse posted JSON
        /// into.
        /// </summary>
        [Serializable]
        public class WeiXinSelectUploaderVideoModel
        {
            /// <summary>
            /// The property has no setter, so it reads "video" on every instance.
            /// </summary>
            public string MsgType
            {
                get
                {
                    return "video";
                }
            }

            public string Title { get; set; }
            public string Description { get; set; }

            public string MediaId { get; set; }
            public string FilePath { get; set; }
        }
        /// <summary>
        /// Selection control whose value must parse as a WeiXinSelectUploaderVideoModel.
        /// </summary>
        public class WeiXinSelectUploaderVideo : ControlBase
        {
            public readonly Lanravia.Enum.UploadType UploadType = Lanravia.Enum.UploadType.weixinvideo;
            public WeiXinSelectUploaderVideo(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                doNetControl = Lanravia.Enum.DoNetControl.WeiXinSelectUploaderVideo;
            }
            #region override
            /// <summary>
            /// Null or empty passes; any other value is valid if parsing into
            /// WeiXinSelectUploaderVideoModel does not throw.
            /// </summary>
            public override bool CheckValue(string value)
            {
                if (string.IsNullOrEmpty(value))
                {
                    return true;
                }
                try
                {
                    var obj = JsonHelper.StringToJson<WeiXinSelectUploaderVideoModel>(value);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            public override bool UpdateValue()
            {
                return true;
            }
            public override string JsGetValue(string formId = "")
            {
                return String.Format("\"{0}\":{1}.val()" + System.Environment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }
            #endregion
            #region static
            public static WeiXinSelectUploaderVideo Simple(string name)
            {
                return new WeiXinSelectUploaderVideo(name);
            }
            #endregion
        }
        /// <summary>
        /// Selection control typed weixinvoice that accepts any value.
        /// </summary>
        public class WeiXinSelectUploaderVoice : ControlBase
        {
            public readonly Lanravia.Enum.UploadType UploadType = Lanravia.Enum.UploadType.weixinvoice;
            public WeiXinSelectUploaderVoice(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                doNetControl = Lanravia.Enum.DoNetControl.WeiXinSelectUploaderVoice;
            }
            #region override
            public override bool CheckValue(string value)
            {
                return true;
            }
            public override bool UpdateValue()
            {
                return true;
            }
            public override string JsGetValue(string formId = "")
            {
                return String.Format("\"{0}\":{1}.val()" + System.Environment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }
            #endregion
            #region static
            public static WeiXinSelectUploaderVoice Simple(string name)
            {
                return new WeiXinSelectUploaderVoice(name);
            }
            #endregion
        }

        /// <summary>
        /// Text area whose browser value is read from an editor object rather than from the element
        /// itself.
        /// </summary>
        public class WeiXinTextArea : ControlBase
        {
            public WeiXinTextArea(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                doNetControl = Lanravia.Enum.DoNetControl.WeiXinTextArea;
            }
            #region override
            /// <summary>
            /// Any text passes on the server.
            /// </summary>
            public override bool CheckValue(string value)
            {
                return true;
            }
            public override bool UpdateValue()
            {
                return true;
            }
            public override string JsGetValue(string formId = "")
            {
                // Reads from a script object named ID plus "_editor" instead of from
                // GetJqueryElement. For ID "desc" the line is "key":desc_editor.txt.text(). That
                // object must exist under that name when the generated script runs.
                return String.Format("\"{0}\":{1}_editor.txt.text()" + System.Environment.NewLine, Name.Substring((formId ?? "").Length), ID);
            }
            public override string JsSetDefaultValue(string value)
            {
                // Null is replaced by an empty string before the base builds the default-value
                // script.
                return base.JsSetDefaultValue(value ?? "");
            }
            #endregion
            #region static
            public static WeiXinTextArea Simple(string name)
            {
                return new WeiXinTextArea(name);
            }
            #endregion
        }

        /// <summary>
        /// Upload control whose value is a single file reference checked against weixinimage.
        /// </summary>
        public class WeiXinUploaderImage : ControlBase
        {
            public readonly Lanravia.Enum.UploadType UploadType = Lanravia.Enum.UploadType.weixinimage;
            public WeiXinUploaderImage(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                doNetControl = Lanravia.Enum.DoNetControl.WeiXinUploaderImage;
            }
            #region override
            /// <summary>
            /// The whole value is treated as one file reference. A blank value passes; otherwise
            /// the extensions returned by UploadHelper.GetFileExts must be allowed for this
            /// control's UploadType.
            /// </summary>
            public override bool CheckValue(string value)
            {
                bool flag = true;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    if (!UploadHelper.CheckExtCan(UploadType, Lanravia.UploadHelper.GetFileExts(value)))
                    {
                        flag = false;
                    }
                }
                return flag;
            }
            public override bool UpdateValue()
            {
                return true;
            }
            public override string JsGetValue(string formId = "")
            {
                return String.Format("\"{0}\":{1}.val()" + System.Environment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }
            #endregion
            #region static
            public static WeiXinUploaderImage Simple(string name)
            {
                return new WeiXinUploaderImage(name);
            }
            #endregion
        }
        /// <summary>
        /// Upload control using the same single-file rule, checked against weixinthumbimage.
        /// </summary>
        public class WeiXinUploaderThumbImage : ControlBase
        {
            public readonly Lanravia.Enum.UploadType UploadType = Lanravia.Enum.UploadType.weixinthumbimage;
            public WeiXinUploaderThumbImage(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                doNetControl = Lanravia.Enum.DoNetControl.WeiXinUploaderThumbImage;
            }
            #region override
            /// <summary>
            /// Follows the same rule as WeiXinUploaderImage.CheckValue, with the thumbnail type.
            /// </summary>
            public override bool CheckValue(string value)
            {
                bool flag = true;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    if (!UploadHelper.CheckExtCan(UploadType, Lanravia.UploadHelper.GetFileExts(value)))
                    {
                        flag = false;
                    }
                }
                return flag;
            }
            public override bool UpdateValue()
            {
                return true;
            }
            public override string JsGetValue(string formId = "")
            {
                return String.Format("\"{0}\":{1}.val()" + System.Environment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }
            #endregion
            #region static
            public static WeiXinUploaderThumbImage Simple(string name)
            {
                return new WeiXinUploaderThumbImage(name);
            }
            #endregion
        }
        /// <summary>
        /// Upload control using the same single-file rule, checked against weixinvideo.
        /// </summary>
        public class WeiXinUploaderVideo : ControlBase
        {
            public readonly Lanravia.Enum.UploadType UploadType = Lanravia.Enum.UploadType.weixinvideo;
            public WeiXinUploaderVideo(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                doNetControl = Lanravia.Enum.DoNetControl.WeiXinUploaderVideo;
            }
            #region override
            /// <summary>
            /// A blank value passes; otherwise the value's extensions must be allowed for
            /// weixinvideo.
            /// </summary>
            public override bool CheckValue(string value)
            {
                bool flag = true;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    if (!UploadHelper.CheckExtCan(UploadType, Lanravia.UploadHelper.GetFileExts(value)))
                    {
                        flag = false;
                    }
                }
                return flag;
            }
            public override bool UpdateValue()
            {
                return true;
            }
            public override string JsGetValue(string formId = "")
            {
                return String.Format("\"{0}\":{1}.val()" + System.Environment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }
            #endregion
            #region static
            public static WeiXinUploaderVideo Simple(string name)
            {
                return new WeiXinUploaderVideo(name);
            }
            #endregion
        }
        /// <summary>
        /// Upload control using the same single-file rule, checked against weixinvoice.
        /// </summary>
        public class WeiXinUploaderVoice : ControlBase
        {
            public readonly Lanravia.Enum.UploadType UploadType = Lanravia.Enum.UploadType.weixinvoice;
            public WeiXinUploaderVoice(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                doNetControl = Lanravia.Enum.DoNetControl.WeiXinUploaderVoice;
            }
            #region override
            /// <summary>
            /// A blank value passes; otherwise the value's extensions must be allowed for
            /// weixinvoice.
            /// </summary>
            public override bool CheckValue(string value)
            {
                bool flag = true;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    if (!UploadHelper.CheckExtCan(UploadType, Lanravia.UploadHelper.GetFileExts(value)))
                    {
                        flag = false;
                    }
                }
                return flag;
            }
            public override bool UpdateValue()
            {
                return true;
            }
            public override string JsGetValue(string formId = "")
            {
                return String.Format("\"{0}\":{1}.val()" + System.Environment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }
            #endregion
            #region static
            public static WeiXinUploaderVoice Simple(string name)
            {
                return new WeiXinUploaderVoice(name);
            }
            #endregion
        }

        /// <summary>
        /// Year entry control with adjustable bounds; its value is validated only as an integer.
        /// </summary>
        public class YearBox : ControlBase
        {
            public int Max
            {
                get
                {
                    return _Max;
                }
                protected set
                {
                    _Max = value;
                }
            }
            public int Min
            {
                get
                {
                    return _Min;
                }
                protected set
                {
                    _Min = value;
                }
            }
            /// <summary>
            /// Sets both bounds without checking that min is at most max. It returns ControlBase,
            /// so calls chained after it see the base type.
            /// </summary>
            public ControlBase SetLimit(int min, int max)
            {
                _Max = max;
                _Min = min;
                return this;
            }            
            #region Attribute
            /// <summary>
            /// The defaults cover every year a DateTime can hold, 1 through 9999.
            /// </summary>
            private int _Max = DateTime.MaxValue.Year;
            private int _Min = DateTime.MinValue.Year;            
            #endregion
            public YearBox(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                doNetControl = Lanravia.Enum.DoNetControl.YearBox;
            }
            #region override
            /// <summary>
            /// A blank value passes; otherwise the text only has to parse as an int. "2024", " 2024
            /// " and "-5" pass, while "20.5" and "abc" fail. "99999999999" overflows, and the catch
            /// turns that into false as well. This method does not compare the number with Min or
            /// Max.
            /// </summary>
            public override bool CheckValue(string value)
            {
                bool flag = true;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        var a = int.Parse(value);
                    }
                    catch
                    {
                        flag = false;
                    }
                }
                return flag;
            }
            public override bool UpdateValue()
            {
                return true;
            }
            public override string JsGetValue(string formId = "")
            {
                return String.Format("\"{0}\":{1}.val()" + System.Environment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }
            #endregion
            #region static
            public static YearBox Simple(string name)
            {
                return new YearBox(name);
            }
            #endregion
        }
        /// <summary>
        /// Year-and-month entry control with date bounds and a display format.
        /// </summary>
        public class YearMonthBox : ControlBase
        {
            #region public method
            public DateTime Max
            {
                get
                {
                    return _Max;
                }
                protected set
                {
                    _Max = value;
                }
            }
            public DateTime Min
            {
                get
                {
                    return _Min;
                }
                protected set
                {
                    _Min = value;
                }
            }
            /// <summary>
            /// Sets both bounds without checking their order and returns the base type for
            /// chaining.
            /// </summary>
            public ControlBase SetLimit(DateTime min, DateTime max)
            {
                _Max = max;
                _Min = min;
                return this;
            }
            public string DateFmt
            {
                get
                {
                    return _DateFmt;
                }
                protected set
                {
                    _DateFmt = value;
                }
            }
            /// <summary>
            /// A null or blank format is ignored, so the previous format stays in place.
            /// </summary>
            public ControlBase SetDateFmt(string dateFmt)
            {
                if (!string.IsNullOrWhiteSpace(dateFmt))
                {
                    _DateFmt = dateFmt;
                }
                return this;
            }
            #endregion
            #region Attribute
            /// <summary>
            /// The bounds default to the full DateTime range, and the format defaults to
            /// year-dash-month.
            /// </summary>
            System.DateTime _Max = DateTime.MaxValue;
            System.DateTime _Min = DateTime.MinValue;
            string _DateFmt = "yyyy-MM";
            #endregion
            public YearMonthBox(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                doNetControl = Lanravia.Enum.DoNetControl.YearMonthBox;
            }
            #region override
            /// <summary>
            /// A blank value passes. Otherwise "-01" is appended to make a full date, which is
            /// parsed with DateTime.Parse under the current culture. "2024-05" becomes "2024-05-01"
            /// and passes, while "abc" becomes "abc-01" and fails. The suffix is the same whatever
            /// DateFmt holds.
            /// </summary>
            public override bool CheckValue(string value)
            {
                bool flag = true;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        var a = DateTime.Parse(value+"-01");
                    }
                    catch
                    {
                        flag = false;
                    }
                }
                return flag;
            }
            public override bool UpdateValue()
            {
                return true;
            }
            public override string JsGetValue(string formId = "")
            {
                return String.Format("\"{0}\":{1}.val()" + System.Environment.NewLine, Name.Substring((formId ?? "").Length), GetJqueryElement());
            }
            #endregion
            #region static
            public static YearMonthBox Simple(string name)
            {
                return new YearMonthBox(name);
            }
            #endregion
        }
        public partial class FormValidator
        {
            /// <summary>
            /// Stays 0 until a SetLanguage overload runs.
            /// </summary>
            private long _Language = 0;

            public string Title
            {
                get
                {
                    return _Title;
                }
                private set
                {
                    _Title = value;
                }
            }
            public string Command
            {
                get
                {
                    return _Command;
                }
                private set
                {
                    _Command = value;
                }
            }
            /// <summary>
            /// Writes title and command together and returns the same instance, so calls can be
            /// chained like the setters below.
            /// </summary>
            public virtual UIContextBase.FormValidator Creat(string strTitle, string strCommand)
            {
                _Title = strTitle;
                _Command = strCommand;
                return this;
            }
            public string GroupName
            {
                get
                {
                    return _GroupName;
                }
                private set
                {
                    _GroupName = value;
                }
            }
            /// <summary>
            /// GroupName feeds the default post button selector in SetPostFormValidator, so call
            /// this before that method.
            /// </summary>
            public virtual UIContextBase.FormValidator SetGroup(string groupName)
            {
                _GroupName = groupName;
                return this;
            }
            public string Form
            {
                get
                {
                    return _Form;
                }
                private set
                {
                    _Form = value;
                }
            }
            public virtual UIContextBase.FormValidator SetForm(string form)
            {
                _Form = form;
                return this;
            }
            public string Theme
            {
                get
                {
                    return _Theme;
                }
                private set
                {
                    _Theme = value;
                }
            }
            public virtual UIContextBase.FormValidator SetTheme(string theme)
            {
                _Theme = theme;
                return this;
            }
            public long Language
            {
                get
                {
                    return _Language;
                }
                private set
                {
                    _Language = value;
                }
            }
            /// <summary>
            /// Leaves FormTranslate untouched; use the two-argument overload to set both at once.
            /// </summary>
            public virtual UIContextBase.FormValidator SetLanguage(long lang)
            {
                _Language = lang;
                return this;
            }
            /// <summary>
            /// Sets the language and FormTranslate in a single call.
            /// </summary>
            public virtual UIContextBase.FormValidator SetLanguage(long lang, bool isTranslate)
            {
                _Language = lang;
                FormTranslate = isTranslate;
                return this;
            }
            public virtual UIContextBase.FormValidator SetFormTranslate(bool isTranslate)
            {
                FormTranslate = isTranslate;
                return this;
            }
            public bool OverId
            {
                get;
                private set;
            }
            /// <summary>
            /// Stores the flag and returns this instance, so the call can be chained.
            /// </summary>
            public virtual UIContextBase.FormValidator SetOverId(bool overId)
            {
                OverId = overId;
                return this;
            }
            public IList<Lanravia.UIContextBase.FormValidatorItem> formValidatorArray
            {
                get
                {
                    return _formValidatorArray;
                }
                private set
                {
                    _formValidatorArray = value;
                }
            }
            /// <summary>
            /// Appends rather than replaces: existing items stay, and the given ones follow in
            /// their order. A null argument still makes sure the backing list exists.
            /// </summary>
            public virtual UIContextBase.FormValidator SetFormValidatorItem(IList<Lanravia.UIContextBase.FormValidatorItem> formvalidatorlist)
            {
                if (_formValidatorArray == null)
                {
                    _formValidatorArray = new List<UIContextBase.FormValidatorItem>();
                }
                if (formvalidatorlist != null)
                {
                    foreach (var a in formvalidatorlist)
                    {
                        _formValidatorArray.Add(a);
                    }
                }
                return this;
            }
            /// <summary>
            /// Behaves exactly like SetFormValidatorItem: lazy list creation followed by an
            /// in-order append.
            /// </summary>
            public virtual UIContextBase.FormValidator AddFormValidatorItem(IList<Lanravia.UIContextBase.FormValidatorItem> formvalidatorlist)
            {
                if (_formValidatorArray == null)
                {
                    _formValidatorArray = new List<UIContextBase.FormValidatorItem>();
                }
                if (formvalidatorlist != null)
                {
                    foreach (var a in formvalidatorlist)
                    {
                        _formValidatorArray.Add(a);
                    }
                }
                return this;
            }
            /// <summary>
            /// A null item is skipped, but the list is still created.
            /// </summary>
            public virtual UIContextBase.FormValidator AddFormValidatorItem(UIContextBase.FormValidatorItem formvalidator)
            {
                if (_formValidatorArray == null)
                {
                    _formValidatorArray = new List<UIContextBase.FormValidatorItem>();
                }
                if (formvalidator != null)
                {
                    _formValidatorArray.Add(formvalidator);
                }
                return this;
            }
            /// <summary>
            /// Each item is inserted at the same index in reverse order, which keeps the given
            /// order. With [A, B] and [X, Y] at index 1, Y goes in first, giving [A, Y, B], then X,
            /// giving [A, X, Y, B]. Reverse here is the LINQ extension, so the caller's list is not
            /// reordered. The index must lie between 0 and the current count.
            /// </summary>
            public virtual UIContextBase.FormValidator InsertFormValidatorItem(int index, IList<Lanravia.UIContextBase.FormValidatorItem> formvalidatorlist)
            {
                if (_formValidatorArray == null)
                {
                    _formValidatorArray = new List<UIContextBase.FormValidatorItem>();
                }
                if (formvalidatorlist != null)
                {
                    foreach (var a in formvalidatorlist.Reverse())
                    {
                        _formValidatorArray.Insert(index, a);
                    }
                }
                return this;
            }
            /// <summary>
            /// A null item is skipped; otherwise it is placed at index, which must not exceed the
            /// current count.
            /// </summary>
            public virtual UIContextBase.FormValidator InsertFormValidatorItem(int index, UIContextBase.FormValidatorItem formvalidator)
            {
                if (_formValidatorArray == null)
                {
                    _formValidatorArray = new List<UIContextBase.FormValidatorItem>();
                }
                if (formvalidator != null)
                {
                    _formValidatorArray.Insert(index, formvalidator);
                }
                return this;
            }
            /// <summary>
            /// Builds a new item, lets the callback configure it, then inserts it at index. A null
            /// callback inserts nothing. The item takes no layout from this validator.
            /// </summary>
            public virtual UIContextBase.FormValidator InsertFormValidatorItem(int index, Action<UIContextBase.FormValidatorItem> formvalidatorSet)
            {

                if (_formValidatorArray == null)
                {
                    _formValidatorArray = new List<UIContextBase.FormValidatorItem>();
                }
                if (formvalidatorSet != null)
                {
                    var formvalidator = new UIContextBase.FormValidatorItem();
                    formvalidatorSet.Invoke(formvalidator);
                    _formValidatorArray.Insert(index, formvalidator);
                }
                return this;
            }
            /// <summary>
            /// Any width outside 1..12 becomes 12, so 0 or 15 gives 12 while 6 stays 6. The clamped
            /// value goes to all four width fields.
            /// </summary>
            public virtual UIContextBase.FormValidator SetAllLayout(int lg = 12)
            {
                LG1200 = (lg < 1 || lg > 12) ? 12 : lg;
                MD992 = LG1200;
                SM768 = LG1200;
                XS = LG1200;
                return this;
            }
            /// <summary>
            /// Clamps lg and copies it to the three non-XS widths; XS keeps its current value.
            /// </summary>
            public virtual UIContextBase.FormValidator SetPcLayout(int lg = 12)
            {
                LG1200 = (lg < 1 || lg > 12) ? 12 : lg;
                MD992 = LG1200;
                SM768 = LG1200;
                return this;
            }
            /// <summary>
            /// lg and xs are clamped separately, so SetPcLayout(8, 20) gives 8 for the first three
            /// widths and 12 for XS.
            /// </summary>
            public virtual UIContextBase.FormValidator SetPcLayout(int lg, int xs)
            {
                LG1200 = (lg < 1 || lg > 12) ? 12 : lg;
                MD992 = LG1200;
                SM768 = LG1200;
                XS = (xs < 1 || xs > 12) ? 12 : xs;
                return this;
            }
            /// <summary>
            /// Each width is clamped on its own, so SetLayout(4, 0, 6, 13) stores 4, 12, 6 and 12.
            /// </summary>
            public virtual UIContextBase.FormValidator SetLayout(int lg = 12, int md = 12, int sm = 12, int xs = 12)
            {
                LG1200 = (lg < 1 || lg > 12) ? 12 : lg;
                MD992 = (md < 1 || md > 12) ? 12 : md;
                SM768 = (sm < 1 || sm > 12) ? 12 : sm;
                XS = (xs < 1 || xs > 12) ? 12 : xs;
                return this;
            }
            /// <summary>
            /// This overload also changes the validator's own widths through SetPcLayout(lg, xs),
            /// even when the callback is null; md and sm reach only the new item. The item receives
            /// SetLayout(lg, md, sm, xs) before the callback runs, so the callback can still
            /// override its layout.
            /// </summary>
            public virtual UIContextBase.FormValidator AddFormValidatorItem(int lg, int md, int sm, int xs, Action<UIContextBase.FormValidatorItem> formvalidatorSet)
            {
                if (_formValidatorArray == null)
                {
                    _formValidatorArray = new List<UIContextBase.FormValidatorItem>();
                }
                this.SetPcLayout(lg, xs);
                if (formvalidatorSet != null)
                {
                    var formvalidator = new UIContextBase.FormValidatorItem();
                    formvalidator.SetLayout(lg, md, sm, xs);
                    formvalidatorSet.Invoke(formvalidator);
                    _formValidatorArray.Add(formvalidator);
                }
                return this;
            }
            /// <summary>
            /// Works like the four-width overload: the validator's widths change, the new item gets
            /// SetPcLayout(lg, xs), and then the callback runs.
            /// </summary>
            public virtual UIContextBase.FormValidator AddFormValidatorItem(int lg, int xs, Action<UIContextBase.FormValidatorItem> formvalidatorSet)
            {
                if (_formValidatorArray == null)
                {
                    _formValidatorArray = new List<UIContextBase.FormValidatorItem>();
                }
                this.SetPcLayout(lg, xs);
                if (formvalidatorSet != null)
                {
                    var formvalidator = new UIContextBase.FormValidatorItem();
                    formvalidator.SetPcLayout(lg, xs);
                    formvalidatorSet.Invoke(formvalidator);
                    _formValidatorArray.Add(formvalidator);
                }
                return this;
            }
            /// <summary>
            /// The new item first copies the validator's current four widths, then
            /// SetPcLayout(pclg) replaces its PC widths before the callback runs. The validator's
            /// own widths stay unchanged.
            /// </summary>
            public virtual UIContextBase.FormValidator AddFormValidatorItem(int pclg, Action<UIContextBase.FormValidatorItem> formvalidatorSet)
            {
                if (_formValidatorArray == null)
                {
                    _formValidatorArray = new List<UIContextBase.FormValidatorItem>();
                }
                if (formvalidatorSet != null)
                {
                    var formvalidator = new UIContextBase.FormValidatorItem();
                    formvalidator.SetLayout(this.LG1200, this.MD992, this.SM768, this.XS);
                    formvalidator.SetPcLayout(pclg);
                    formvalidatorSet.Invoke(formvalidator);
                    _formValidatorArray.Add(formvalidator);
                }
                return this;
            }
            /// <summary>
            /// The item keeps whatever layout its own constructor gives it, unless the callback
            /// sets one.
            /// </summary>
            public virtual UIContextBase.FormValidator AddFormValidatorItem(Action<UIContextBase.FormValidatorItem> formvalidatorSet)
            {
                if (_formValidatorArray == null)
                {
                    _formValidatorArray = new List<UIContextBase.FormValidatorItem>();
                }
                if (formvalidatorSet != null)
                {
                    var formvalidator = new UIContextBase.FormValidatorItem();
                    formvalidatorSet.Invoke(formvalidator);
                    _formValidatorArray.Add(formvalidator);
                }
                return this;
            }
            /// <summary>
            /// Guarantees a non-null result. The live list is returned, so changes the caller makes
            /// to it show up in this validator.
            /// </summary>
            public virtual IList<Lanravia.UIContextBase.FormValidatorItem> GetFormValidatorItemArray()
            {
                if (_formValidatorArray == null)
                {
                    _formValidatorArray = new List<UIContextBase.FormValidatorItem>();
                }
                return formValidatorArray;
            }
            public string Action
            {
                get
                {
                    return _Action;
                }
                private set
                {
                    _Action = value;
                }
            }
            /// <summary>
            /// Sets Controller along with the action; the single-argument overload leaves
            /// Controller as it was.
            /// </summary>
            public virtual UIContextBase.FormValidator SetAction(string controller, string action)
            {
                this.Controller = controller;
                this._Action = action;
                return this;
            }
            public virtual UIContextBase.FormValidator SetAction(string action)
            {
                this._Action = action;
                return this;
            }
            public string Parm
            {
                get
                {
                    return _Parm;
                }
                private set
                {
                    _Parm = value;
                }
            }
            /// <summary>
            /// Stores the parameter string as given and returns this instance for chaining.
            /// </summary>
            public virtual UIContextBase.FormValidator SetParm(string parm)
            {
                _Parm = parm;
                return this;
            }
            public string SuccessCode
            {
                get
                {
                    return _SuccessCode;
                }
                private set
                {
                    _SuccessCode = value;
                }
            }
            public string PostBtn
            {
                get
                {
                    return _PostBtn;
                }
                private set
                {
                    _PostBtn = value;
                }
            }
            public bool IsAsync
            {
                get
                {
                    return _IsAsync;
                }
                private set
                {
                    _IsAsync = value;
                }
            }
            public bool SetEnterClick
            {
                get
                {
                    return _SetEnterClick;
                }
                private set
                {
                    _SetEnterClick = value;
                }
            }
            public bool IsShowLoading
            {
                get
                {
                    return _IsShowLoading;
                }
                private set
                {
                    _IsShowLoading = value;
                }
            }
            public string BeforeFunction
            {
                get
                {
                    return _BeforeFunction;
                }
                private set
                {
                    _BeforeFunction = value;
                }
            }
            public string CallBackBeforeFunction
            {
                get
                {
                    return _CallBackBeforeFunction;
                }
                private set
                {
                    _CallBackBeforeFunction = value;
                }
            }
            /// <summary>
            /// Changes only IsBackgroundPost; every other post setting is left as it was.
            /// </summary>
            public virtual UIContextBase.FormValidator SetIsBackgroundPost(bool isBackgroundPost)
            {
                this.IsBackgroundPost = isBackgroundPost;
                return this;
            }
            /// <summary>
            /// Sets IsBackgroundPost, then passes the remaining arguments, url first, to another
            /// SetPostFormValidator overload. By argument types this is not the controller/action
            /// overload below, because setEnterClick would land on its string postBtn parameter.
            /// </summary>
            public virtual UIContextBase.FormValidator SetPostFormValidator(
                bool isBackgroundPost,
                string url,
                string parm,
                string successCode,
                string postBtn,
                bool setEnterClick = false,
                string callBackBeforeFunction = ""
                , string beforeFunction = "",
                bool isAsync = true,
                bool isShowLoading = true)
            {
                this.IsBackgroundPost = isBackgroundPost;
                return this.SetPostFormValidator(url, parm, successCode, postBtn, setEnterClick, callBackBeforeFunction, beforeFunction, isAsync, isShowLoading);
            }
            /// <summary>
            /// Stores every post setting in one call. A blank postBtn falls back to "#btnupdate"
            /// plus GroupName: with GroupName "Edit" it becomes "#btnupdateEdit", and with no group
            /// it is just "#btnupdate". By default setEnterClick is false, while isAsync and
            /// isShowLoading are true.
            /// </summary>
            public virtual UIContextBase.FormValidator SetPostFormValidator(string controller,
                string action,
                string parm,
                string successCode,
                string postBtn,
                bool setEnterClick = false,
                string callBackBeforeFunction = ""
                , string beforeFunction = "",
                bool isAsync = true,
                bool isShowLoading = true)
            {
                this.Controller = controller;
                this._Action = action;
                this._Parm = parm;
                this._SuccessCode = successCode;
                if (!string.IsNullOrWhiteSpace(postBtn))
                {
                    this._PostBtn = postBtn;
                }
                else
                {
                    // GroupName is read at this moment, so calling SetGroup later does not update
                    // the stored selector.
                    this._PostBtn = "#btnupdate" + this.GroupName;
                }
                this._SetEnterClick = setEnterClick;
                this._IsAsync = isAsync;
                this._IsShowLoading = isShowLoading;

                // Both function names are stored as given and default to empty strings.
                this._BeforeFunction = beforeFunction;
                this._CallBackBeforeFunction = callBackBeforeFunction;
                return this;
            }
        }
    }
}
