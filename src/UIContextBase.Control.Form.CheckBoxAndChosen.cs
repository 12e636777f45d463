using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Lanravia
{
	/// <summary>
	/// 前台UIContext
	/// </summary>
	public abstract partial class UIContextBase
    {
        #region Simple方法

        /// <summary>
        /// 简单工厂Excel上传
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.UploaderExcel SimpleUploaderExcel(string name)
        {
            // Every factory in this region builds a fresh instance on each call and passes the
            // name straight to the constructor; nothing is cached, so two calls with the same name
            // give two independent controls whose settings do not affect each other.
            return new UIContextBase.UploaderExcel(name);
        }

        /// <summary>
        /// 简单工厂Sql上传
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.UploaderSql SimpleUploaderSql(string name)
        {
            // Same pattern as the other factories here: the result carries no parameters yet, so
            // callers chain SetParam or other setters on the returned object before it is used.
            return new UIContextBase.UploaderSql(name);
        }

        /// <summary>
        /// 简单工厂CodeMirror
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.TextAreaCodeMirror SimpleTextAreaCodeMirror(string name)
        {
            return new UIContextBase.TextAreaCodeMirror(name);
        }

        /// <summary>
        /// 简单工厂Word上传
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.UploaderWordTextList SimpleUploaderWordTextList(string name)
        {
            return new UIContextBase.UploaderWordTextList(name);
        }

        /// <summary>
        /// 简单工厂Word上传
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.UploaderWord SimpleUploaderWord(string name)
        {
            return new UIContextBase.UploaderWord(name);
        }

        /// <summary>
        /// 简单工厂选择器Ajax
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.ChosenSelectAjax SimpleChosenSelectAjax(string name)
        {
            return new UIContextBase.ChosenSelectAjax(name);
        }

        /// <summary>
        /// 简单工厂图片
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.ShowImage SimpleShowImage(string name)
        {
            return new UIContextBase.ShowImage(name);
        }

        /// <summary>
        /// 链接
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.ShowLink SimpleShowLink(string name)
        {
            return new UIContextBase.ShowLink(name);
        }

        #region TreeTable

        /// <summary>
        /// TreeTable
        /// </summary>
        /// <param name="url">（"XX/XXX/getSubItem"）时，修改高亮态传入的控制器与此不同</param>
        /// <returns></returns>
        public static UIContextBase.TreeTable SimpleTreeTable(string url)
        {
            // The single-argument overload hands its value to the TreeTable constructor as the
            // url; it does not accept a separate controller name.
            return new UIContextBase.TreeTable(url);
        }

        /// <summary>
        /// TreeTable
        /// </summary>
        /// <param name="controller">单独传过来的控制器名（"XX/XXX"），自动重定向到XX/XXX/getSubItem，且修改高亮态传入的控制器与此相同</param>
        /// <param name="url">留空，使用重定向形式</param>
        /// <returns></returns>
        public static UIContextBase.TreeTable SimpleTreeTable(string controller, string url)
        {
            // Both values go to the two-argument TreeTable constructor in the order controller,
            // url; the constructor decides how an empty url is handled.
            return new UIContextBase.TreeTable(controller, url);
        }

        #endregion

        #region 微信公众号消息

        /// <summary>
        /// 微信文本域
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.WeiXinTextArea SimpleWeiXinTextArea(string name)
        {
            // The factories in this region differ only in the type they construct; each forwards
            // name unchanged and returns the new object typed as its concrete class so
            // type-specific members stay reachable without a cast.
            return new UIContextBase.WeiXinTextArea(name);
        }

        /// <summary>
        /// 微信图片上传
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.WeiXinUploaderImage SimpleWeiXinUploaderImage(string name)
        {
            return new UIContextBase.WeiXinUploaderImage(name);
        }

        /// <summary>
        /// 微信图片上传(缩略图)
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.WeiXinUploaderThumbImage SimpleWeiXinUploaderThumbImage(string name)
        {
            return new UIContextBase.WeiXinUploaderThumbImage(name);
        }

        /// <summary>
        /// 微信视频上传
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.WeiXinUploaderVideo SimpleWeiXinUploaderVideo(string name)
        {
            return new UIContextBase.WeiXinUploaderVideo(name);
        }

        /// <summary>
        /// 微信媒体语音上传
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.WeiXinUploaderVoice SimpleWeiXinUploaderVoice(string name)
        {
            return new UIContextBase.WeiXinUploaderVoice(name);
        }

        /// <summary>
        /// 微信选择图片消息
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.WeiXinSelectUploaderImage SimpleWeiXinSelectUploaderImage(string name)
        {
            return new UIContextBase.WeiXinSelectUploaderImage(name);
        }

        /// <summary>
        /// 微信选择视频消息
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.WeiXinSelectUploaderVideo SimpleWeiXinSelectUploaderVideo(string name)
        {
            return new UIContextBase.WeiXinSelectUploaderVideo(name);
        }

        /// <summary>
        /// 微信选择媒体语音消息
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.WeiXinSelectUploaderVoice SimpleWeiXinSelectUploaderVoice(string name)
        {
            return new UIContextBase.WeiXinSelectUploaderVoice(name);
        }

        /// <summary>
        /// 微信选择多媒体消息
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.WeiXinSelectUploaderMidea SimpleWeiXinSelectUploaderMidea(string name)
        {
            return new UIContextBase.WeiXinSelectUploaderMidea(name);
        }

        /// <summary>
        /// 微信选择缩略图语音消息
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.WeiXinSelectUploaderThumb SimpleWeiXinSelectUploaderThumb(string name)
        {
            return new UIContextBase.WeiXinSelectUploaderThumb(name);
        }

        /// <summary>
        /// 微信选择音乐消息
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.WeiXinSelectUploaderMusic SimpleWeiXinSelectUploaderMusic(string name)
        {
            return new UIContextBase.WeiXinSelectUploaderMusic(name);
        }

        /// <summary>
        /// 使用KindEditor修改微信图片消息里的跳转地址
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.WeiXinKindEditor SimpleWeiXinKindEditor(string name)
        {
            return new UIContextBase.WeiXinKindEditor(name);
        }

        /// <summary>
        /// 微信选择图文（素材管理->图文消息）
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.WeiXinSelectUploaderNews SimpleWeiXinSelectUploaderNews(string name)
        {
            return new UIContextBase.WeiXinSelectUploaderNews(name);
        }
        #endregion

        /// <summary>
        /// 选择并禁用其它DOM（一次只显示一项）
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.SelectCreatDisable SimpleSelectCreatDisable(string name)
        {
            // Returns the concrete SelectCreatDisable type rather than ControlBase, so chained
            // calls can use its own members before any base-typed SetParam call narrows the static
            // type.
            return new UIContextBase.SelectCreatDisable(name);
        }

        /// <summary>
        /// 简单工厂文件文本
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.UploaderFileList SimpleUploaderFileList(string name)
        {
            return new UIContextBase.UploaderFileList(name);
        }

        /// <summary>
        /// 简单工厂颜色选择
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.ColorPicker SimpleColorPicker(string name)
        {
            return new UIContextBase.ColorPicker(name);
        }

        /// <summary>
        /// 简单工厂图片文本链接
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.UploaderImageTextLink SimpleUploaderImageTextLink(string name)
        {
            return new UIContextBase.UploaderImageTextLink(name);
        }

        /// <summary>
        /// 简单工厂编辑器
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.UEditor SimpleUEditor(string name)
        {
            return new UIContextBase.UEditor(name);
        }

        /// <summary>
        /// 简单工厂字体小图标
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.IconPicker SimpleIconPicker(string name)
        {
            return new UIContextBase.IconPicker(name);
        }

        /// <summary>
        /// 简单工厂选择器List
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.ChosenListDisable SimpleChosenListDisable(string name)
        {
            return new UIContextBase.ChosenListDisable(name);
        }

        /// <summary>
        /// 简单工厂DoubleImageAndTexts
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.DoubleImageAndTexts SimpleDoubleImageAndTexts(string name)
        {
            return new UIContextBase.DoubleImageAndTexts(name);
        }

        /// <summary>
        /// 简单工厂DoubleTextList
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.DoubleTextList SimpleDoubleTextList(string name)
        {
            return new UIContextBase.DoubleTextList(name);
        }

        /// <summary>
        /// 简单工厂HexSignAppendText
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.HexSignAppendText SimpleHexSignAppendText(string name)
        {
            return new UIContextBase.HexSignAppendText(name);
        }

        /// <summary>
        /// 简单工厂KindEditorList
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.KindEditorList SimpleKindEditorList(string name)
        {
            return new UIContextBase.KindEditorList(name);
        }

        /// <summary>
        /// 简单工厂QuestionsAndAnswersEditorList
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.QuestionsAndAnswersEditorList SimpleQuestionsAndAnswersEditorList(string name)
        {
            return new UIContextBase.QuestionsAndAnswersEditorList(name);
        }

        /// <summary>
        /// 简单工厂RateMessageList
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.RateMessageList SimpleRateMessageList(string name)
        {
            return new UIContextBase.RateMessageList(name);
        }

        /// <summary>
        /// 简单工厂选择器List多选
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.SelectListCreatDisable SimpleSelectListCreatDisable(string name)
        {
            return new UIContextBase.SelectListCreatDisable(name);
        }

        /// <summary>
        /// 简单工厂SingleImageAndTexts
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.SingleImageAndTexts SimpleSingleImageAndTexts(string name)
        {
            return new UIContextBase.SingleImageAndTexts(name);
        }

        /// <summary>
        /// 简单工厂SkuTableVue
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.SkuTableVue SimpleSkuTableVue(string name)
        {
            return new UIContextBase.SkuTableVue(name);
        }

        /// <summary>
        /// 简单工厂TableRowList
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.TableRowList SimpleTableRowList(string name)
        {
            return new UIContextBase.TableRowList(name);
        }

        /// <summary>
        /// 简单工厂TableTitleValueList
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.TableTitleValueList SimpleTableTitleValueList(string name)
        {
            return new UIContextBase.TableTitleValueList(name);
        }

        /// <summary>
        /// 简单工厂TableTitleValueSelect
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.TableTitleValueSelect SimpleTableTitleValueSelect(string name)
        {
            return new UIContextBase.TableTitleValueSelect(name);
        }

        /// <summary>
        /// 简单工厂TextImageEditorList
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.TextImageEditorList SimpleTextImageEditorList(string name)
        {
            return new UIContextBase.TextImageEditorList(name);
        }

        /// <summary>
        /// 简单工厂TextTextAreaList
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.TextTextAreaList SimpleTextTextAreaList(string name)
        {
            return new UIContextBase.TextTextAreaList(name);
        }

        /// <summary>
        /// 简单工厂TitleKindEditorList
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.TitleKindEditorList SimpleTitleKindEditorList(string name)
        {
            return new UIContextBase.TitleKindEditorList(name);
        }

        /// <summary>
        /// 简单工厂UploaderExcelTextList
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.UploaderExcelTextList SimpleUploaderExcelTextList(string name)
        {
            return new UIContextBase.UploaderExcelTextList(name);
        }

        /// <summary>
        /// 简单工厂UploaderFileTextList
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.UploaderFileTextList SimpleUploaderFileTextList(string name)
        {
            return new UIContextBase.UploaderFileTextList(name);
        }

        /// <summary>
        /// 简单工厂UploaderImageText3
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.UploaderImageText3 SimpleUploaderImageText3(string name)
        {
            return new UIContextBase.UploaderImageText3(name);
        }

        /// <summary>
        /// 简单工厂UploaderImageTextArea
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.UploaderImageTextArea SimpleUploaderImageTextArea(string name)
        {
            return new UIContextBase.UploaderImageTextArea(name);
        }

        /// <summary>
        /// 简单工厂UploaderImageTextDesLink
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.UploaderImageTextDesLink SimpleUploaderImageTextDesLink(string name)
        {
            return new UIContextBase.UploaderImageTextDesLink(name);
        }

        /// <summary>
        /// 简单工厂UploaderMediaTextList
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.UploaderMediaTextList SimpleUploaderMediaTextList(string name)
        {
            return new UIContextBase.UploaderMediaTextList(name);
        }

        /// <summary>
        /// 简单工厂UploaderEotFile
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.UploaderEotFile SimpleUploaderEotFile(string name)
        {
            return new UIContextBase.UploaderEotFile(name);
        }

        /// <summary>
        /// 简单工厂UploaderSvgFile
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.UploaderSvgFile SimpleUploaderSvgFile(string name)
        {
            return new UIContextBase.UploaderSvgFile(name);
        }

        /// <summary>
        /// 简单工厂UploaderTtfFile
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.UploaderTtfFile SimpleUploaderTtfFile(string name)
        {
            return new UIContextBase.UploaderTtfFile(name);
        }

        /// <summary>
        /// 简单工厂UploaderWoff2File
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.UploaderWoff2File SimpleUploaderWoff2File(string name)
        {
            return new UIContextBase.UploaderWoff2File(name);
        }

        /// <summary>
        /// 简单工厂UploaderWoffFile
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static UIContextBase.UploaderWoffFile SimpleUploaderWoffFile(string name)
        {
            return new UIContextBase.UploaderWoffFile(name);
        }

        #endregion

        #region 不完全UIContext
        /// <summary>
        /// 百度地图
        /// </summary>
        /// <remarks> 
        //  不完全的UIContext 

        //                              【DoNetModel 对照结构】
        //  Named                   string
        //  DataType                string
        //  Comment                 string

        //  参数设置
        //  IsCanNull               bool

        //  [前台显示/隐藏]
        //  IsShowInList            bool
        //  IsShowInEdit            bool
        //  IsShowInDetail          bool
        //  IsShowInAdd             bool

        //  [只读]
        //  IsReadOnlyInEdit        bool
        //  IsReadOnlyInDetail      bool
        //  IsReadOnlyInAdd         bool

        //  [列表参数]
        //  IsCanOrderInGrid        bool
        //  IsInGridText            bool

        //  顺序序号
        //  ShowGridInOrder         string
        //  DataPriority            string
        //  DefaultValue            string
        //  Group                   string

        //  扩展控件类型
        //  DoNetControl            Enum.DoNetControl 
        //  DoNetLinkModel          Model.DoNetLinkModel

        /// </remarks> 

        public class BaiduMap : ControlBase
        {
            /// <summary>
            /// Base receives Default first; the assignment below then replaces it, so after
            /// construction doNetControl reads BaiduMap.
            /// </summary>
            public BaiduMap(string name) : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                this.doNetControl = Lanravia.Enum.DoNetControl.BaiduMap;
            }

            /// <summary>
            /// 验证提交的值
            /// </summary>
            /// <param name="value">此次值</param>
            /// <returns>检查结果。true: 通过检验。false: 未通过 </returns>
            public override bool CheckValue(string value)
            {
                // Bounds are in degrees and inclusive at both ends, because the checks below
                // reject only values strictly below the minimum or strictly above the maximum: lat
                // 90 passes, lat 90.5 fails.
                int minLat = -90; int maxLat = 90; int minLng = -180; int maxLng = 180;
                // Starts as passing, so any input that reaches the end without a failed check is
                // accepted.
                bool isOk = true;
                // Null, empty or whitespace-only input skips parsing entirely and returns true, so
                // the map value is optional at this level.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        // The submitted JSON is parsed into a BaiduMapValue; lat and lng are
                        // compared with null, so a missing coordinate is not range-checked.
                        // Example: {"lat":95,"lng":10} fails on latitude, while {"lng":-180}
                        // passes because lat is absent and -180 is on the bound.
                        Lanravia.BaiduMapValue item = JsonHelper.StringToJson<Lanravia.BaiduMapValue>(value);
                        if (item.lat != null && (item.lat < minLat || item.lat > maxLat))
                        {
                            isOk = false;
                        }
                        // Both checks run independently and only ever set false, so a value
                        // failing on both latitude and longitude gives the same result as one
                        // failing on either.
                        if (item.lng != null && (item.lng < minLng || item.lng > maxLng))
                        {
                            isOk = false;
                        }
                    }
                    catch
                    {
                        // Any exception in the try block, such as malformed JSON or reading lat
                        // from a null parse result, turns into a plain false instead of
                        // propagating to the caller.
                        isOk = false;
                    }
                }
                // Returns true for blank input or coordinates inside both ranges, false otherwise.
                return isOk;
            }

            /// <summary>
            /// 从相关控件值中获取被动值，当前为主动态。
            /// </summary>
            /// <returns>某列被动值</returns>
            public override bool UpdateValue()
            {
                // Reports success without reading or changing anything; this control has no value
                // derived from other controls.
                return true;
            }

            /// <summary>
            /// 前台赋值模拟
            /// </summary> 
            public override string JsGetValue(string formId = "")
            {
                StringBuilder sbGets = new StringBuilder();
                // Emits one entry of a JavaScript object literal, "key":element.val(), followed by
                // a newline. The key is Name with as many leading characters removed as formId
                // has; null formId counts as empty. Example: Name "form1Location", formId "form1"
                // gives "Location". The prefix is cut by length only, not matched, and a formId
                // longer than Name makes Substring throw.
                sbGets.AppendFormat("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId == null ? "" : formId).Length), GetJqueryElement());
                return sbGets.ToString();
            }

            /// <summary>
            /// 简单工厂
            /// </summary>
            /// <param name="name"></param>
            /// <returns></returns>
            public static UIContextBase.BaiduMap Simple(string name)
            {
                // Per-class factory equivalent to the constructor; returns a new unconfigured
                // instance each time.
                return new UIContextBase.BaiduMap(name);
            }
        }

        /// <summary>
        /// 复选框
        /// </summary>
        /// <remarks> 
        //  不完全的UIContext 

        //                              【DoNetModel 对照结构】
        //  Named                   string
        //  DataType                string
        //  Comment                 string

        //  参数设置
        //  IsCanNull               bool

        //  [前台显示/隐藏]
        //  IsShowInList            bool
        //  IsShowInEdit            bool
        //  IsShowInDetail          bool
        //  IsShowInAdd             bool

        //  [只读]
        //  IsReadOnlyInEdit        bool
        //  IsReadOnlyInDetail      bool
        //  IsReadOnlyInAdd         bool

        //  [列表参数]
        //  IsCanOrderInGrid        bool
        //  IsInGridText            bool

        //  顺序序号
        //  ShowGridInOrder         string
        //  DataPriority            string
        //  DefaultValue            string
        //  Group                   string

        //  扩展控件类型
        //  DoNetControl            Enum.DoNetControl 
        //  DoNetLinkModel          Model.DoNetLinkModel

        /// </remarks> 

        public class CheckBox : ControlBase
        {
            /// <summary>
            /// Follows the same two-step kind assignment as BaiduMap: base gets Default, then
            /// doNetControl is set to CheckBox.
            /// </summary>
            public CheckBox(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                this.doNetControl = Lanravia.Enum.DoNetControl.CheckBox;
            }

            /// <summary>
            /// 验证提交的值
            /// </summary>
            /// <param name="value">此次值</param>
            /// <returns>检查结果。true: 通过检验。false: 未通过 </returns>
            public override bool CheckValue(string value)
            {
                bool isOk = true;
                // Null becomes empty, then surrounding whitespace is dropped and case is folded,
                // so " TRUE " is compared as "true".
                string tempValue = (value == null ? "" : value).Trim().ToLower();
                // Only "true", "false" and empty pass after normalising; "1", "on" or "yes" fail.
                if (tempValue != "true" && tempValue != "false" && tempValue != "")
                {
                    isOk = false;
                }
                return isOk;
            }

            /// <summary>
            /// 从相关控件值中获取被动值，当前为主动态。
            /// </summary>
            /// <returns>某列被动值</returns>
            public override bool UpdateValue()
            {
                return true;
            }

            /// <summary>
            /// 前台赋值模拟
            /// </summary> 
            public override string JsGetValue(string formId = "")
            {
                // Uses .is(':checked'), so the page sends a JSON boolean for this key rather than
                // the checkbox's value attribute; the key is derived from Name and formId as in
                // BaiduMap.
                return string.Format("\"{0}\":{1}.is(':checked')" + Environment.NewLine, Name.Substring((formId == null ? "" : formId).Length), GetJqueryElement());
            }

            /// <summary>
            /// 设置插件的预设值
            /// </summary>
            /// <param name="value">预设值</param>
            /// <returns></returns>
            public override string JsSetDefaultValue(string value)
            {
                // Passes the value unchanged to the base's JsSetDefaultValues helper; what script
                // it produces is decided there.
                return base.JsSetDefaultValues(value);
            }

            /// <summary>
            /// Overrides the base selector so that both JsGetValue and any base code calling
            /// GetJqueryElement target the checkbox input of this field.
            /// </summary>
            public override string GetJqueryElement()
            {
                // Produces $("input[type=\"checkbox\"][name=\"<Name>\"]") in the page; the inner
                // quotes are backslash-escaped for the JavaScript string, and Name is concatenated
                // as it stands.
                return "$(\"input[type=\\\"checkbox\\\"][name=\\\"" + this.Name + "\\\"]\")";
            }

            /// <summary>
            /// 简单工厂
            /// </summary>
            /// <param name="name"></param>
            /// <returns></returns>
            public static UIContextBase.CheckBox Simple(string name)
            {
                // Per-class factory; returns a new CheckBox with no default value set.
                return new UIContextBase.CheckBox(name);
            }
        }

        /// <summary>
        /// 复选框
        /// </summary>
        /// <remarks> 
        //  不完全的UIContext 

        //                              【DoNetModel 对照结构】
        //  Named                   string
        //  DataType                string
        //  Comment                 string

        //  参数设置
        //  IsCanNull               bool

        //  [前台显示/隐藏]
        //  IsShowInList            bool
        //  IsShowInEdit            bool
        //  IsShowInDetail          bool
        //  IsShowInAdd             bool

        //  [只读]
        //  IsReadOnlyInEdit        bool
        //  IsReadOnlyInDetail      bool
        //  IsReadOnlyInAdd         bool

        //  [列表参数]
        //  IsCanOrderInGrid        bool
        //  IsInGridText            bool

        //  顺序序号
        //  ShowGridInOrder         string
        //  DataPriority            string
        //  DefaultValue            string
        //  Group                   string

        //  扩展控件类型
        //  DoNetControl            Enum.DoNetControl 
        //  DoNetLinkModel          Model.DoNetLinkModel

        /// </remarks> 

        public class CheckBoxList : ControlBase
        {
            /// <summary>
            /// 控件数据源工作模式
            /// </summary>
            private Lanravia.Enum.FunMode _FunMode;
            /// <summary>
            /// 控件数据源工作模式
            /// </summary>
            public Lanravia.Enum.FunMode FunMode
            {
                // Read-only to callers outside the hierarchy; only SetParam overloads and the
                // constructor change the mode.
                get { return _FunMode; }
                protected set { _FunMode = value; }
            }


            /// <summary>
            /// Starts in String mode with no Param, so until a SetParam call supplies a source,
            /// CheckValue has no list and accepts only whitespace-only input.
            /// </summary>
            public CheckBoxList(string name)
                : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                this.doNetControl = Lanravia.Enum.DoNetControl.CheckBoxList;
                // Writes the backing field directly; String is the mode CheckValue treats as
                // "Param may still need evaluating".
                this._FunMode = Lanravia.Enum.FunMode.String;
            }

            /// <summary>
            /// 设置控件参数
            /// </summary>
            /// <param name="chosenDisableList">实体键值对列表</param>
            /// <returns>对象实例</returns>
            public override ControlBase SetParam(IList<ChosenDisableModel> chosenDisableList)
            {
                // Switches to ChosenDisableList mode and drops any dictionary; Param is left as it
                // was, but CheckValue does not read it in this mode.
                this.ChosenDisableList = chosenDisableList;
                this.DictionaryList = null;
                this._FunMode = Lanravia.Enum.FunMode.ChosenDisableList;
                return this;
            }

            /// <summary>
            /// 设置控件参数
            /// </summary>
            /// <param name="dictionaryList">键值对列表</param>
            /// <returns>对象实例</returns>
            public override ControlBase SetParam(Dictionary<string, string> dictionaryList)
            {
                // Installs a dictionary and clears both the entity list and Param. CheckValue
                // itself calls this overload after evaluating Param, which is how the evaluated
                // dictionary stays on the instance and the String branch is not taken again.
                this.DictionaryList = dictionaryList;
                this.ChosenDisableList = null;
                this.Param = null;
                this._FunMode = Lanravia.Enum.FunMode.Dictionary;
                return this;
            }

            /// <summary>
            /// 设置控件参数(字符串模式)
            /// </summary>
            /// <param name="param">字符串参数</param>
            /// <returns>对象实例</returns>
            public override ControlBase SetParam(string param)
            {
                // Switches back to String mode and drops the dictionary, so the next CheckValue
                // evaluates this Param afresh; an existing ChosenDisableList is not cleared here.
                this.Param = param;
                this.DictionaryList = null;
                this._FunMode = Lanravia.Enum.FunMode.String;
                return this;
            }


            /// <summary>
            /// 验证提交的值
            /// </summary>
            /// <param name="value">此次值</param>
            /// <returns>检查结果。true: 通过检验。false: 未通过 </returns>
            public override bool CheckValue(string value)
            {
                // Starts as passing; the loops below only ever set false and stop at the first
                // rejected item.
                bool isOk = true;
                // Null or empty input fails immediately, so at least one character must be
                // submitted; whitespace-only input is not caught here and goes on to the mode
                // checks.
                if (string.IsNullOrEmpty(value))
                {
                    isOk = false;
                }
                else
                {
                    // String and Dictionary modes share one path because String mode is turned
                    // into Dictionary mode first; a mode other than the three handled here leaves
                    // isOk true.
                    if (this._FunMode == Lanravia.Enum.FunMode.String || this._FunMode == Lanravia.Enum.FunMode.Dictionary)
                    {
                        // Evaluation happens only while still in String mode and only when Param
                        // has content; a blank Param leaves DictionaryList null.
                        if (this._FunMode == Lanravia.Enum.FunMode.String && !string.IsNullOrWhiteSpace(this.Param))
                        {
                            // Param is evaluated into a Dictionary<string,string> and installed
                            // through SetParam, which sets Dictionary mode and nulls Param.
                            // Example: the first call evaluates, every later call on the same
                            // instance uses the stored dictionary directly.
                            this.SetParam(Lanravia.EvalHelper.Eval<Dictionary<string, string>>("", this.Param));
                        }
                        // With a non-empty dictionary each comma-separated item is checked; with
                        // no dictionary or an empty one the value passes only if it is whitespace,
                        // and since null and empty were rejected above, that means only strings
                        // such as "  " pass.
                        if (this.DictionaryList != null && this.DictionaryList.Count > 0)
                        {
                            // Splitting on commas keeps empty pieces, so "1,,2" yields "1", "" and
                            // "2".
                            string[] temps = value.Split(',');
                            foreach (string item in temps)
                            {
                                // Blank pieces are skipped and every other piece must be a key.
                                // Example: keys {"1","2"}: "1,,2" passes, "1,3" fails at "3" and
                                // stops.
                                if (!string.IsNullOrWhiteSpace(item) && !this.DictionaryList.ContainsKey(item))
                                {
                                    isOk = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // 数据源列表为空就没有必要提交
                            isOk = string.IsNullOrWhiteSpace(value);
                        }
                    }
                    else if (this._FunMode == Lanravia.Enum.FunMode.ChosenDisableList)
                    {
                        // Same shape as the dictionary branch, but membership is tested against
                        // the entity list; an empty or null list allows only whitespace-only
                        // input.
                        if (this.ChosenDisableList != null && this.ChosenDisableList.Count > 0)
                        {
                            string[] temps = value.Split(',');
                            foreach (string item in temps)
                            {
                                // Blank pieces from doubled or trailing commas are ignored, so
                                // "a," is checked as just "a".
                                if (!string.IsNullOrWhiteSpace(item))
                                {
                                    bool hasFind = false;
                                    // Linear search per submitted piece, so cost grows with pieces
                                    // times list length.
                                    foreach (ChosenDisableModel model in this.ChosenDisableList)
                                    {
                                        // A match must have the same Value and not be Disabled.
                                        // Example: list [{a, enabled}, {b, disabled}]: "a" passes,
                                        // "a,b" fails because "b" is only present as disabled.
                                        if (model.Value == item && !model.Disabled)
                                        {
                                            hasFind = true;
                                            break;
                                        }
                                    }
                                    // The first piece without an enabled match ends the outer loop
                                    // with false.
                                    if (!hasFind)
                                    {
                                        isOk = false;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // 数据源列表为空就没有必要提交
                            isOk = string.IsNullOrWhiteSpace(value);
                        }
                    }
                }
                // True only if every non-blank submitted piece matched the active source, or no
                // source was present and the input was whitespace.
                return isOk;
            }

            /// <summary>
            /// 从相关控件值中获取被动值，当前为主动态。
            /// </summary>
            /// <returns>某列被动值</returns>
            public override bool UpdateValue()
            {
                // No derived value to refresh; always reports success.
                return true;
            }

            /// <summary>
            /// 前台赋值模拟
            /// </summary> 
            public override string JsGetValue(string formId = "")
            {
                // Emits an entry whose value is a function expression, not a value. When run, it
                // walks checked inputs named Name, skips empty values, builds ",a,b" and drops the
                // leading comma. Example: checked values "3", "" and "5" give "3,5"; nothing
                // checked gives "".
                return "\"" + this.Name.Substring((formId == null ? "" : formId).Length) + "\":function(){" + Environment.NewLine +
                    "    var s = \"\";" + Environment.NewLine +
                    "    $(\"input[name='" + this.Name + "']:checked\").each(function(){" + Environment.NewLine +
                    "        if ($(this).val() != undefined &&$(this).val() != \"\"){" + Environment.NewLine +
                    "            s = s + \",\" +$(this).val();" + Environment.NewLine +
                    "         }" + Environment.NewLine +
                    "    });" + Environment.NewLine +
                    "    if (s != \"\")" + Environment.NewLine +
                    "    {" + Environment.NewLine +
                    "        s = s.substr(1);" + Environment.NewLine +
                    "    }" + Environment.NewLine +
                    "    return s;" + Environment.NewLine +
                    " }";
            }

            /// <summary>
            /// 设置插件的预设值
            /// </summary>
            /// <param name="value">预设值</param>
            /// <returns></returns>
            public override string JsSetDefaultValue(string value)
            {
                // Delegates unchanged to the base JsSetDefaultValues helper, like CheckBox.
                return base.JsSetDefaultValues(value);
            }

            /// <summary>
            /// Narrows the base selector to checkbox inputs; JsGetValue above uses its own
            /// name-only selector with :checked instead of this one.
            /// </summary>
            public override string GetJqueryElement()
            {
                // Same selector text as CheckBox: every checkbox sharing this Name is matched as
                // one jQuery set.
                return "$(\"input[type=\\\"checkbox\\\"][name=\\\"" + this.Name + "\\\"]\")";
            }

            /// <summary>
            /// 简单工厂
            /// </summary>
            /// <param name="name"></param>
            /// <returns></returns>
            public static UIContextBase.CheckBoxList Simple(string name)
            {
                // Per-class factory; the result is in String mode with no Param until SetParam is
                // called.
                return new UIContextBase.CheckBoxList(name);
            }
        }

        /// <summary>
        /// Checkbox tree control whose allowed values are the IDs of CheckTableList entries, taken
        /// either from an evaluated Param or from a list passed to SetParam. GetJavaScript renders
        /// those entries as a zTree with checkboxes that writes the checked IDs, comma-joined, back
        /// into this field's element.
        /// </summary>
        public class CheckBoxTableList : ControlBase
        {
            /// <summary>
            /// This enum is local to this class and separate from Lanravia.Enum.FunMode. String = 0
            /// is also the default, used until SetParam picks a source.
            /// </summary>
            public enum funMode
            {
                String = 0,
                /// <summary>
                /// Set only by SetParam(IList&lt;CheckTableList&gt;); in this mode CheckValue uses
                /// the stored list as is.
                /// </summary>
                CheckBoxTable = 1
            }
            /// <summary>
            /// 控件数据源工作模式
            /// </summary>
            private funMode _FunMode;
            /// <summary>
            /// 控件数据源工作模式
            /// </summary>
            public funMode FunMode
            {
                // Externally read-only; the constructor and the two SetParam overloads are the
                // writers shown here.
                get { return _FunMode; }
                protected set { _FunMode = value; }
            }

            /// <summary>
            /// Same two-step kind assignment as the other controls: Default to the base, then
            /// CheckBoxTableList.
            /// </summary>
            public CheckBoxTableList(string name) : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                this.doNetControl = Lanravia.Enum.DoNetControl.CheckBoxTableList;
                // Goes through the protected property setter rather than the field; both store the
                // same backing value.
                this.FunMode = funMode.String;
            }

            /// <summary>
            /// 设置数据源模式
            /// </summary>
            /// <param name="strParam">数据源表查询依据的某列</param>
            /// <returns>对象实例</returns>
            public override ControlBase SetParam(string strParam)
            {
                // Only records Param and the mode; a previously stored CheckTableList is kept, but
                // String mode makes CheckValue ignore it.
                this.Param = strParam;
                this.FunMode = funMode.String;
                return this;
            }

            /// <summary>
            /// 设置数据源模式
            /// </summary>
            /// <param name="checkTableList">数据源列表</param>
            /// <returns>对象实例</returns>
            public override ControlBase SetParam(IList<CheckTableList> checkTableList)
            {
                // Switches to the supplied list; Param is kept but not read while in CheckBoxTable
                // mode.
                this.CheckTableList = checkTableList;
                this.FunMode = funMode.CheckBoxTable;
                return this;
            }

            /// <summary>
            /// 验证提交的值
            /// </summary>
            /// <param name="value">此次值</param>
            /// <returns>检查结果。true: 通过检验。false: 未通过 </returns>
            public override bool CheckValue(string value)
            {
                // Starts as passing; only an unmatched ID or the empty-source rule sets it to
                // false.
                bool isOk = true;
                // Null or empty input fails outright; whitespace-only input continues to the
                // source checks.
                if (string.IsNullOrEmpty(value))
                {
                    isOk = false;
                }
                else
                {
                    // Stays null when in String mode with a blank Param, which sends validation to
                    // the empty-source rule.
                    IList<CheckTableList> list = null;
                    // In String mode Param is evaluated directly into the ID list.
                    if (this.FunMode == funMode.String && !string.IsNullOrWhiteSpace(this.Param))
                    {
                        // The evaluated list is held only in this local, so Param is evaluated
                        // again on every CheckValue call, unlike the dictionary controls that
                        // store their result through SetParam.
                        list = Lanravia.EvalHelper.Eval<IList<CheckTableList>>("", this.Param);
                    }
                    else if (this.FunMode == funMode.CheckBoxTable)
                    {
                        // CheckBoxTable mode uses the stored list without copying it.
                        list = this.CheckTableList;
                    }
                    // With a non-empty list each piece is checked; with a null or empty list only
                    // whitespace-only input passes.
                    if (list != null && list.Count > 0)
                    {
                        // Pieces are not trimmed, so "10, 11" produces " 11", which matches only
                        // an ID that itself starts with a space.
                        string[] temps = value.Split(',');
                        foreach (string item in temps)
                        {
                            // Empty pieces from doubled or trailing commas are skipped rather than
                            // rejected.
                            if (!string.IsNullOrWhiteSpace(item))
                            {
                                // Reset for each piece; the inner loop sets it when any entry's ID
                                // equals the piece.
                                bool existTableId = false;
                                foreach (CheckTableList ctl in list)
                                {
                                    // Compared with string ==, which is ordinal and
                                    // case-sensitive. Example: IDs "10" and "11": "10,11" passes,
                                    // "10,12" fails.
                                    if (ctl.ID == item)
                                    {
                                        existTableId = true;
                                        break;
                                    }
                                }
                                // First unknown ID stops the outer loop with false.
                                if (!existTableId)
                                {
                                    isOk = false;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // 数据源列表为空就没有必要提交
                        isOk = string.IsNullOrWhiteSpace(value);
                    }
                }
                // True when every non-blank piece is a known ID, or the source is empty and the
                // input is whitespace.
                return isOk;
            }

            /// <summary>
            /// 从相关控件值中获取被动值，当前为主动态。
            /// </summary>
            /// <returns>某列被动值</returns>
            public override bool UpdateValue()
            {
                // No derived value; always reports success.
                return true;
            }

            /// <summary>
            /// 前台赋值模拟
            /// </summary> 
            public override string JsGetValue(string formId = "")
            {
                // Reads .val() from GetJqueryElement, the same element the generated tree onCheck
                // handler fills with the comma-joined checked IDs.
                return string.Format("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId == null ? "" : formId).Length), GetJqueryElement());
            }


            /// <summary>
            /// 返回在页面中初始化插件的js方式输出
            /// </summary> 
            /// <returns>js方式输出</returns>
            private string GetJavaScript(IList<CheckTableList> strParameterList)
            {
                // Builds page script in three parts: a <Name>setting object, a <Name>treeNodes
                // array, and the zTree init call that ties them to the element with id <Name>Tree.
                // Name is used inside variable names, so it must form a valid JavaScript
                // identifier.
                StringBuilder sb = new StringBuilder();
                // Declares the settings variable named after the field, so several such controls
                // on one page each get their own variable.
                sb.AppendFormat("var {0}setting =", this.Name);
                sb.Append("{" + Environment.NewLine);
                // zTree checkbox mode; chkboxType "ps" for both Y and N makes checking or
                // unchecking a node also affect its parent and child nodes.
                sb.Append("check: {enable: true,chkStyle:\"checkbox\",chkboxType:{\"Y\":\"ps\",\"N\":\"ps\"}}" + Environment.NewLine);
                // Nodes are given as a flat array linked by id and pId; rootPId 0 marks which
                // parent value means "no parent".
                sb.Append(",data:{simpleData:{enable: true,idKey:\"id\",pIdKey: \"pId\",rootPId: 0}}" + Environment.NewLine);
                // Node icons are turned off; only checkboxes and titles are shown.
                sb.Append(",view:{showIcon:false}" + Environment.NewLine);
                // The only callback registered is onCheck, so the field value is updated on check
                // changes and not on node clicks.
                sb.Append(",callback:{onCheck:" + Environment.NewLine);
                // The handler gets the tree by id <Name>Tree, collects every checked node, skips
                // ids that are empty or equal to the text "undefined", joins the rest with commas
                // and writes the result into the field element. Example: checked ids 2 and 5 give
                // "2,5".
                sb.Append("function(event, treeId, treeNode){" + Environment.NewLine +
                    "    var s = \"\";" + Environment.NewLine +
                    "    var treeObj = $.fn.zTree.getZTreeObj(\"" + this.Name + "Tree\");" + Environment.NewLine +
                    "    var nodes = treeObj.getCheckedNodes(true);" + Environment.NewLine +
                    "    if (nodes.length>0) {" + Environment.NewLine +
                    "      for(var i=0;i<nodes.length;i++){" + Environment.NewLine +
                    "        if (nodes[i].id != \"undefined\" &&nodes[i].id != \"\"){" + Environment.NewLine +
                    "            s = s + \",\" +nodes[i].id;" + Environment.NewLine +
                    "         }" + Environment.NewLine +
                    "      };" + Environment.NewLine +
                    "    }" + Environment.NewLine +
                    "    if (s != \"\")" + Environment.NewLine +
                    "    {" + Environment.NewLine +
                    "        s = s.substr(1);" + Environment.NewLine +
                    "    }" + Environment.NewLine +
                    "    " + this.GetJqueryElement() + ".val(s);" + Environment.NewLine +
                    " }" + Environment.NewLine);
                // Closes the callback object and then the settings object; the order of these
                // closing braces must match the opening appends above.
                sb.Append("}" + Environment.NewLine);
                sb.Append("};" + Environment.NewLine);
                // Opens the node array that zTree.init receives as its third argument.
                sb.AppendFormat("var {0}treeNodes =", this.Name);
                sb.Append("[");
                // The current Value, or empty if null, is trimmed as a whole and split on commas
                // to decide which nodes start checked. Example: Value "3,7" checks the nodes with
                // ID "3" and "7"; "3, 7" would check only "3", since " 7" keeps its space.
                IList<string> selectedList = (Value == null ? "" : Value).Trim().Split(',');
                // A null list renders an empty array, so the tree initialises with no nodes.
                if (strParameterList != null)
                {
                    // Counts nodes already written so the separator logic knows whether this is
                    // the first element.
                    int current = 0;
                    foreach (Lanravia.CheckTableList item in strParameterList)
                    {
                        // A comma is written before every node except the first, avoiding a
                        // trailing comma in the array.
                        if (current > 0)
                        {
                            sb.Append(",");
                        }
                        // Kept as the JavaScript literal text, not a C# bool, because it is pasted
                        // unquoted into the node object.
                        string isChecked = "false";
                        // Exact string match against the split Value pieces; a selected ID not
                        // present in the list simply checks nothing.
                        if (selectedList.Contains(item.ID))
                        {
                            isChecked = "true";
                        }
                        // Writes one node object; the doubled braces emit literal { and }. ID,
                        // ParentId and Title pass through EncodingHelper.ControlEncode before
                        // being placed inside double quotes, checked is the bare true/false text,
                        // and open:false makes every node start collapsed.
                        sb.AppendFormat("{{id:\"{0}\",pId:\"{1}\",name:\"{2}\",checked:{3},open:false}}", new object[] { EncodingHelper.ControlEncode(item.ID), EncodingHelper.ControlEncode(item.ParentId), EncodingHelper.ControlEncode(@item.Title), isChecked });
                        // Advanced only after a node is written, so the separator rule above sees
                        // every earlier node.
                        current++;
                    }
                }
                // Closes the node array and ends the declaration statement.
                sb.Append("];" + Environment.NewLine);
                // Initialises zTree on #<Name>Tree; the onCheck handler later finds the tree under
                // this same id, so the two must stay in step.
                sb.AppendFormat("$.fn.zTree.init($(\"#{0}Tree\"), {0}setting, {0}treeNodes);" + Environment.NewLine, this.Name);

                // Returns the whole block as one script string.
                return sb.ToString();
            }


            /// <summary>
            /// 设置插件的预设值
            /// </summary>
            /// <param name="value">预设值</param>
            /// <returns>键值对集合</returns>
            public override string JsSetDefaultValue(string value)
            {
                // Delegates unchanged to the base JsSetDefaultValues helper.
                return base.JsSetDefaultValues(value);
            }


            /// <summary>
            /// 简单工厂
            /// </summary>
            /// <param name="name"></param>
            /// <returns></returns>
            public static UIContextBase.CheckBoxTableList Simple(string name)
            {
                // Per-class factory; the new control is in String mode with no Param.
                return new UIContextBase.CheckBoxTableList(name);
            }
        }

        /// <summary>
        /// 普通验证码
        /// </summary>
        /// <remarks> 
        //  不完全的UIContext 

        //                              【DoNetModel 对照结构】
        //  Named                   string
        //  DataType                string
        //  Comment                 string

        //  参数设置
        //  IsCanNull               bool

        //  [前台显示/隐藏]
        //  IsShowInList            bool
        //  IsShowInEdit            bool
        //  IsShowInDetail          bool
        //  IsShowInAdd             bool

        //  [只读]
        //  IsReadOnlyInEdit        bool
        //  IsReadOnlyInDetail      bool
        //  IsReadOnlyInAdd         bool

        //  [列表参数]
        //  IsCanOrderInGrid        bool
        //  IsInGridText            bool

        //  顺序序号
        //  ShowGridInOrder         string
        //  DataPriority            string
        //  DefaultValue            string
        //  Group                   string

        //  扩展控件类型
        //  DoNetControl            Enum.DoNetControl 
        //  DoNetLinkModel          Model.DoNetLinkModel

        /// </remarks> 

        public class CheckCode : ControlBase
        {
            /// <summary>
            /// Same two-step kind assignment: the final doNetControl is CheckCode.
            /// </summary>
            public CheckCode(string name) : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                this.doNetControl = Lanravia.Enum.DoNetControl.CheckCode;
            }

            /// <summary>
            /// 验证提交的值
            /// </summary>
            /// <param name="value">此次值</param>
            /// <returns>检查结果。true: 通过检验。false: 未通过 </returns>
            public override bool CheckValue(string value)
            {
                // Accepts every input, including null and empty; this method performs no check on
                // the submitted code.
                return true;
            }

            /// <summary>
            /// 从相关控件值中获取被动值，当前为主动态。
            /// </summary>
            /// <returns>某列被动值</returns>
            public override bool UpdateValue()
            {
                // No derived value; always reports success.
                return true;
            }

            /// <summary>
            /// 前台赋值模拟
            /// </summary> 
            public override string JsGetValue(string formId = "")
            {
                // Same .val() entry as BaiduMap and CheckBoxTableList, keyed by Name minus the
                // formId length.
                return string.Format("\"{0}\":{1}.val()" + Environment.NewLine, Name.Substring((formId == null ? "" : formId).Length), GetJqueryElement());
            }

            /// <summary>
            /// 简单工厂
            /// </summary>
            /// <param name="name"></param>
            /// <returns></returns>
            public static UIContextBase.CheckCode Simple(string name)
            {
                // Per-class factory returning a new CheckCode.
                return new UIContextBase.CheckCode(name);
            }
        }

        /// <summary>
        /// 选择器List（有序）
        /// </summary>
        /// <remarks> 
        //  不完全的UIContext 

        //                              【DoNetModel 对照结构】
        //  Named                   string
        //  DataType                string
        //  Comment                 string

        //  参数设置
        //  IsCanNull               bool

        //  [前台显示/隐藏]
        //  IsShowInList            bool
        //  IsShowInEdit            bool
        //  IsShowInDetail          bool
        //  IsShowInAdd             bool

        //  [只读]
        //  IsReadOnlyInEdit        bool
        //  IsReadOnlyInDetail      bool
        //  IsReadOnlyInAdd         bool

        //  [列表参数]
        //  IsCanOrderInGrid        bool
        //  IsInGridText            bool

        //  顺序序号
        //  ShowGridInOrder         string
        //  DataPriority            string
        //  DefaultValue            string
        //  Group                   string

        //  扩展控件类型
        //  DoNetControl            Enum.DoNetControl 
        //  DoNetLinkModel          Model.DoNetLinkModel

        /// </remarks> 

        public class ChosenList : ControlBase
        {
            /// <summary>
            /// 控件数据源工作模式
            /// </summary>
            private Lanravia.Enum.FunMode _FunMode;
            /// <summary>
            /// 控件数据源工作模式
            /// </summary>
            public Lanravia.Enum.FunMode FunMode
            {
                // Externally read-only; the constructor, the SetParam overloads and CheckValue's
                // own SetParam call change it.
                get { return _FunMode; }
                protected set { _FunMode = value; }
            }

            /// <summary>
            /// Default goes to the base, then doNetControl becomes ChosenList.
            /// </summary>
            public ChosenList(string name) : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                this.doNetControl = Lanravia.Enum.DoNetControl.ChosenList;
                // Starts in String mode, where CheckValue will evaluate Param once it is set.
                this._FunMode = Lanravia.Enum.FunMode.String;
            }

            /// <summary>
            /// 设置控件参数
            /// </summary>
            /// <param name="chosenDisableList">实体键值对列表</param>
            /// <returns>对象实例</returns>
            public override ControlBase SetParam(IList<ChosenDisableModel> chosenDisableList)
            {
                // Entity-list mode; the dictionary is dropped and Param is left untouched.
                this.ChosenDisableList = chosenDisableList;
                this.DictionaryList = null;
                this._FunMode = Lanravia.Enum.FunMode.ChosenDisableList;
                return this;
            }

            /// <summary>
            /// 设置控件参数
            /// </summary>
            /// <param name="dictionaryList">键值对列表</param>
            /// <returns>对象实例</returns>
            public override ControlBase SetParam(Dictionary<string, string> dictionaryList)
            {
                // Dictionary mode; the entity list and Param are cleared, which is also what
                // CheckValue relies on after evaluating Param.
                this.DictionaryList = dictionaryList;
                this.ChosenDisableList = null;
                this.Param = null;
                this._FunMode = Lanravia.Enum.FunMode.Dictionary;
                return this;
            }

            /// <summary>
            /// 设置控件参数(字符串模式)
            /// </summary>
            /// <param name="param">字符串参数</param>
            /// <returns>对象实例</returns>
            public override ControlBase SetParam(string param)
            {
                // String mode; the dictionary is dropped so the new Param is evaluated on the next
                // validation.
                this.Param = param;
                this.DictionaryList = null;
                this._FunMode = Lanravia.Enum.FunMode.String;
                return this;
            }

            /// <summary>
            /// 验证提交的值
            /// </summary>
            /// <param name="value">此次值</param>
            /// <returns>检查结果。true: 通过检验。false: 未通过 </returns>
            public override bool CheckValue(string value)
            {
                // Starts as passing; only the per-item loops and the empty-source rule set false.
                bool isOk = true;
                // Unlike CheckBoxList, blank input, including null and whitespace, passes here
                // without looking at any source.
                if (string.IsNullOrWhiteSpace(value))// 有序暂时支持空
                {
                    isOk = true;
                }
                else
                {
                    // String and Dictionary share one path because String is converted to
                    // Dictionary first; an unhandled mode leaves isOk true.
                    if (this._FunMode == Lanravia.Enum.FunMode.String || this._FunMode == Lanravia.Enum.FunMode.Dictionary)
                    {
                        if (this._FunMode == Lanravia.Enum.FunMode.String && !string.IsNullOrWhiteSpace(this.Param))
                        {
                            // Evaluates Param into a dictionary and stores it through SetParam,
                            // which switches to Dictionary mode and nulls Param, so evaluation
                            // happens once per instance.
                            this.SetParam(Lanravia.EvalHelper.Eval<Dictionary<string, string>>("", this.Param));
                        }
                        // A null or empty dictionary leaves only whitespace input acceptable, and
                        // whitespace was already accepted above, so any other value fails here.
                        if (this.DictionaryList != null && this.DictionaryList.Count > 0)
                        {
                            // Pieces are split on commas and checked as in CheckBoxList: blank
                            // pieces are skipped, the rest must be keys. Order of pieces does not
                            // matter for validation.
                            string[] temps = value.Split(',');
                            foreach (string item in temps)
                            {
                                if (!string.IsNullOrWhiteSpace(item) && !this.DictionaryList.ContainsKey(item))
                                {
                                    isOk = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // 数据源列表为空就没有必要提交
                            isOk = string.IsNullOrWhiteSpace(value);
                        }
                    }
                    else if (this._FunMode == Lanravia.Enum.FunMode.ChosenDisableList)
                    {
                        // Same entity-list rule as CheckBoxList: each non-blank piece must match
                        // the Value of an entry that is not Disabled.
                        if (this.ChosenDisableList != null && this.ChosenDisableList.Count > 0)
                        {
                            string[] temps = value.Split(',');
                            foreach (string item in temps)
                            {
                                if (!string.IsNullOrWhiteSpace(item))
                                {
                                    // Reset per piece; a Disabled entry with a matching Value does
                                    // not count as found.
                                    bool hasFind = false;
                                    foreach (ChosenDisableModel model in this.ChosenDisableList)
                                    {
                                        if (model.Value == item && !model.Disabled)
                                        {
                                            hasFind = true;
                                            break;
                                        }
                                    }
                                    if (!hasFind)
                                    {
                                        isOk = false;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // 数据源列表为空就没有必要提交
                            isOk = string.IsNullOrWhiteSpace(value);
                        }
                    }
                }
                // True for blank input or when every non-blank piece is found in the active
                // source.
                return isOk;
            }

            /// <summary>
            /// 从相关控件值中获取被动值，当前为主动态。
            /// </summary>
            /// <returns>某列被动值</returns>
            public override bool UpdateValue()
            {
                // No derived value; always reports success.
                return true;
            }

            /// <summary>
            /// 前台赋值模拟
            /// </summary> 
            public override string JsGetValue(string formId = "")
            {
                // Emits a function that collects the selected options, pairs each value with
                // parseInt of its 'selectedIndex' attribute, sorts by that number ascending and
                // joins the values with commas. Example: A with selectedIndex 2 and B with 1 give
                // "B,A". This code only reads that attribute and does not set it; the script uses
                // const and arrow functions, so the browser must run ES2015.
                return new StringBuilder().AppendFormat("\"{0}\":function()", Name.Substring((formId == null ? "" : formId).Length))
                        .Append("{")
                            .AppendFormat("const selectedOptions = {0}.find(\"option:selected\").map(function()", GetJqueryElement())
                            .Append("{")
                                .Append("return {")
                                    .Append("value: $(this).val(),")
                                    .Append("index: parseInt($(this).attr('selectedIndex'))")
                                .Append("};")
                            .Append("}).get();")
                            .Append("selectedOptions.sort((a, b) => a.index - b.index);")
                            .Append("return selectedOptions.map(item => item.value).join(',');")
                        .Append("}")
                    .ToString();
            }

            /// <summary>
            /// 设置插件的预设值
            /// </summary>
            /// <param name="value">预设值</param>
            /// <returns>键值对集合</returns>
            public override string JsSetDefaultValue(string value)
            {
                // Delegates unchanged to the base JsSetDefaultValues helper.
                return base.JsSetDefaultValues(value);
            }

            /// <summary>
            /// 简单工厂
            /// </summary>
            /// <param name="name"></param>
            /// <returns></returns>
            public static UIContextBase.ChosenList Simple(string name)
            {
                // Per-class factory; the result is in String mode with no Param.
                return new UIContextBase.ChosenList(name);
            }
        }

        /// <summary>
        /// 选择器List（有序）
        /// </summary>
        /// <remarks> 
        //  不完全的UIContext 

        //                              【DoNetModel 对照结构】
        //  Named                   string
        //  DataType                string
        //  Comment                 string

        //  参数设置
        //  IsCanNull               bool

        //  [前台显示/隐藏]
        //  IsShowInList            bool
        //  IsShowInEdit            bool
        //  IsShowInDetail          bool
        //  IsShowInAdd             bool

        //  [只读]
        //  IsReadOnlyInEdit        bool
        //  IsReadOnlyInDetail      bool
        //  IsReadOnlyInAdd         bool

        //  [列表参数]
        //  IsCanOrderInGrid        bool
        //  IsInGridText            bool

        //  顺序序号
        //  ShowGridInOrder         string
        //  DataPriority            string
        //  DefaultValue            string
        //  Group                   string

        //  扩展控件类型
        //  DoNetControl            Enum.DoNetControl 
        //  DoNetLinkModel          Model.DoNetLinkModel

        /// </remarks> 

        public class ChosenListAjax : ControlBase
        {
            /// <summary>
            /// 控件数据源工作模式
            /// </summary>
            private Lanravia.Enum.FunMode _FunMode;
            /// <summary>
            /// 控件数据源工作模式
            /// </summary>
            public Lanravia.Enum.FunMode FunMode
            {
                // Externally read-only mode; only the constructor and SetParam overloads write it
                // in this class.
                get { return _FunMode; }
                protected set { _FunMode = value; }
            }

            /// <summary>
            /// Default goes to the base, then doNetControl becomes ChosenListAjax.
            /// </summary>
            public ChosenListAjax(string name) : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                this.doNetControl = Lanravia.Enum.DoNetControl.ChosenListAjax;
                // Starts in String mode, where CheckValue resolves a helper type from Param.
                this._FunMode = Lanravia.Enum.FunMode.String;
            }

            /// <summary>
            /// 设置控件参数
            /// </summary>
            /// <param name="chosenDisableList">实体键值对列表</param>
            /// <returns>对象实例</returns>
            public override ControlBase SetParam(IList<ChosenDisableModel> chosenDisableList)
            {
                // Entity-list mode; the dictionary is dropped and Param is kept but not read in
                // this mode.
                this.ChosenDisableList = chosenDisableList;
                this.DictionaryList = null;
                this._FunMode = Lanravia.Enum.FunMode.ChosenDisableList;
                return this;
            }

            /// <summary>
            /// 设置控件参数
            /// </summary>
            /// <param name="dictionaryList">键值对列表</param>
            /// <returns>对象实例</returns>
            public override ControlBase SetParam(Dictionary<string, string> dictionaryList)
            {
                // Dictionary mode; the entity list and Param are cleared.
                this.DictionaryList = dictionaryList;
                this.ChosenDisableList = null;
                this.Param = null;
                this._FunMode = Lanravia.Enum.FunMode.Dictionary;
                return this;
            }

            /// <summary>
            /// 设置控件参数(字符串模式)
            /// </summary>
            /// <param name="param">字符串参数</param>
            /// <returns>对象实例</returns>
            public override ControlBase SetParam(string param)
            {
                // String mode; Param here is parsed into a helper type and its API parameters, not
                // evaluated into a dictionary.
                this.Param = param;
                this.DictionaryList = null;
                this._FunMode = Lanravia.Enum.FunMode.String;
                return this;
            }

            /// <summary>
            /// 验证提交的值
            /// </summary>
            /// <param name="value">此次值</param>
            /// <returns>检查结果。true: 通过检验。false: 未通过 </returns>
            public override bool CheckValue(string value) {
                // Starts as passing; the mode branches below decide otherwise.
                bool isOk = true;
                // Only null or empty is accepted up front here; whitespace-only input continues
                // into the mode checks.
                if (string.IsNullOrEmpty(value))// 有序暂时支持空
                {
                    isOk = true;
                }
                else
                {
                    // String mode never converts to a dictionary in this class, so every
                    // validation goes through a newly created helper.
                    if (this._FunMode == Lanravia.Enum.FunMode.String)
                    {
                        // Param is split by IChosenSelectAjaxHelper.GetTypeAndParam into a pair
                        // whose Key names the helper type and whose Value holds the parameters
                        // passed to it.
                        var strModelApi = IChosenSelectAjaxHelper.GetTypeAndParam(this.Param);
                        // The type is looked up by AssemblyHelper.GetAssemblyType and instantiated
                        // with its parameterless constructor via Activator.CreateInstance; the
                        // cast requires it to implement IChosenSelectAjaxHelper, otherwise an
                        // InvalidCastException is thrown.
                        IChosenSelectAjaxHelper helper = (IChosenSelectAjaxHelper)Activator.CreateInstance(AssemblyHelper.GetAssemblyType(strModelApi.Key));

                        // A null helper rejects the value.
                        if(helper == null)
                        {
                            isOk = false;
                            // IChosenHandler参数错误
                        }
                        else
                        {
                            // Parameters must be given to the helper before HasItems is asked,
                            // since HasItems runs on the configured helper.
                            helper.SetApiParams(strModelApi.Value);
                            // The helper alone decides whether the whole submitted string, commas
                            // included, is acceptable; no splitting happens on this side.
                            isOk = helper.HasItems(value);
                        }
                    }
                    else if (this._FunMode == Lanravia.Enum.FunMode.Dictionary)
                    {
                        // Plain dictionary check: blank pieces skipped, every other piece must be
                        // a key; with no dictionary only whitespace input passes.
                        if (this.DictionaryList != null && this.DictionaryList.Count > 0)
                        {
                            // Split on commas without trimming, so spaces around a key make the
                            // piece not match.
                            string[] temps = value.Split(',');
                            foreach (string item in temps)
                            {
                                if (!string.IsNullOrWhiteSpace(item) && !this.DictionaryList.ContainsKey(item))
                                {
                                    isOk = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // 数据源列表为空就没有必要提交
                            isOk = string.IsNullOrWhiteSpace(value);
                        }
                    }
                    else if (this._FunMode == Lanravia.Enum.FunMode.ChosenDisableList)
                    {
                        // Entity-list check identical to ChosenList: each non-blank piece must
                        // match an enabled entry's Value.
                        if (this.ChosenDisableList != null && this.ChosenDisableList.Count > 0)
                        {
                            string[] temps = value.Split(',');
                            foreach (string item in temps)
                            {
                                if (!string.IsNullOrWhiteSpace(item))
                                {
                                    // Reset per piece; stays false when only Disabled entries
                                    // carry the value.
                                    bool hasFind = false;
                                    foreach (ChosenDisableModel model in this.ChosenDisableList)
                                    {
                                        if (model.Value == item && !model.Disabled)
                                        {
                                            hasFind = true;
                                            break;
                                        }
                                    }
                                    if (!hasFind)
                                    {
                                        isOk = false;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // 数据源列表为空就没有必要提交
                            isOk = string.IsNullOrWhiteSpace(value);
                        }
                    }
                }
                // Result of whichever branch ran; an unhandled mode leaves it true.
                return isOk;
            }

            /// <summary>
            /// 从相关控件值中获取被动值，当前为主动态。
            /// </summary>
            /// <returns>某列被动值</returns>
            public override bool UpdateValue()
            {
                // No derived value; always reports success.
                return true;
            }

            /// <summary>
            /// 前台赋值模拟
            /// </summary> 
            public override string JsGetValue(string formId = "")
            {
                // Same ordered-selection function as ChosenList: selected option values sorted by
                // their selectedIndex attribute and comma-joined.
                return new StringBuilder().AppendFormat("\"{0}\":function()", Name.Substring((formId == null ? "" : formId).Length))
                        .Append("{")
                            .AppendFormat("const selectedOptions = {0}.find(\"option:selected\").map(function()", GetJqueryElement())
                            .Append("{")
                                .Append("return {")
                                    .Append("value: $(this).val(),")
                                    .Append("index: parseInt($(this).attr('selectedIndex'))")
                                .Append("};")
                            .Append("}).get();")
                            .Append("selectedOptions.sort((a, b) => a.index - b.index);")
                            .Append("return selectedOptions.map(item => item.value).join(',');")
                        .Append("}")
                    .ToString();
            }

            /// <summary>
            /// 设置插件的预设值
            /// </summary>
            /// <param name="value">预设值</param>
            /// <returns>键值对集合</returns>
            public override string JsSetDefaultValue(string value)
            {
                // Delegates unchanged to the base JsSetDefaultValues helper.
                return base.JsSetDefaultValues(value);
            }

            /// <summary>
            /// 简单工厂
            /// </summary>
            /// <param name="name"></param>
            /// <returns></returns>
            public static UIContextBase.ChosenListAjax Simple(string name)
            {
                // Per-class factory; the result still needs SetParam before any non-empty value
                // can pass.
                return new UIContextBase.ChosenListAjax(name);
            }
        }

        /// <summary>
        /// 选择器（无序）
        /// </summary>
        /// <remarks> 
        //  不完全的UIContext 

        //                              【DoNetModel 对照结构】
        //  Named                   string
        //  DataType                string
        //  Comment                 string

        //  参数设置
        //  IsCanNull               bool

        //  [前台显示/隐藏]
        //  IsShowInList            bool
        //  IsShowInEdit            bool
        //  IsShowInDetail          bool
        //  IsShowInAdd             bool

        //  [只读]
        //  IsReadOnlyInEdit        bool
        //  IsReadOnlyInDetail      bool
        //  IsReadOnlyInAdd         bool

        //  [列表参数]
        //  IsCanOrderInGrid        bool
        //  IsInGridText            bool

        //  顺序序号
        //  ShowGridInOrder         string
        //  DataPriority            string
        //  DefaultValue            string
        //  Group                   string

        //  扩展控件类型
        //  DoNetControl            Enum.DoNetControl 
        //  DoNetLinkModel          Model.DoNetLinkModel

        /// </remarks> 

        public partial class ChosenSelect : ControlBase
        {
            /// <summary>
            /// 控件数据源工作模式
            /// </summary>
            private Lanravia.Enum.FunMode _FunMode;
            /// <summary>
            /// 控件数据源工作模式
            /// </summary>
            public Lanravia.Enum.FunMode FunMode
            {
                // Externally read-only mode, written by the constructor, the SetParam overloads
                // and CheckValue's own SetParam call.
                get { return _FunMode; }
                protected set { _FunMode = value; }
            }

            /// <summary>
            /// Default goes to the base, then doNetControl becomes ChosenSelect.
            /// </summary>
            public ChosenSelect(string name) : base(name, Lanravia.Enum.DoNetControl.Default)
            {
                this.doNetControl = Lanravia.Enum.DoNetControl.ChosenSelect;
                // Starts in String mode through the protected setter.
                this.FunMode = Lanravia.Enum.FunMode.String;
            }

            /// <summary>
            /// 设置控件参数
            /// </summary>
            /// <param name="chosenDisableList">实体键值对列表</param>
            /// <returns>对象实例</returns>
            public override ControlBase SetParam(IList<ChosenDisableModel> chosenDisableList)
            {
                // Entity-list mode; the dictionary is dropped.
                this.ChosenDisableList = chosenDisableList;
                this.DictionaryList = null;
                this.FunMode = Lanravia.Enum.FunMode.ChosenDisableList;
                return this;
            }

            /// <summary>
            /// 设置控件参数
            /// </summary>
            /// <param name="dictionaryList">键值对列表</param>
            /// <returns>对象实例</returns>
            public override ControlBase SetParam(Dictionary<string, string> dictionaryList)
            {
                // Dictionary mode; the entity list and Param are cleared, which CheckValue depends
                // on after evaluating Param.
                this.DictionaryList = dictionaryList;
                this.ChosenDisableList = null;
                this.Param = null;
                this.FunMode = Lanravia.Enum.FunMode.Dictionary;
                return this;
            }

            /// <summary>
            /// 设置控件参数(字符串模式)
            /// </summary>
            /// <param name="param">字符串参数</param>
            /// <returns>对象实例</returns>
            public override ControlBase SetParam(string param)
            {
                // String mode; the dictionary is dropped so the next validation evaluates this
                // Param.
                this.Param = param;
                this.DictionaryList = null;
                this.FunMode = Lanravia.Enum.FunMode.String;
                return this;
            }

            /// <summary>
            /// 验证提交的值
            /// </summary>
            /// <param name="value">此次值</param>
            /// <returns>检查结果。true: 通过检验。false: 未通过 </returns>
            public override bool CheckValue(string value)
            {
                // Unlike the list controls, starts as failing, so a value passes only when a
                // branch explicitly accepts it; an unhandled mode rejects every non-blank value
                // other than "0".
                bool isOk = false;
                // Null, empty, whitespace and the exact string "0" all count as no selection and
                // pass. Example: "0" passes even if no key "0" exists; " 0" with a space does not
                // match this test and is checked against the source.
                if (string.IsNullOrWhiteSpace(value) || value == "0")
                {
                    isOk = true;
                }
                else
                {
                    // String mode is turned into Dictionary mode first, so both share the key
                    // lookup below.
                    if (this.FunMode == Lanravia.Enum.FunMode.String || this.FunMode == Lanravia.Enum.FunMode.Dictionary)
                    {
                        if (this.FunMode == Lanravia.Enum.FunMode.String && !string.IsNullOrWhiteSpace(this.Param))
                        {
                            // Evaluates Param once and stores the dictionary through SetParam,
                            // switching to Dictionary mode for later calls.
                            this.SetParam(Lanravia.EvalHelper.Eval<Dictionary<string, string>>("", this.Param));
                        }
                        // With no dictionary or an empty one, the fallback re-tests blank or "0";
                        // since those were handled above, every value reaching it fails.
                        if (this.DictionaryList != null && this.DictionaryList.Count > 0)
                        {
                            // A single selection is expected: the whole value must be one key with
                            // no splitting. Example: keys {"1","2"}: "2" passes, "1,2" fails
                            // unless "1,2" is itself a key.
                            isOk = this.DictionaryList.ContainsKey(value);
                        }
                        else
                        {
                            // 数据源列表为空就没有必要提交
                            isOk = string.IsNullOrWhiteSpace(value) || value == "0";
                        }
                    }
                    else if (this.FunMode == Lanravia.Enum.FunMode.ChosenDisableList)
                    {
                        // With no entity list or an empty one, the same blank-or-"0" fallback
                        // applies and rejects every value that reaches it.
                        if (this.ChosenDisableList != null && this.ChosenDisableList.Count > 0)
                        {
                            // Scans until an acceptable entry is found; with none, isOk keeps its
                            // initial false.
                            foreach (ChosenDisableModel model in this.ChosenDisableList)
                            {
                                // An enabled entry with the same Value accepts the input even if
                                // an earlier entry with that Value is Disabled. Example: [{x,
                                // disabled}, {x, enabled}] accepts "x".
                                if (!model.Disabled && model.Value == value)
                                {
                                    isOk = true;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // 数据源列表为空就没有必要提交
                            isOk = string.IsNullOrWhiteSpace(value) || value == "0";
                        }
                    }
                }
                // True for blank, "0" or a value found in the active source; false otherwise.
                return isOk;
            }

            /// <summary>
            /// 从相关控件值中获取被动值，当前为主动态。
            /// </summary>
            /// <returns>某列被动值</returns>
            public override bool UpdateValue()
            {
                // No derived value; always reports success.
                return true;
            }

            /// <summary>
            /// 前台赋值模拟
            /// </summary> 
            public override string JsGetValue(string formId = "")
            {
                // Emits element.find("option:selected").val(), which gives the first selected
                // option's value, keyed by Name with the formId length cut off.
                return string.Format("\"{0}\":{1}.find(\"option:selected\").val()" + Environment.NewLine, Name.Substring((formId == null ? "" : formId).Length), GetJqueryElement());
            }
        }
        #endregion


    }
}
