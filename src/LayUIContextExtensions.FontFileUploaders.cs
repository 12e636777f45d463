/*
 * Turns a font-file upload control (the eot, svg, ttf, woff2 and woff variants) into an HTML
 * fragment plus the list of scripts the page must load for it. Each private builder makes three
 * pieces: a file-list item that shows the current value with a delete button, a jQuery snippet
 * that fills in the control after a remote upload, and page script. It then hands them, with the
 * control's own settings, to the shared Get_Uploader_UploadHtml shell. The public ToHtml methods
 * pair that markup with the list from Get_Uploader_RequiredScriptList, and the ToLayHtml
 * extensions forward to them. The pieces are linked only through element ids built from the
 * control's ID, so the markup and the script must use the same id prefixes.
 */
using log4net;
using Z.EntityFramework.Extensions;
using LumenWorks.Framework.IO.Csv;
using Lanravia;
using ICSharpCode.SharpZipLib.Zip;
using Quartz;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Mvc;
using NPOI.XWPF.UserModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MySql.Data.MySqlClient;
using HtmlAgilityPack;

namespace Lanravia
{
    /// <summary>
    /// 基礎控件擴充
    /// </summary>
    public static partial class LayUIContextExtensions
    {
        /// <summary>
        /// 上傳控件 - 字體文件eot格式類型 文件類別為.eot
        /// </summary>
        /// <param name="c">UploaderEotFile</param>
        /// <returns></returns>
        private static string Get_UploaderEotFile_ToHtml(UIContextBase.UploaderEotFile c)
        {
            // A null control renders as an empty string and does not throw. ToHtml still returns
            // the script list alongside it.
            if (c != null)
            {
                //額外文件列表區段
                var sb_extra_files = new StringBuilder();
                // This item goes to the shell as its extra-files section. Each fragment ends with
                // Environment.NewLine, so the emitted HTML keeps one tag per line.
                sb_extra_files.Append($@"        <li class=""layui-upload-item layui-upload-item-full"">" + Environment.NewLine);
                sb_extra_files.Append($@"            <div class=""layui-upload-filebox"">" + Environment.NewLine);
                // The current value is HTML-encoded in the href, the title and the link text, so a
                // value such as a&b.eot is written as a&amp;b.eot in all three places. For c.ID =
                // FontA the link id is UploaderfileFontA, and the upload callback later rewrites
                // that element.
                sb_extra_files.Append($@"                <a id=""Uploaderfile{c.ID}"" href=""{HttpUtility.HtmlEncode(c.Value)}"" title=""{HttpUtility.HtmlEncode(c.Value)}"" class=""layui-upload-filelink"" target=""_blank"">{HttpUtility.HtmlEncode(c.Value)}</a>" + Environment.NewLine);
                sb_extra_files.Append($@"            </div>" + Environment.NewLine);
                sb_extra_files.Append($@"            <div class=""layui-upload-linkbox"">" + Environment.NewLine);
                // The delete link does nothing by itself (javascript:void(0)). Its click behavior
                // comes from the Uploaderdelfile call added to the page script below, which finds
                // it by the id Uploaderdel plus c.ID.
                sb_extra_files.Append($@"                <a href=""javascript:void(0);"" id=""Uploaderdel{c.ID}"" name=""Uploaderdel{c.ID}"" class=""layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn"">删除</a>" + Environment.NewLine);
                sb_extra_files.Append($@"            </div>" + Environment.NewLine);
                sb_extra_files.Append($@"         </li>" + Environment.NewLine);

                // This flag is fixed to true, so the remote-upload block below is always emitted
                // and the shell always receives true for this argument.
                bool SetUploadRemote = true;
                // These jQuery statements run inside an upload callback, where data is the
                // callback's argument. They point the file link at data.filename and show it, copy
                // data.filename into the control's own element found through GetJqueryElement, and
                // fade in the show box over 100 ms. The same text is passed to the shell and is
                // also embedded in the Uploaderremoteimg callback below.
                string SetUploadRemoteValue = $@"         $(""#Uploaderfile{c.ID}"").prop(""href"",data.filename).text(data.filename).show();" + Environment.NewLine
                                            + $@"         {c.GetJqueryElement()}.val(data.filename);" + Environment.NewLine
                                            + $@"         $(""#Uploadershowbox{c.ID}"").show(100);" + Environment.NewLine;

                var sb_javascripts = new StringBuilder();
                // The script goes in this order: delete wiring, then the initial hide, then the
                // remote-upload hookup. For c.ID = FontA this line emits
                // Uploaderdelfile("#UploaderdelFontA","#FontA","#UploaderfileFontA"), which ties
                // the delete button, the control's element and the file link together.
                sb_javascripts.Append($@"    Uploaderdelfile(""#Uploaderdel{c.ID}"",""#{c.ID}"",""#Uploaderfile{c.ID}"");" + Environment.NewLine);
                // A null, empty or whitespace value counts as no stored file.
                if (string.IsNullOrWhiteSpace(c.Value))
                {
                    // This is the only step that depends on the value. The list item above is
                    // still emitted with an empty href and empty text, and the upload callback
                    // shows the box again once a file name arrives.
                    sb_javascripts.Append($@"         $(""#Uploadershowbox{c.ID}"").hide();" + Environment.NewLine);
                }

                // This branch always runs because the flag is the literal true, but it stays keyed
                // to the same flag that is passed to the shell.
                if (SetUploadRemote)
                {
                    // The remote call gets the remote element id, the control's jQuery element,
                    // the API URL resolved by CommonMvc.GetItemSysApiUrl, and the upload type as
                    // its integer value in quotes. An enum value of 3, for example, is written as
                    // "3". The call spans this append and the next four, and they must stay
                    // together in this order for the JavaScript to parse.
                    sb_javascripts.Append($@"Uploaderremoteimg(""#Uploaderremote{c.ID}""," + c.GetJqueryElement() + $@",""{CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote")}"",""{(int)c.UploadType}""" + Environment.NewLine);
                    sb_javascripts.Append(@",function(data){" + Environment.NewLine);
                    // The callback body is the same snippet given to the shell, so both act the
                    // same way on data.filename.
                    sb_javascripts.Append($@"{SetUploadRemoteValue}");
                    sb_javascripts.Append(@"    }" + Environment.NewLine);
                    sb_javascripts.Append(@");" + Environment.NewLine);
                }

                //外殼樣式
                var sb_main = new StringBuilder();
                // The shell receives the control's settings and the three pieces built above: the
                // extra-files item, the callback snippet and the page script. The literal true,
                // false and null arguments are the same for every font type in this file.
                sb_main.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, true, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, SetUploadRemote, sb_extra_files.ToString(), false, c.UploadType, SetUploadRemoteValue, sb_javascripts.ToString(), false, null, null));

                return sb_main.ToString();
            }
            return "";
        }

        /// <summary>
        /// Font uploaders add no scripts of their own. The list comes straight from the shared
        /// uploader list.
        /// </summary>
        private static MyDictionary<string, Lanravia.Enum.ScriptType> Get_UploaderEotFile_RequiredScriptList()
        {
            return Get_Uploader_RequiredScriptList();
        }

        /// <summary>
        /// 上傳控件 - 字體文件svg格式類型 文件類別為.svg
        /// </summary>
        /// <param name="c">UploaderSvgFile</param>
        /// <returns></returns>
        private static string Get_UploaderSvgFile_ToHtml(UIContextBase.UploaderSvgFile c)
        {
            // Same steps as the eot builder; only the control type differs. The ids, the callback
            // snippet and the shell arguments match it line for line.
            if (c != null)
            {
                //額外文件列表區段
                var sb_extra_files = new StringBuilder();
                sb_extra_files.Append($@"        <li class=""layui-upload-item layui-upload-item-full"">" + Environment.NewLine);
                sb_extra_files.Append($@"            <div class=""layui-upload-filebox"">" + Environment.NewLine);
                sb_extra_files.Append($@"                <a id=""Uploaderfile{c.ID}"" href=""{HttpUtility.HtmlEncode(c.Value)}"" title=""{HttpUtility.HtmlEncode(c.Value)}"" class=""layui-upload-filelink"" target=""_blank"">{HttpUtility.HtmlEncode(c.Value)}</a>" + Environment.NewLine);
                sb_extra_files.Append($@"            </div>" + Environment.NewLine);
                sb_extra_files.Append($@"            <div class=""layui-upload-linkbox"">" + Environment.NewLine);
                sb_extra_files.Append($@"                <a href=""javascript:void(0);"" id=""Uploaderdel{c.ID}"" name=""Uploaderdel{c.ID}"" class=""layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn"">删除</a>" + Environment.NewLine);
                sb_extra_files.Append($@"            </div>" + Environment.NewLine);
                sb_extra_files.Append($@"         </li>" + Environment.NewLine);

                bool SetUploadRemote = true;
                string SetUploadRemoteValue = $@"         $(""#Uploaderfile{c.ID}"").prop(""href"",data.filename).text(data.filename).show();" + Environment.NewLine
                                            + $@"         {c.GetJqueryElement()}.val(data.filename);" + Environment.NewLine
                                            + $@"         $(""#Uploadershowbox{c.ID}"").show(100);" + Environment.NewLine;

                var sb_javascripts = new StringBuilder();
                sb_javascripts.Append($@"    Uploaderdelfile(""#Uploaderdel{c.ID}"",""#{c.ID}"",""#Uploaderfile{c.ID}"");" + Environment.NewLine);
                // As in the eot builder, an empty value only hides the show box. The delete wiring
                // and the remote hookup are still emitted.
                if (string.IsNullOrWhiteSpace(c.Value))
                {
                    sb_javascripts.Append($@"         $(""#Uploadershowbox{c.ID}"").hide();" + Environment.NewLine);
                }

                if (SetUploadRemote)
                {
                    sb_javascripts.Append($@"Uploaderremoteimg(""#Uploaderremote{c.ID}""," + c.GetJqueryElement() + $@",""{CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote")}"",""{(int)c.UploadType}""" + Environment.NewLine);
                    sb_javascripts.Append(@",function(data){" + Environment.NewLine);
                    sb_javascripts.Append($@"{SetUploadRemoteValue}");
                    sb_javascripts.Append(@"    }" + Environment.NewLine);
                    sb_javascripts.Append(@");" + Environment.NewLine);
                }

                //外殼樣式
                var sb_main = new StringBuilder();
                // Returns only the shell's output. The svg type is carried to the upload endpoint
                // through c.UploadType in the script, not through the markup built here.
                sb_main.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, true, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, SetUploadRemote, sb_extra_files.ToString(), false, c.UploadType, SetUploadRemoteValue, sb_javascripts.ToString(), false, null, null));

                return sb_main.ToString();
            }
            return "";
        }

        /// <summary>
        /// Returns the shared uploader script list unchanged.
        /// </summary>
        private static MyDictionary<string, Lanravia.Enum.ScriptType> Get_UploaderSvgFile_RequiredScriptList()
        {
            return Get_Uploader_RequiredScriptList();
        }

        #region LayUI版本
        /// <summary>
        /// Extension entry point for the svg control. It only forwards to ToHtml, so both calls
        /// return the same pair.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToLayHtml(this UIContextBase.UploaderSvgFile c)
        {
            return ToHtml(c);
        }
        #endregion

        #region 一般舊版本
        /// <summary>
        /// This method is not an extension method, so it is called as
        /// LayUIContextExtensions.ToHtml(c). The script list is fetched first and is returned even
        /// when c is null; in that case the markup half is an empty string.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderSvgFile c)
        {
            //必要+自己的js列表
            var RequiredScriptList = Get_UploaderSvgFile_RequiredScriptList();

            // The pair's Key is the script list and its Value is the HTML fragment.
            return new KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string>(
                RequiredScriptList,
                Get_UploaderSvgFile_ToHtml(c)
            );
        }
        #endregion

        /// <summary>
        /// 上傳控件 - 字體文件ttf格式類型 文件類別為.ttf
        /// </summary>
        /// <param name="c">UploaderTtfFile</param>
        /// <returns></returns>
        private static string Get_UploaderTtfFile_ToHtml(UIContextBase.UploaderTtfFile c)
        {
            // Same steps as the eot builder, for the ttf control type. The ids built from c.ID
            // must stay unique on the page, because every selector in the emitted script depends
            // on them.
            if (c != null)
            {
                //額外文件列表區段
                var sb_extra_files = new StringBuilder();
                sb_extra_files.Append($@"        <li class=""layui-upload-item layui-upload-item-full"">" + Environment.NewLine);
                sb_extra_files.Append($@"            <div class=""layui-upload-filebox"">" + Environment.NewLine);
                sb_extra_files.Append($@"                <a id=""Uploaderfile{c.ID}"" href=""{HttpUtility.HtmlEncode(c.Value)}"" title=""{HttpUtility.HtmlEncode(c.Value)}"" class=""layui-upload-filelink"" target=""_blank"">{HttpUtility.HtmlEncode(c.Value)}</a>" + Environment.NewLine);
                sb_extra_files.Append($@"            </div>" + Environment.NewLine);
                sb_extra_files.Append($@"            <div class=""layui-upload-linkbox"">" + Environment.NewLine);
                sb_extra_files.Append($@"                <a href=""javascript:void(0);"" id=""Uploaderdel{c.ID}"" name=""Uploaderdel{c.ID}"" class=""layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn"">删除</a>" + Environment.NewLine);
                sb_extra_files.Append($@"            </div>" + Environment.NewLine);
                sb_extra_files.Append($@"         </li>" + Environment.NewLine);

                bool SetUploadRemote = true;
                string SetUploadRemoteValue = $@"         $(""#Uploaderfile{c.ID}"").prop(""href"",data.filename).text(data.filename).show();" + Environment.NewLine
                                            + $@"         {c.GetJqueryElement()}.val(data.filename);" + Environment.NewLine
                                            + $@"         $(""#Uploadershowbox{c.ID}"").show(100);" + Environment.NewLine;

                var sb_javascripts = new StringBuilder();
                sb_javascripts.Append($@"    Uploaderdelfile(""#Uploaderdel{c.ID}"",""#{c.ID}"",""#Uploaderfile{c.ID}"");" + Environment.NewLine);
                // Only the show box is hidden. The link and the delete button stay in the markup
                // and are revealed when an upload completes.
                if (string.IsNullOrWhiteSpace(c.Value))
                {
                    sb_javascripts.Append($@"         $(""#Uploadershowbox{c.ID}"").hide();" + Environment.NewLine);
                }

                if (SetUploadRemote)
                {
                    // The upload type travels as a quoted integer, so the endpoint URL and this
                    // number together identify the kind of file being uploaded.
                    sb_javascripts.Append($@"Uploaderremoteimg(""#Uploaderremote{c.ID}""," + c.GetJqueryElement() + $@",""{CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote")}"",""{(int)c.UploadType}""" + Environment.NewLine);
                    sb_javascripts.Append(@",function(data){" + Environment.NewLine);
                    sb_javascripts.Append($@"{SetUploadRemoteValue}");
                    sb_javascripts.Append(@"    }" + Environment.NewLine);
                    sb_javascripts.Append(@");" + Environment.NewLine);
                }

                //外殼樣式
                var sb_main = new StringBuilder();
                // Same shell call as the other font builders, with this control's settings and
                // pieces.
                sb_main.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, true, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, SetUploadRemote, sb_extra_files.ToString(), false, c.UploadType, SetUploadRemoteValue, sb_javascripts.ToString(), false, null, null));

                return sb_main.ToString();
            }
            return "";
        }

        /// <summary>
        /// Returns the shared uploader script list unchanged.
        /// </summary>
        private static MyDictionary<string, Lanravia.Enum.ScriptType> Get_UploaderTtfFile_RequiredScriptList()
        {
            return Get_Uploader_RequiredScriptList();
        }

        #region LayUI版本
        /// <summary>
        /// Extension entry point for the ttf control, forwarding to ToHtml.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToLayHtml(this UIContextBase.UploaderTtfFile c)
        {
            return ToHtml(c);
        }
        #endregion

        #region 一般舊版本
        /// <summary>
        /// The result pairs the shared script list with the ttf markup. A null control gives the
        /// list and an empty string.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderTtfFile c)
        {
            //必要+自己的js列表
            var RequiredScriptList = Get_UploaderTtfFile_RequiredScriptList();

            return new KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string>(
                RequiredScriptList,
                Get_UploaderTtfFile_ToHtml(c)
            );
        }
        #endregion

        /// <summary>
        /// 上傳控件 - 字體文件woff2格式類型 文件類別為.woff2
        /// </summary>
        /// <param name="c">UploaderWoff2File</param>
        /// <returns></returns>
        private static string Get_UploaderWoff2File_ToHtml(UIContextBase.UploaderWoff2File c)
        {
            // Same steps as the eot builder, for the woff2 control type.
            if (c != null)
            {
                //額外文件列表區段
                var sb_extra_files = new StringBuilder();
                sb_extra_files.Append($@"        <li class=""layui-upload-item layui-upload-item-full"">" + Environment.NewLine);
                sb_extra_files.Append($@"            <div class=""layui-upload-filebox"">" + Environment.NewLine);
                sb_extra_files.Append($@"                <a id=""Uploaderfile{c.ID}"" href=""{HttpUtility.HtmlEncode(c.Value)}"" title=""{HttpUtility.HtmlEncode(c.Value)}"" class=""layui-upload-filelink"" target=""_blank"">{HttpUtility.HtmlEncode(c.Value)}</a>" + Environment.NewLine);
                sb_extra_files.Append($@"            </div>" + Environment.NewLine);
                sb_extra_files.Append($@"            <div class=""layui-upload-linkbox"">" + Environment.NewLine);
                sb_extra_files.Append($@"                <a href=""javascript:void(0);"" id=""Uploaderdel{c.ID}"" name=""Uploaderdel{c.ID}"" class=""layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn"">删除</a>" + Environment.NewLine);
                sb_extra_files.Append($@"            </div>" + Environment.NewLine);
                sb_extra_files.Append($@"         </li>" + Environment.NewLine);

                bool SetUploadRemote = true;
                string SetUploadRemoteValue = $@"         $(""#Uploaderfile{c.ID}"").prop(""href"",data.filename).text(data.filename).show();" + Environment.NewLine
                                            + $@"         {c.GetJqueryElement()}.val(data.filename);" + Environment.NewLine
                                            + $@"         $(""#Uploadershowbox{c.ID}"").show(100);" + Environment.NewLine;

                var sb_javascripts = new StringBuilder();
                // Uses the same three id prefixes as the markup, so a rename here must be matched
                // in the markup and in the callback snippet.
                sb_javascripts.Append($@"    Uploaderdelfile(""#Uploaderdel{c.ID}"",""#{c.ID}"",""#Uploaderfile{c.ID}"");" + Environment.NewLine);
                if (string.IsNullOrWhiteSpace(c.Value))
                {
                    sb_javascripts.Append($@"         $(""#Uploadershowbox{c.ID}"").hide();" + Environment.NewLine);
                }

                if (SetUploadRemote)
                {
                    // The API URL is resolved on every render; nothing here caches it between
                    // calls.
                    sb_javascripts.Append($@"Uploaderremoteimg(""#Uploaderremote{c.ID}""," + c.GetJqueryElement() + $@",""{CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote")}"",""{(int)c.UploadType}""" + Environment.NewLine);
                    sb_javascripts.Append(@",function(data){" + Environment.NewLine);
                    sb_javascripts.Append($@"{SetUploadRemoteValue}");
                    sb_javascripts.Append(@"    }" + Environment.NewLine);
                    sb_javascripts.Append(@");" + Environment.NewLine);
                }

                //外殼樣式
                var sb_main = new StringBuilder();
                // Same shell call as the other font builders.
                sb_main.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, true, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, SetUploadRemote, sb_extra_files.ToString(), false, c.UploadType, SetUploadRemoteValue, sb_javascripts.ToString(), false, null, null));

                return sb_main.ToString();
            }
            return "";
        }

        /// <summary>
        /// Returns the shared uploader script list unchanged.
        /// </summary>
        private static MyDictionary<string, Lanravia.Enum.ScriptType> Get_UploaderWoff2File_RequiredScriptList()
        {
            return Get_Uploader_RequiredScriptList();
        }

        #region LayUI版本
        /// <summary>
        /// Extension entry point for the woff2 control, forwarding to ToHtml.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToLayHtml(this UIContextBase.UploaderWoff2File c)
        {
            return ToHtml(c);
        }
        #endregion

        #region 一般舊版本
        /// <summary>
        /// The result pairs the shared script list with the woff2 markup. A null control gives the
        /// list and an empty string.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderWoff2File c)
        {
            //必要+自己的js列表
            var RequiredScriptList = Get_UploaderWoff2File_RequiredScriptList();

            return new KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string>(
                RequiredScriptList,
                Get_UploaderWoff2File_ToHtml(c)
            );
        }
        #endregion

        /// <summary>
        /// 上傳控件 - 字體文件woff格式類型 文件類別為.woff
        /// </summary>
        /// <param name="c">UploaderWoffFile</param>
        /// <returns></returns>
        private static string Get_UploaderWoffFile_ToHtml(UIContextBase.UploaderWoffFile c)
        {
            // Same steps as the eot builder, for the woff control type.
            if (c != null)
            {
                //額外文件列表區段
                var sb_extra_files = new StringBuilder();
                sb_extra_files.Append($@"        <li class=""layui-upload-item layui-upload-item-full"">" + Environment.NewLine);
                sb_extra_files.Append($@"            <div class=""layui-upload-filebox"">" + Environment.NewLine);
                sb_extra_files.Append($@"                <a id=""Uploaderfile{c.ID}"" href=""{HttpUtility.HtmlEncode(c.Value)}"" title=""{HttpUtility.HtmlEncode(c.Value)}"" class=""layui-upload-filelink"" target=""_blank"">{HttpUtility.HtmlEncode(c.Value)}</a>" + Environment.NewLine);
                sb_extra_files.Append($@"            </div>" + Environment.NewLine);
                sb_extra_files.Append($@"            <div class=""layui-upload-linkbox"">" + Environment.NewLine);
                sb_extra_files.Append($@"                <a href=""javascript:void(0);"" id=""Uploaderdel{c.ID}"" name=""Uploaderdel{c.ID}"" class=""layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn"">删除</a>" + Environment.NewLine);
                sb_extra_files.Append($@"            </div>" + Environment.NewLine);
                sb_extra_files.Append($@"         </li>" + Environment.NewLine);

                bool SetUploadRemote = true;
                string SetUploadRemoteValue = $@"         $(""#Uploaderfile{c.ID}"").prop(""href"",data.filename).text(data.filename).show();" + Environment.NewLine
                                            + $@"         {c.GetJqueryElement()}.val(data.filename);" + Environment.NewLine
                                            + $@"         $(""#Uploadershowbox{c.ID}"").show(100);" + Environment.NewLine;

                var sb_javascripts = new StringBuilder();
                sb_javascripts.Append($@"    Uploaderdelfile(""#Uploaderdel{c.ID}"",""#{c.ID}"",""#Uploaderfile{c.ID}"");" + Environment.NewLine);
                // An existing value leaves the show box visible, so a saved font file appears at
                // page load without any upload.
                if (string.IsNullOrWhiteSpace(c.Value))
                {
                    sb_javascripts.Append($@"         $(""#Uploadershowbox{c.ID}"").hide();" + Environment.NewLine);
                }

                if (SetUploadRemote)
                {
                    sb_javascripts.Append($@"Uploaderremoteimg(""#Uploaderremote{c.ID}""," + c.GetJqueryElement() + $@",""{CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote")}"",""{(int)c.UploadType}""" + Environment.NewLine);
                    sb_javascripts.Append(@",function(data){" + Environment.NewLine);
                    sb_javascripts.Append($@"{SetUploadRemoteValue}");
                    sb_javascripts.Append(@"    }" + Environment.NewLine);
                    sb_javascripts.Append(@");" + Environment.NewLine);
                }

                //外殼樣式
                var sb_main = new StringBuilder();
                // Same shell call as the other font builders.
                sb_main.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, true, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, SetUploadRemote, sb_extra_files.ToString(), false, c.UploadType, SetUploadRemoteValue, sb_javascripts.ToString(), false, null, null));

                return sb_main.ToString();
            }
            return "";
        }

        /// <summary>
        /// Returns the shared uploader script list unchanged.
        /// </summary>
        private static MyDictionary<string, Lanravia.Enum.ScriptType> Get_UploaderWoffFile_RequiredScriptList()
        {
            return Get_Uploader_RequiredScriptList();
        }

        #region LayUI版本
        /// <summary>
        /// Extension entry point for the woff control, forwarding to ToHtml.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToLayHtml(this UIContextBase.UploaderWoffFile c)
        {
            return ToHtml(c);
        }
        #endregion

        #region 一般舊版本
        /// <summary>
        /// The result pairs the shared script list with the woff markup. A null control gives the
        /// list and an empty string.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderWoffFile c)
        {
            //必要+自己的js列表
            var RequiredScriptList = Get_UploaderWoffFile_RequiredScriptList();

            return new KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string>(
                RequiredScriptList,
                Get_UploaderWoffFile_ToHtml(c)
            );
        }
        #endregion

        /// <summary>
        /// 下拉選項
        /// </summary>
        public class SelectOption
        {
            /// <summary>
            /// Holds one drop-down option's text, with its value and state flags alongside it. The
            /// lowercase property names are used exactly as they stand.
            /// </summary>
            public string name { get; set; }

            /// <summary>
            /// This is the option's submitted value, kept separate from the display text in name.
            /// </summary>
            public string value { get; set; }

            /// <summary>
            /// The selected and disabled flags are plain booleans and default to false when they
            /// are not set.
            /// </summary>
            public bool selected { get; set; }

            public bool disabled { get; set; }
        }
    }
}
