/*
 * Static factories create form-control objects from a DoNetControl kind and a field name, and a
 * reverse step casts a general ControlBase to the nested class that its stored kind names.
 * Builder(kind, name) picks the matching Simple* factory and falls back to a plain ControlBase.
 * The longer Builder overloads call it first, then pass the new control through a fixed chain of
 * setters: value, title, CSS class, maximum length, parameter, read-only and disabled.
 * ToChildControl reads the kind held by an existing control and returns it cast to that class,
 * typed as object. Both switches key on DoNetControl values, so a new control kind needs a case in
 * each.
 */
using System.Collections.Generic;
using Lanravia.BLL;
using Lanravia.Enum;

#region UIContextBase 基 UI  上下 

namespace Lanravia
{
    /*
     * 作用： 可以快速构建DoNet控件 
     * **/
    public abstract partial class UIContextBase
    {
        #region   将  控制器 转换为 DoNet 控制器   ToChildControl(ControlBase c)
        /// <summary>
        /// 将  控制器 转换为 DoNet 控制器
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static object ToChildControl(ControlBase c)
        {
            // Declared as object so that each case's differently typed cast, and the uncast
            // control from the default case, can go into one variable.
            object obj;
            // Dispatch uses the kind value stored on the control, not its runtime class, so the
            // two must agree for the cast below to succeed. A null c throws NullReferenceException
            // here, when doNetControl is read, before any case runs.
            switch (c.doNetControl)
            {
                // Each case applies an explicit cast to the nested class with the same name as the
                // enum value. If the object cannot be converted to that class, the cast fails at
                // run time and no result is returned.
                case DoNetControl.CheckBox:
                    // Example: a control whose doNetControl is CheckBox is cast to
                    // UIContextBase.CheckBox. Because obj is an object, the caller still receives
                    // an object and must test or cast it again to reach CheckBox members.
                    obj = (UIContextBase.CheckBox) c;
                    break;
                case DoNetControl.CheckBoxList:
                    obj = (UIContextBase.CheckBoxList) c;
                    break;
                case DoNetControl.CheckBoxTableList:
                    obj = (UIContextBase.CheckBoxTableList) c;
                    break;
                case DoNetControl.DateBox:
                    obj = (UIContextBase.DateBox) c;
                    break;
                case DoNetControl.DropDownList:
                    obj = (UIContextBase.DropDownList) c;
                    break;
                case DoNetControl.FloatBox:
                    obj = (UIContextBase.FloatBox) c;
                    break;
                case DoNetControl.IntBox:
                    obj = (UIContextBase.IntBox) c;
                    break;
                case DoNetControl.KindEditor:
                    obj = (UIContextBase.KindEditor) c;
                    break;
                case DoNetControl.PassWord:
                    obj = (UIContextBase.PassWord) c;
                    break;
                case DoNetControl.TextArea:
                    obj = (UIContextBase.TextArea) c;
                    break;
                case DoNetControl.TextAreaEval:
                    obj = (UIContextBase.TextAreaEval) c;
                    break;
                case DoNetControl.TextBox:
                    obj = (UIContextBase.TextBox) c;
                    break;
                case DoNetControl.DateTimeBox:
                    obj = (UIContextBase.DateTimeBox) c;
                    break;
                // Each uploader kind has a case and a class of its own, so no two upload kinds are
                // merged into one type by this method.
                case DoNetControl.UploaderFile:
                    obj = (UIContextBase.UploaderFile) c;
                    break;
                case DoNetControl.UploaderFlash:
                    obj = (UIContextBase.UploaderFlash) c;
                    break;
                case DoNetControl.UploaderImage:
                    obj = (UIContextBase.UploaderImage) c;
                    break;
                case DoNetControl.UploaderImageList:
                    obj = (UIContextBase.UploaderImageList) c;
                    break;
                case DoNetControl.UploaderImageText:
                    obj = (UIContextBase.UploaderImageText) c;
                    break;
                case DoNetControl.UploaderJar:
                    obj = (UIContextBase.UploaderJar) c;
                    break;
                case DoNetControl.UploaderAPK:
                    obj = (UIContextBase.UploaderAPK) c;
                    break;
                case DoNetControl.UploaderFavicon:
                    obj = (UIContextBase.UploaderFavicon) c;
                    break;
                case DoNetControl.UploaderMedia:
                    obj = (UIContextBase.UploaderMedia) c;
                    break;
                case DoNetControl.ChosenSelect:
                    obj = (UIContextBase.ChosenSelect) c;
                    break;
                case DoNetControl.ChosenList:
                    obj = (UIContextBase.ChosenList) c;
                    break;
                case DoNetControl.ChosenSelectDisable:
                    obj = (UIContextBase.ChosenSelectDisable) c;
                    break;
                case DoNetControl.Literal:
                    obj = (UIContextBase.Literal) c;
                    break;
                case DoNetControl.BaiduMap:
                    obj = (UIContextBase.BaiduMap) c;
                    break;
                case DoNetControl.WaterMarkList:
                    obj = (UIContextBase.WaterMarkList) c;
                    break;
                case DoNetControl.CheckCode:
                    obj = (UIContextBase.CheckCode) c;
                    break;
                case DoNetControl.ChosenListAjax:
                    obj = (UIContextBase.ChosenListAjax) c;
                    break;
                case DoNetControl.RadioList:
                    obj = (UIContextBase.RadioList) c;
                    break;
                case DoNetControl.UploaderPDF:
                    obj = (UIContextBase.UploaderPDF) c;
                    break;
                case DoNetControl.UploaderImageText2:
                    obj = (UIContextBase.UploaderImageText2) c;
                    break;
                case DoNetControl.UploaderVideoList:
                    obj = (UIContextBase.UploaderVideoList) c;
                    break;
                case DoNetControl.Switch:
                    obj = (UIContextBase.Switch) c;
                    break;
                case DoNetControl.UploaderPDFTextList:
                    obj = (UIContextBase.UploaderPDFTextList) c;
                    break;
                case DoNetControl.YearBox:
                    obj = (UIContextBase.YearBox) c;
                    break;
                case DoNetControl.YearMonthBox:
                    obj = (UIContextBase.YearMonthBox) c;
                    break;
                case DoNetControl.UploaderExcel:
                    obj = (UIContextBase.UploaderExcel) c;
                    break;
                case DoNetControl.UploaderSql:
                    obj = (UIContextBase.UploaderSql) c;
                    break;
                case DoNetControl.TextAreaCodeMirror:
                    obj = (UIContextBase.TextAreaCodeMirror) c;
                    break;
                case DoNetControl.UploaderWordTextList:
                    obj = (UIContextBase.UploaderWordTextList) c;
                    break;
                case DoNetControl.UploaderWord:
                    obj = (UIContextBase.UploaderWord) c;
                    break;
                case DoNetControl.ChosenSelectAjax:
                    obj = (UIContextBase.ChosenSelectAjax) c;
                    break;
                case DoNetControl.ShowImage:
                    obj = (UIContextBase.ShowImage) c;
                    break;
                case DoNetControl.ShowLink:
                    obj = (UIContextBase.ShowLink) c;
                    break;
                // The WeiXin kinds follow the same one-kind-to-one-class rule as the rest,
                // including the select uploaders and the WeiXin editor and text area.
                case DoNetControl.WeiXinTextArea:
                    obj = (UIContextBase.WeiXinTextArea) c;
                    break;
                case DoNetControl.WeiXinUploaderImage:
                    obj = (UIContextBase.WeiXinUploaderImage) c;
                    break;
                case DoNetControl.WeiXinUploaderThumbImage:
                    obj = (UIContextBase.WeiXinUploaderThumbImage) c;
                    break;
                case DoNetControl.WeiXinUploaderVideo:
                    obj = (UIContextBase.WeiXinUploaderVideo) c;
                    break;
                case DoNetControl.WeiXinUploaderVoice:
                    obj = (UIContextBase.WeiXinUploaderVoice) c;
                    break;
                 case DoNetControl.WeiXinSelectUploaderImage:
                         obj = (UIContextBase.WeiXinSelectUploaderImage) c;
                            break;
               case DoNetControl.WeiXinSelectUploaderVideo:
                    obj = (UIContextBase.WeiXinSelectUploaderVideo) c;
                      break;
                case DoNetControl.WeiXinSelectUploaderVoice:
                        obj = (UIContextBase.WeiXinSelectUploaderVoice) c;
                      break;
                case DoNetControl.WeiXinSelectUploaderMidea:
                    obj = (UIContextBase.WeiXinSelectUploaderMidea) c;
                      break;
                case DoNetControl.WeiXinSelectUploaderThumb:
                        obj = (UIContextBase.WeiXinSelectUploaderThumb) c;
                      break;
                case DoNetControl.WeiXinSelectUploaderMusic:
                            obj = (UIContextBase.WeiXinSelectUploaderMusic) c;
                        break;
                case DoNetControl.WeiXinKindEditor:
                            obj = (UIContextBase.WeiXinKindEditor) c;
                        break;
                case DoNetControl.WeiXinSelectUploaderNews:
                            obj = (UIContextBase.WeiXinSelectUploaderNews) c;
                        break;
                case DoNetControl.SelectCreatDisable:
                obj = (UIContextBase.SelectCreatDisable)c;
                break;
                    case DoNetControl.UploaderFileList:
                    obj = (UIContextBase.UploaderFileList) c;
                    break;
                    case DoNetControl.ColorPicker:
                    obj = (UIContextBase.ColorPicker) c;
                    break;
                    case DoNetControl.UploaderImageTextLink:
                        obj = (UIContextBase.UploaderImageTextLink) c;
                        break;
                    case DoNetControl.UEditor:
                        obj = (UIContextBase.UEditor) c;
                        break;
                    case DoNetControl.TextImageEditorList:
                        obj = (UIContextBase.TextImageEditorList) c;
                        break;
                    case DoNetControl.KindEditorList:
                        obj = (UIContextBase.KindEditorList) c;
                        break;
                    case DoNetControl.ChosenListDisable:
                        obj = (UIContextBase.ChosenListDisable) c;
                        break;
                    case DoNetControl.QuestionsAndAnswersEditorList:
                        obj = (UIContextBase.QuestionsAndAnswersEditorList) c;
                        break;
                    case DoNetControl.IconPicker:
                        obj=(UIContextBase.IconPicker)c;
                        break;
                    case DoNetControl.DoubleTextList:
                        obj = (UIContextBase.DoubleTextList) c;
                        break;
                    case DoNetControl.RateMessageList:
                        obj = (UIContextBase.RateMessageList) c;
                        break;
                    case DoNetControl.SkuTableVue:
                        obj = (UIContextBase.SkuTableVue) c;
                        break;
                    // The five font-file uploader kinds (woff, woff2, eot, ttf, svg) each cast to
                    // their own class. Builder's font region builds each of them through a
                    // separate factory.
                    case DoNetControl.UploaderWoffFile:
                        obj = (UIContextBase.UploaderWoffFile) c;
                        break;
                    case DoNetControl.UploaderWoff2File:
                        obj = (UIContextBase.UploaderWoff2File) c;
                        break;
                    case DoNetControl.UploaderEotFile:
                        obj = (UIContextBase.UploaderEotFile) c;
                        break;
                    case DoNetControl.UploaderTtfFile:
                        obj = (UIContextBase.UploaderTtfFile) c;
                        break;
                    case DoNetControl.UploaderSvgFile:
                        obj = (UIContextBase.UploaderSvgFile) c;
                        break;
                    case DoNetControl.UploaderImageTextDesLink:
                        obj = (UIContextBase.UploaderImageTextDesLink) c;
                        break;
                    case DoNetControl.TableTitleValueSelect:
                        obj = (UIContextBase.TableTitleValueSelect) c;
                        break;
                    case DoNetControl.TableTitleValueList:
                        obj = (UIContextBase.TableTitleValueList) c;
                        break;
                    case DoNetControl.TitleKindEditorList:
                        obj = (UIContextBase.TitleKindEditorList) c;
                        break;
                    case DoNetControl.UploaderImageText3:
                        obj = (UIContextBase.UploaderImageText3) c;
                        break;
                    case DoNetControl.TextTextAreaList:
                        obj = (UIContextBase.TextTextAreaList) c;
                        break;
                    case DoNetControl.UploaderFileTextList:
                        obj = (UIContextBase.UploaderFileTextList) c;
                        break;
                    case DoNetControl.UploaderExcelTextList:
                        obj = (UIContextBase.UploaderExcelTextList) c;
                        break;
                    case DoNetControl.UploaderMediaTextList:
                        obj = (UIContextBase.UploaderMediaTextList) c;
                        break;
                    case DoNetControl.TableRowList:
                        obj = (UIContextBase.TableRowList) c;
                        break;
                     case DoNetControl.SelectListCreatDisable:
                         obj=(UIContextBase.SelectListCreatDisable) c;
                         break;
                    case DoNetControl.HexSignAppendText:
                        obj = (UIContextBase.HexSignAppendText) c;
                        break;
                    case DoNetControl.DoubleImageAndTexts:
                        obj=(UIContextBase.DoubleImageAndTexts) c;
                        break;
                    case DoNetControl.UploaderImageTextArea:
                        obj = (UIContextBase.UploaderImageTextArea) c;
                        break;
                    // LiteralNotEncoded has its own case, separate from Literal. A control of that
                    // kind is cast to LiteralNotEncoded, never to Literal.
                    case DoNetControl.LiteralNotEncoded:
                        obj = (UIContextBase.LiteralNotEncoded) c;
                        break;
                    case DoNetControl.SingleImageAndTexts:
                        obj = (UIContextBase.SingleImageAndTexts) c;
                        break;
                // A kind with no case, DoNetControl.Default among them, skips the cast and returns
                // c as it is, so an unknown or new kind does not throw here.
                default:
                    obj = c;
                    break;
            }
            // obj is assigned on every path, including the default case, so the method returns a
            // non-null value whenever c is not null.
            return obj;
        }
        #endregion

        #region 静态构建方法  Builder(mo)
        #region   Builder(DoNetControl doNetControl, string name)
        /// <summary>
      /// 根据传入的参数构造出控制器的初始数据
       /// </summary>
        public static ControlBase Builder(DoNetControl doNetControl, string name)
        {
            // This starting value survives only when no case below matches. The result is then a
            // plain ControlBase with the given name, constructed with kind Default rather than the
            // requested kind, and the method returns it instead of throwing.
            var view = new ControlBase(name, DoNetControl.Default);
            // The numbered #region blocks and their Order notes only fold code in the editor.
            // Which case runs depends only on the enum value, and C# allows each value to appear
            // as a case label once in a switch.
            switch (doNetControl)
            {
                #region 1 Order==  "#"

                // Each case replaces the starting view with the concrete object from its Simple*
                // factory. That object is returned as ControlBase, and the longer Builder
                // overloads start their setter chain from it.
                case DoNetControl.CheckBox:
                    view = SimpleCheckBox(name);

                    break;
 
                    case DoNetControl.BaiduMap:
                        view = SimpleBaiduMap(name);
                        break;

                    case DoNetControl.CheckCode:
                        view = SimpleCheckCode(name);
                        break;

                    #endregion

                #region 2 Order==  "Y"

                case DoNetControl.CheckBoxList:
                    view = SimpleCheckBoxList(name);

                    break;
    
                #endregion

                #region 3 Order==  "Y"

                case DoNetControl.CheckBoxTableList:
                    view = SimpleCheckBoxTableList(name);

                    break;
                #endregion

                #region 4 Order==  "#ParamCasade"

                // The Chosen, select-disable, icon picker and SKU kinds share this region, but
                // each has its own factory, so two kinds in one region never produce the same
                // class.
                case DoNetControl.ChosenList:
                    view = SimpleChosenList(name);
                    break;
             
                case DoNetControl.ChosenSelect:
                    view = SimpleChosenSelect(name);
                    break;
                case DoNetControl.ChosenSelectAjax:
                    view = SimpleChosenSelectAjax(name);
                    break;
                case DoNetControl.ChosenSelectDisable:
                    view = SimpleChosenSelectDisable(name);
                    break;
                    case DoNetControl.ChosenListAjax:
                        view = SimpleChosenListAjax(name);
                        break;
                          // SelectCreatDisable and SelectListCreatDisable are separate kinds with
                          // separate factories. Give a new member of this group a case here and a
                          // cast case in ToChildControl.
                          case DoNetControl.SelectCreatDisable:
                         view = SimpleSelectCreatDisable(name);
                        break;
                    case DoNetControl.ChosenListDisable:
                        view=SimpleChosenListDisable(name);
                        break;
                    case DoNetControl.IconPicker:
                        view=SimpleIconPicker(name);
                        break;
                      case DoNetControl.SkuTableVue:
                        view=SimpleSkuTableVue(name);
                        break;
                case DoNetControl.SelectListCreatDisable:
                    view=SimpleSelectListCreatDisable(name);
                    break;
                #endregion

                #region 5 Order==  "Y"

                // DateBox and DateTimeBox are distinct kinds. Passing the wrong one builds the
                // other class without any error.
                case DoNetControl.DateBox:
                    view = SimpleDateBox(name);
                    break;
                case DoNetControl.DateTimeBox:
                    view = SimpleDateTimeBox(name);
                    break;

                #endregion

                #region 6 Order==  "Y"

                case DoNetControl.DropDownList:
                    view = SimpleDropDownList(name);
                    break;

                #endregion

                #region 7 Order==  "#"

                case DoNetControl.FloatBox:
                    view = SimpleFloatBox(name);
                    break;

                #endregion

                #region 8 Order==  "#"

                case DoNetControl.IntBox:
                    view = SimpleIntBox(name);
                    break;

                #endregion

                #region 9 Order==  "#"

                case DoNetControl.KindEditor:
                    view = SimpleKindEditor(name);
                    break;
 
                    // Only the plain KindEditor kind builds a KindEditor. The WeiXin, title-list,
                    // list and text-image editor kinds each get a different class from their own
                    // factory.
                    case DoNetControl.WeiXinKindEditor:
                        view = SimpleWeiXinKindEditor(name);
                        break;
                    case DoNetControl.TitleKindEditorList:
                        view=SimpleTitleKindEditorList(name);
                        break;
                    case DoNetControl.KindEditorList:
                        view=SimpleKindEditorList(name);
                        break;
                    case DoNetControl.TextImageEditorList:
                        view=SimpleTextImageEditorList(name);
                        break;

                    #endregion

                #region 10 Order==  "#"

                case DoNetControl.Literal:
                    view = SimpleLiteral(name);
                    break;
                    // Literal, LiteralNotEncoded and UEditor sit in one region but build three
                    // different classes.
                    case DoNetControl.LiteralNotEncoded:
                        view = SimpleLiteralNotEncoded(name);
                        break;
                    case DoNetControl.UEditor:
                        view = SimpleUEditor(name);
                        break;
                    #endregion

                #region 11 Order==  "#"

              
                case DoNetControl.PassWord:
                    view = SimplePassWord(name);
                    break;

                    #endregion

                #region 13 Order==  "#  #ParamTextArea"

                case DoNetControl.TextBox:
                    view = SimpleTextBox(name);
                    break;

                #endregion

                #region 14 Order==  "#"

                case DoNetControl.TextArea:
                    view = SimpleTextArea(name);
                    break;

                // The text-area variants, the list editors and HexSignAppendText all share this
                // region. Each maps one-to-one to a factory, so adding one here does not change
                // how the others are built.
                case DoNetControl.TextAreaEval:
                    view = SimpleTextAreaEval(name);
                    break;
                case DoNetControl.WeiXinTextArea:
                    view=SimpleWeiXinTextArea(name);
                    break;
                    case DoNetControl.TextAreaCodeMirror:
                        view=SimpleTextAreaCodeMirror(name);
                        break;
                    case DoNetControl.QuestionsAndAnswersEditorList:
                        view=SimpleQuestionsAndAnswersEditorList(name);
                        break;
                    case DoNetControl.DoubleTextList:
                        view=SimpleDoubleTextList(name);
                        break;
                    case DoNetControl.RateMessageList:
                        view=SimpleRateMessageList(name);
                        break;
                    case DoNetControl.TableTitleValueSelect:
                        view = SimpleTableTitleValueSelect(name);
                        break;
                    case DoNetControl.TableTitleValueList:
                        view = SimpleTableTitleValueList(name);
                        break;
                    case DoNetControl.TableRowList:
                        view = SimpleTableRowList(name);
                        break;
                    case DoNetControl.TextTextAreaList: 
                        view = SimpleTextTextAreaList(name);
                        break;
                    case DoNetControl.HexSignAppendText:
                        view = SimpleHexSignAppendText(name);
                        break;
              
                #endregion
                    #region 15 Update 2017/11/23 上传文件文件

                    // Uploader kinds are spread over several regions, and their placement has no
                    // effect. A new uploader kind still needs a case here, or Builder returns the
                    // plain fallback ControlBase. It also needs a case in ToChildControl, or that
                    // method returns it uncast.
                    case DoNetControl.UploaderFile:

                        view = SimpleUploaderFile(name);

                        break;
                    case DoNetControl.UploaderMedia:
                        view = SimpleUploaderMedia(name);
                        break;
                    case DoNetControl.UploaderAPK:
                        view = SimpleUploaderAPK(name);
                        break;
                    case DoNetControl.UploaderFlash:
                        view = SimpleUploaderFlash(name);
                        break;
                    case DoNetControl.UploaderImageList:
                        view = SimpleUploaderImageList(name);
                        break;
                    case DoNetControl.UploaderImageText:
                        view = SimpleUploaderImageText(name);
                        break;
                    case DoNetControl.UploaderImageText2:
                        view = SimpleUploaderImageText2(name);
                        break;
                    case DoNetControl.UploaderVideoList:
                        view = SimpleUploaderVideoList(name);
                        break;
                    #endregion
                    #region 16 Update 2017/11/24
                    case DoNetControl.UploaderFavicon:
                        view = SimpleUploaderFavicon(name);
                        break;
                    case DoNetControl.UploaderImage:
                        view = SimpleUploaderImage(name);
                        break;

                    case DoNetControl.UploaderJar:
                        view = SimpleUploaderJar(name);
                        break;

                    #endregion
                    #region 17 微信

                    #region 17.1 微信文本类型
                    // The WeiXin uploaders come in two groups: the direct uploaders in this block
                    // and the select uploaders in the next one. The grouping is only layout; every
                    // kind calls its own factory.
                    case DoNetControl.WeiXinUploaderImage:
                        view = SimpleWeiXinUploaderImage(name);
                        break;
                    case DoNetControl.WeiXinUploaderThumbImage:
                        view = SimpleWeiXinUploaderThumbImage(name);
                        break;
                    case DoNetControl.WeiXinUploaderVideo:
                        view = SimpleWeiXinUploaderVideo(name);
                        break;
                    case DoNetControl.WeiXinUploaderVoice:
                        view = SimpleWeiXinUploaderVoice(name);
                        break;
                    #endregion
                    #region 17.2 微信选择类型
                    case DoNetControl.WeiXinSelectUploaderImage:
                        view = SimpleWeiXinSelectUploaderImage(name);
                        break;
                    case DoNetControl.WeiXinSelectUploaderVideo:
                        view = SimpleWeiXinSelectUploaderVideo(name);
                        break;
                    case DoNetControl.WeiXinSelectUploaderVoice:
                        view = SimpleWeiXinSelectUploaderVoice(name);
                        break;
                    case DoNetControl.WeiXinSelectUploaderMidea:
                        view = SimpleWeiXinSelectUploaderMidea(name);
                        break;

                    case DoNetControl.WeiXinSelectUploaderThumb:
                        view = SimpleWeiXinSelectUploaderThumb(name);
                        break;

                    case DoNetControl.WeiXinSelectUploaderMusic:
                        view = SimpleWeiXinSelectUploaderMusic(name);
                        break;

                    case DoNetControl.WeiXinSelectUploaderNews:
                        view = SimpleWeiXinSelectUploaderNews(name);
                        break;
                    #endregion

                    #endregion
                    #region 18  文件上传多文件为一个文本类型  Update 2017/11/27
                    // 上传PDF文件
                    case DoNetControl.UploaderPDF:
                        view = SimpleUploaderPDF(name);
                        break;
                    case DoNetControl.UploaderExcel:
                        view = SimpleUploaderExcel(name);
                        break;
                    case DoNetControl.UploaderSql:
                        view = SimpleUploaderSql(name);
                        break;
                    case DoNetControl.UploaderWord:
                        view = SimpleUploaderWord(name);
                        break;
                case DoNetControl.UploaderFileList:
                    view=SimpleUploaderFileList(name);
                    break;
                    
                // ColorPicker sits among the file-upload kinds but builds a ColorPicker, not an
                // uploader. Only the enum value decides the factory.
                case DoNetControl.ColorPicker:
                    view=SimpleColorPicker(name);
                    break;

                    #endregion
                    #region 19 Update 2017/12/01 小功能

                    // Switch has its own factory; the region around it carries no behaviour.
                    case DoNetControl.Switch:
                        view = SimpleSwitch(name);
                        break;

                    #endregion
                    #region 20 Update 2017/12/10
                    case DoNetControl.YearBox:
                        view=SimpleYearBox(name);
                        break;
                    case DoNetControl.YearMonthBox:
                        view=SimpleYearMonthBox(name);
                        break;

                    #endregion

                #region 21  Update 2017/12/17
                // WaterMarkList, ShowImage, ShowLink and RadioList share this region and still map
                // each kind to its own factory.
                case DoNetControl.WaterMarkList:
                    view = SimpleWaterMarkList(name);
                    break;

                    case DoNetControl.ShowImage:
                            view = SimpleShowImage(name);
                        break;
                    case DoNetControl.ShowLink:
                        view=SimpleShowLink(name);
                        break;
                    case DoNetControl.RadioList:
                        view = SimpleRadioList(name);
                        break;
                    #endregion
                    #region 22  Update 2018/1/3

                    // The text-list uploaders and the image-and-text variants are each built by a
                    // separate factory. Keep this block and ToChildControl's matching cases in
                    // step when one is added or renamed.
                    case DoNetControl.UploaderPDFTextList:
                        view = SimpleUploaderPDFTextList(name);
                        break;
                case DoNetControl.UploaderWordTextList:
                    view = SimpleUploaderWordTextList(name);
                    break;
                    case DoNetControl.UploaderExcelTextList:
                        view=SimpleUploaderExcelTextList(name);
                        break;
                    case DoNetControl.UploaderFileTextList:
                        view=SimpleUploaderFileTextList(name);
                        break;
                    case DoNetControl.UploaderMediaTextList:
                        view=SimpleUploaderMediaTextList(name);
                        break;
                    case DoNetControl.UploaderImageTextLink:
                        view=SimpleUploaderImageTextLink(name);
                        break;
                    case DoNetControl.UploaderImageText3:
                        view=SimpleUploaderImageText3(name);
                        break;
                    case DoNetControl.UploaderImageTextDesLink:
                        view=SimpleUploaderImageTextDesLink(name);
                        break;
                    case DoNetControl.UploaderImageTextArea:
                        view = SimpleUploaderImageTextArea(name);
                        break;
                    case DoNetControl.DoubleImageAndTexts:
                        view = SimpleDoubleImageAndTexts(name);
                        break;
                    case DoNetControl.SingleImageAndTexts:
                        view = SimpleSingleImageAndTexts(name);
                        break;

                    #endregion
                    #region  23 Update 2018/02/06  字体文件上传
                    // Font-file uploaders (eot, svg, ttf, woff2, woff) each have a distinct kind
                    // and factory. ToChildControl has a matching cast case for every one of them.
                    case DoNetControl.UploaderEotFile:
                        view=SimpleUploaderEotFile(name);
                        break;

                    case DoNetControl.UploaderSvgFile:
                        view=SimpleUploaderSvgFile(name);
                        break;

                    case DoNetControl.UploaderTtfFile:
                        view=SimpleUploaderTtfFile(name);
                        break;

                    case DoNetControl.UploaderWoff2File:
                        view=SimpleUploaderWoff2File(name);
                        break;

                    case DoNetControl.UploaderWoffFile:
                        view=SimpleUploaderWoffFile(name);
                        break;

         
                    #endregion
            }
            // The declared return type is ControlBase, so callers see only base members. To use
            // members of the concrete class, pass the result through ToChildControl or cast it.
            return view;
        }
        #endregion

        #region   Builder(DoNetControl t, string name, string strValue, string strTitle = "", string strClass = "", long maxLength = 0)
        /// <summary>
        /// 内部调用 
        /// </summary>
        public static ControlBase Builder(DoNetControl t, string name, string strValue, string strTitle = "",
            string strClass = "", long maxLength = 0, string strParam = null, bool isReadonly = false, bool isDisable = false)
        {
            // Builds the control for kind t, then calls SetValue, SetTitle, SetCssClass,
            // SetMaxLength, SetParam, SetReadOnly and SetDisable, each on the result of the
            // previous call. Example: Builder(DoNetControl.TextBox, "age", "18") passes "18" as
            // the value, empty strings as title and CSS class, 0 as maximum length, null as
            // parameter, and false for both read-only and disabled.
            return Builder(t, name).SetValue(strValue).SetTitle(strTitle).SetCssClass(strClass).SetMaxLength(maxLength).SetParam(strParam).SetReadOnly(isReadonly).SetDisable(isDisable);

        }

        #endregion

        #region   Builder(DoNetControl t, string name, string strValue,  string strTitle, string strClass, long maxLength, IList<ChosenDisableModel> chosenDisableList , bool isReadonly, bool isDisable)

        /// <summary>
        /// 内部调用 
        /// </summary>
        public static ControlBase Builder(DoNetControl t, string name, string strValue, string strTitle,
            string strClass, long maxLength, IList<ChosenDisableModel> chosenDisableList, bool isReadonly, bool isDisable)
        {
            // Runs the same setter chain as the string overload, but passes a list of
            // ChosenDisableModel to SetParam, so overload resolution picks the SetParam that
            // accepts that list. This overload has no optional parameters, so callers must supply
            // all nine arguments.
            return Builder(t, name).SetValue(strValue).SetTitle(strTitle).SetCssClass(strClass).SetMaxLength(maxLength)
                .SetParam(chosenDisableList).SetReadOnly(isReadonly).SetDisable(isDisable);
        }

        #endregion

        #region   Builder(DoNetControl t, string name, string strValue, string strTitle, string strClass, long maxLength, Dictionary<string,string> dictionaryList ,  bool isReadonly, bool isDisable)

        /// <summary>
        /// 内部调用 
        /// </summary>
        public static ControlBase Builder(DoNetControl t, string name, string strValue, string strTitle,
            string strClass, long maxLength, Dictionary<string, string> dictionaryList,  bool isReadonly, bool isDisable)
        {
            // Dictionary<string,string> form of the same chain. This overload and the other two
            // nine-argument overloads differ only in their seventh parameter. A bare null literal
            // in that place matches string, the list and the dictionary alike, so the call is
            // ambiguous and does not compile; pass a typed variable or a cast null instead.
            return Builder(t, name).SetValue(strValue).SetTitle(strTitle).SetCssClass(strClass).SetMaxLength(maxLength)
                .SetParam(dictionaryList).SetReadOnly(isReadonly).SetDisable(isDisable);
        }
        #endregion


        #endregion

        #region 静态构建方法  SimpleMo() 针对首个简单对象创建方法
        #region   SimpleMo   Ok
        /// <summary>
        /// Wraps the FlexiGrid constructor that takes only a URL. Neither grid factory checks its
        /// strings for null or emptiness before passing them on.
        /// </summary>
        public static FlexiGrid SimpleGrid(string url)
        {
            return new FlexiGrid(url);
        }

        /// <summary>
        /// Same as the single-URL form but also passes a controller string, in that order, to the
        /// two-argument FlexiGrid constructor.
        /// </summary>
        public static FlexiGrid SimpleGrid(string controller, string url)
        {
            return new FlexiGrid(controller, url);
        }

        /// <summary>
        /// Generic grid factories construct FlexiGrid&lt;T&gt;. The class constraint limits T to
        /// reference types, so a struct row type is rejected at compile time.
        /// </summary>
        public static FlexiGrid<T> SimpleGrid<T>(string url) where T : class
        {
            return new FlexiGrid<T>(url);
        }

        public static FlexiGrid<T> SimpleGrid<T>(string controller, string url) where T : class
        {
            return new FlexiGrid<T>(controller, url);
        }

        /// <summary>
        /// Passes the title and the command string, in that order, straight to the FormValidator
        /// constructor. Nothing here validates either value.
        /// </summary>
        public static FormValidator SimpleFormValidator(string strTitle, string strCommand)
        {
            return new FormValidator(strTitle, strCommand);
        }

        /// <summary>
        /// Returns the same kind of object that Builder falls back to for an unmatched kind: a
        /// ControlBase constructed with kind Default, a value that has no case in ToChildControl.
        /// </summary>
        public static ControlBase SimpleControlBase(string name)
        {
            return new ControlBase(name, DoNetControl.Default);

        }

        /// <summary>
        /// Each Simple* factory from here on calls its class's one-argument constructor with the
        /// field name and returns the concrete type. Code that knows the kind at compile time can
        /// call these directly and keep that type instead of the ControlBase returned by Builder.
        /// </summary>
        public static BaiduMap SimpleBaiduMap(string name)
        {
            return new BaiduMap(name);
        }
        public static CheckBox SimpleCheckBox(string name)
        {
            return new CheckBox(name);
        }
        public static CheckBoxList SimpleCheckBoxList(string name)
        {
            return new CheckBoxList(name);
        }
        public static CheckBoxTableList SimpleCheckBoxTableList(string name)
        {
            return new CheckBoxTableList(name);
        }
        public static ChosenList SimpleChosenList(string name)
        {
            return new ChosenList(name);
        }
        public static ChosenSelect SimpleChosenSelect(string name)
        {
            return new ChosenSelect(name);
        }
        public static ChosenSelectDisable SimpleChosenSelectDisable(string name)
        {
            return new ChosenSelectDisable(name);
        }
        public static DateBox SimpleDateBox(string name)
        {
            return new DateBox(name);
        }
        public static DropDownList SimpleDropDownList(string name)
        {
            return new DropDownList(name);
        }
        public static FloatBox SimpleFloatBox(string name)
        {
            return new FloatBox(name);
        }
        public static IntBox SimpleIntBox(string name)
        {
            return new IntBox(name);
        }
        public static KindEditor SimpleKindEditor(string name)
        {
            return new KindEditor(name);
        }
        /// <summary>
        /// Literal and LiteralNotEncoded have separate factories, matching the separate cases in
        /// both switches above.
        /// </summary>
        public static Literal SimpleLiteral(string name)
        {
            return new Literal(name);
        }

        public static LiteralNotEncoded SimpleLiteralNotEncoded(string name)
        {
            return new LiteralNotEncoded(name);
        }
        
        public static PassWord SimplePassWord(string name)
        {
            return new PassWord(name);
        }
        public static TextArea SimpleTextArea(string name)
        {
            return new TextArea(name);
        }
        public static TextAreaEval SimpleTextAreaEval(string name)
        {
            return new TextAreaEval(name);
        }
        public static TextBox SimpleTextBox(string name)
        {
            return new TextBox(name);
        }
        public static DateTimeBox SimpleDateTimeBox(string name)
        {
            return new DateTimeBox(name);
        }
        /// <summary>
        /// Like the other factories, the uploader factories pass any name string, null or empty
        /// included, to the constructor unchanged.
        /// </summary>
        public static UploaderAPK SimpleUploaderAPK(string name)
        {
            return new UploaderAPK(name);
        }
        public static UploaderFavicon SimpleUploaderFavicon(string name)
        {
            return new UploaderFavicon(name);
        }
        public static UploaderFile SimpleUploaderFile(string name)
        {
            return new UploaderFile(name);
        }

        public static UploaderFlash SimpleUploaderFlash(string name)
        {
            return new UploaderFlash(name);
        }
        public static UploaderImage SimpleUploaderImage(string name)
        {
            return new UploaderImage(name);
        }
        public static UploaderImageList SimpleUploaderImageList(string name)
        {
            return new UploaderImageList(name);
        }
        public static UploaderImageText SimpleUploaderImageText(string name)
        {
            return new UploaderImageText(name);
        }
        public static UploaderJar SimpleUploaderJar(string name)
        {
            return new UploaderJar(name);
        }

        public static UploaderMedia SimpleUploaderMedia(string name)
        {
            return new UploaderMedia(name);
        }

        public static WaterMarkList SimpleWaterMarkList(string name)
        {
            return new WaterMarkList(name);
        }
        public static CheckCode SimpleCheckCode(string name)
        {
            return new CheckCode(name);
        }
        public static ChosenListAjax SimpleChosenListAjax(string name)
        {
            return new ChosenListAjax(name);
        }
        public static RadioList SimpleRadioList(string name)
        {
            return new RadioList(name);
        }
        /// <summary>
        /// Builder calls this factory for DoNetControl.UploaderPDF. The text-list variant,
        /// UploaderPDFTextList, has its own factory below.
        /// </summary>
        public static UploaderPDF SimpleUploaderPDF(string name)
        {
            return new UploaderPDF(name);
        }
        public static UploaderImageText2 SimpleUploaderImageText2(string name)
        {
            return new UploaderImageText2(name);
        }
        public static UploaderVideoList SimpleUploaderVideoList(string name)
        {
            return new UploaderVideoList(name);
        }
        /// <summary>
        /// Builder calls this for DoNetControl.Switch. As with every factory here, each call
        /// returns a new instance, so two calls never share one control.
        /// </summary>
        public static Switch SimpleSwitch(string name)
        {
            return new Switch(name);
        }

        public static UploaderPDFTextList SimpleUploaderPDFTextList(string name)
        {
            return new UploaderPDFTextList(name);
        }
        /// <summary>
        /// Builder's year cases call these two factories: YearBox for a year and YearMonthBox for a
        /// year with month. Each call constructs a fresh control named by the argument.
        /// </summary>
        public static YearBox SimpleYearBox(string name)
        {
            return new YearBox(name);
        }
        public static YearMonthBox SimpleYearMonthBox(string name)
        {
            return new YearMonthBox(name);
        }

        #endregion

        #endregion

    }
}

#endregion
