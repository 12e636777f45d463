/*
 * Builds HTML and JavaScript text for pages to embed: script and stylesheet tags, inline script
 * and style blocks, jQuery ready handlers and event bindings, timers, a live clock, an upload
 * binding and AJAX submit handlers. Each method assembles its text with a StringBuilder or
 * String.Format and returns it without writing to the response. Library references are rooted at
 * PublicScriptPath, which is computed once from the site root and the script folder. Selectors,
 * code and paths from callers are inserted verbatim, so they must already be valid where they
 * land.
 */
using Lanravia.Enum;
using System;
using System.Linq;
using System.Text;

namespace Lanravia
{
    public class ScriptHelper
    {
        /// <summary>
        /// 基础的脚本目录(根目录+脚本目录),目录最后一个有斜杠
        /// </summary>
        private static string _PublicScriptPath = Common.GetRootDirectory() + Common.ScriptPath;

        /// <summary>
        /// 基础的脚本目录(根目录+脚本目录),目录最后一个有斜杠
        /// </summary>
        public static string PublicScriptPath
        {
            get
            {
                // Fixed when the type is first initialized from Common.GetRootDirectory() and
                // Common.ScriptPath; later changes to those values are not reflected here.
                return _PublicScriptPath;
            }
        }

        /// <summary>
        /// js String
        /// </summary>
        static string strJs = "<script language=\"javascript\" type=\"text/javascript\" src=\"{0}\"></script>" + System.Environment.NewLine;
        /// <summary>
        /// css String
        /// </summary>
        static string strCss = "<link rel=\"stylesheet\" href=\"{0}\" type=\"text/css\" />" + System.Environment.NewLine;

        /// <summary>
        /// 获取脚本路径
        /// </summary>
        /// <param name="strPathList"></param>
        /// <returns></returns>
        public static string GetScriptPath(MyDictionary<string, ScriptType> strPathList)
        {
            StringBuilder str = new StringBuilder();
            if (strPathList != null)
            {
                // Tags are emitted in the dictionary's enumeration order, one per entry. Because
                // keys are unique, the same path cannot appear twice with different types, and any
                // ScriptType value not handled below adds nothing.
                foreach (var item in strPathList)
                {
                    //JS地址
                    if (item.Value == ScriptType.javascript)
                    {
                        str.Append(ScriptHelper.GetJsPath(item.Key));
                    }
                    // CSS地址
                    else if (item.Value == ScriptType.css)
                    {
                        str.Append(ScriptHelper.GetCssPath(item.Key));
                    }
                    // JS地址，兼容IE小于8的版本
                    else if (item.Value == ScriptType.ifltie8javascript)
                    {
                        // IE conditional comment: browsers that do not honor it see only an HTML
                        // comment and skip the script. lt IE 8 loads the file only on IE versions
                        // below 8.
                        str.Append("<!--[if lt IE 8]>" + System.Environment.NewLine + ScriptHelper.GetJsPath(item.Key) + "<![endif]-->" + System.Environment.NewLine);
                    }
                    // JS地址，兼容IE小于9的版本
                    else if (item.Value == ScriptType.ifltie9javascript)
                    {
                        str.Append("<!--[if lt IE 9]>" + System.Environment.NewLine + ScriptHelper.GetJsPath(item.Key) + "<![endif]-->" + System.Environment.NewLine);
                    }
                    // JS地址，兼容IE小于6的版本
                    else if (item.Value == ScriptType.ifie6javascript)
                    {
                        str.Append("<!--[if IE 6]>" + System.Environment.NewLine + ScriptHelper.GetJsPath(item.Key) + "<![endif]-->" + System.Environment.NewLine);
                    }
                    // JS内容
                    else if (item.Value == ScriptType.javacontent)
                    {
                        // For javacontent, the key is script source rather than a path, wrapped in
                        // an inline block. GetJavaScript already ends in a newline, so this adds a
                        // blank line.
                        str.Append(ScriptHelper.GetJavaScript(item.Key) + System.Environment.NewLine);
                    }
                }
            }
            return str.ToString();
        }

        #region 常用生成

        /// <summary>
        /// 引用JS
        /// </summary>
        public static string GetJsPath(string strPath)
        {
            // Same markup as strJs. The path is inserted as given, without trimming or escaping.
            return String.Format("<script language=\"javascript\" type=\"text/javascript\" src=\"{0}\"></script>" + System.Environment.NewLine, strPath);
        }

        /// <summary>
        /// 引用CSS
        /// </summary>
        public static string GetCssPath(string strPath)
        {
            // Trims surrounding whitespace from the path; a null path throws at Trim.
            return String.Format("<link rel=\"stylesheet\" href=\"{0}\" type=\"text/css\" />" + System.Environment.NewLine, strPath.Trim());
        }

        /// <summary>
        /// 拼接JS
        /// </summary>
        public static string GetJavaScript(string Content)
        {
            // Places the script element tags and the content on separate lines. The content is not
            // escaped, so a literal closing script tag inside it ends the block early.
            StringBuilder str = new StringBuilder();
            str.AppendLine("<script language=\"javascript\" type=\"text/javascript\">");

            str.AppendLine(Content);

            str.AppendLine("</script>");
            return str.ToString();
        }

        /// <summary>
        /// 拼接CSS
        /// </summary>
        public static string GetCssContent(string Content)
        {
            // Same shape as GetJavaScript, but with a style element.
            StringBuilder str = new StringBuilder();
            str.AppendLine("<style type=\"text/css\">");

            str.AppendLine(Content);

            str.AppendLine("</style>");
            return str.ToString();
        }

        /// <summary>
        /// 获取页面加载JS
        /// </summary>
        /// <param name="Content"></param>
        /// <param name="front">针对extjs前端显示</param>
        /// <returns></returns>
        public static string GetJqueryScript(string Content, string front = "")
        {
            // front is placed inside the script block before the ready handler, so it runs as soon
            // as the block is parsed, while Content waits for DOM ready. jQuery must be referenced
            // earlier on the page. An empty front still produces a blank line.
            StringBuilder str = new StringBuilder();

            str.AppendLine("<script language=\"javascript\" type=\"text/javascript\">");
            //为ExtJS补东西
            str.AppendLine(front);
            str.AppendLine("$(document).ready(function(){");

            str.AppendLine(Content);

            str.AppendLine("});");
            str.AppendLine("</script>");
            return str.ToString();
        }

        /// <summary>
        /// 获取页面加载JS（没有转行）
        /// </summary>
        /// <param name="Content"></param>
        /// <returns></returns>
        public static string GetJqueryScriptNoBr(string Content)
        {
            // Output equals GetJqueryScript with no front and without the blank line that front
            // produces.
            StringBuilder str = new StringBuilder();
            str.AppendLine("<script language=\"javascript\" type=\"text/javascript\">");

            str.AppendLine("$(document).ready(function(){");
            str.AppendLine(Content);

            str.AppendLine("});");
            str.AppendLine("</script>");
            return str.ToString();
        }

        /// <summary>
        /// 调用动作
        /// </summary>
        /// <param name="el">选择器</param>
        /// <param name="act">动作</param>
        /// <param name="content"></param>
        /// <param name="isRun">是否运行</param>
        /// <param name="timeOut">运行时间</param>
        /// <returns></returns>
        public static string GetBindScript(string el, string act, string content, bool isRun = false, int timeOut = 0)
        {
            // Binds content as the handler for event act on elements matching el. With isRun, the
            // event is also fired by calling the jQuery method of the same name. For example, el
            // "#btn", act "click" and timeOut 500 add window.setTimeout(function(){
            // $("#btn").click(); },500); after the binding. A timeOut of zero or less fires the
            // event at once.
            StringBuilder str = new StringBuilder();
            str.AppendLine("$(\"" + el + "\").on(\"" + act + "\", function () {");

            str.AppendLine(content);

            str.AppendLine("});");
            if (isRun)
            {
                if (timeOut > 0)
                {
                    str.AppendLine("window.setTimeout(function(){");
                    str.AppendLine("$(\"" + el + "\")." + act + "();");
                    str.AppendLine("}," + timeOut + ");");
                }
                else
                {
                    str.AppendLine("$(\"" + el + "\")." + act + "();");
                }
            }
            return str.ToString();
        }

        /// <summary>
        /// 调用动作
        /// </summary>
        /// <param name="parent">父元素</param>
        /// <param name="act">动作</param>
        /// <param name="el">需要选择的元素</param>
        /// <param name="content"></param>
        /// <param name="isRun">是否运行</param>
        /// <param name="timeOut">运行时间</param>
        /// <returns></returns>
        public static string GetBindScript(string parent, string act, string el, string content, bool isRun = false, int timeOut = 0)
        {
            // Delegated form: the handler sits on parent and fires for descendants matching el, so
            // it also covers elements added later. The optional trigger calls act on el directly,
            // which reaches only the el elements present when it runs.
            StringBuilder str = new StringBuilder();
            str.AppendLine("$(\"" + parent + "\").on(\"" + act + "\",\"" + el + "\", function () {");

            str.AppendLine(content);

            str.AppendLine("});");
            if (isRun)
            {
                if (timeOut > 0)
                {
                    str.AppendLine("window.setTimeout(function(){");
                    str.AppendLine("$(\"" + el + "\")." + act + "();");
                    str.AppendLine("}," + timeOut + ");");
                }
                else
                {
                    str.AppendLine("$(\"" + el + "\")." + act + "();");
                }
            }
            return str.ToString();
        }

        /// <summary>
        /// 调用setTimeout
        /// </summary>
        /// <param name="content"></param>
        /// <param name="times">延迟时间</param>
        /// <returns></returns>
        public static string GetTimeOutScript(string content, int times)
        {
            // times is the delay in milliseconds. The timer handle is not stored, so the generated
            // code has no way to cancel it.
            StringBuilder str = new StringBuilder();
            str.AppendLine("window.setTimeout(function(){");
            str.AppendLine(content);
            str.AppendLine("}," + times + ");");
            return str.ToString();
        }

        /// <summary>
        /// 调用setInterval
        /// </summary>
        /// <param name="content"></param>
        /// <param name="times">循环时间</param>
        /// <returns></returns>
        public static string GetTimeIntervalScript(string content, int times)
        {
            // Repeats content every times milliseconds. The handle is not stored, so the
            // repetition lasts as long as the page.
            StringBuilder str = new StringBuilder();
            str.AppendLine("window.setInterval(function(){");
            str.AppendLine(content);
            str.AppendLine("}," + times + ");");
            return str.ToString();
        }

        /// <summary>
        /// iframe的特殊情况，如果登录页面是用上面方式跳转的，就跳出iframe框架再登录
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetInIframeScript(string url)
        {
            // Emits a reference to Base64.js and a block that sets top.location to url only when
            // window equals top. The url passes through UI.GetJavaEscapeValue and no quotes are
            // added here, so its result must be a complete JavaScript expression.
            return GetJsPath(PublicScriptPath + "js/base64/Base64.js") + GetJavaScript("if(window ==top){window.top.location.href = " + UI.GetJavaEscapeValue(url) + ";}");
        }


        /// <summary>
        /// 获取现在时间
        /// </summary>
        /// <returns></returns>
        public static string GetScriptTime(bool isRun = true, bool isShowWeek = false, Language lang = Language.Zh_Cn)
        {
            #region 脚本
            // A random suffix gives each call its own span id, so the update targets only the span
            // emitted with it.
            var ho = "NowTime_" + NumberHelper.RndDateTimeNum();
            StringBuilder str = new StringBuilder();
            // dateFilter pads values below 10 with a leading zero: 7 becomes '07', while 12 is
            // returned unchanged.
            str.AppendLine("function dateFilter(date){if(date < 10){return '0'+date;}return date;}");
            str.AppendLine("function getNowDate(){");
            str.AppendLine("var dateObj = new Date(); ");
            str.AppendLine("var year = dateObj.getFullYear(); ");
            // getMonth is zero-based, hence the +1: January becomes 1.
            str.AppendLine("var month = dateObj.getMonth()+1; ");
            str.AppendLine("var date = dateObj.getDate(); ");
            str.AppendLine("var day = dateObj.getDay(); ");
            // The weekday name is picked by getDay's index from 0 to 6, starting with Sunday. lang
            // changes only these names; the date text keeps the fixed year, month and day
            // characters from the literal below.
            if (isShowWeek)
            {
                if (lang == Language.En)
                {
                    str.AppendLine("var weeks = ['Sunday', 'Monday', 'Tuesday', 'Wednesday', 'Thursday', 'Friday', 'Saturday'];");
                }
                else
                {
                    str.AppendLine("var weeks = ['星期日','星期一','星期二','星期三','星期四','星期五','星期六'];");
                }
                str.AppendLine("var week = '　'+weeks[day]; ");
            }
            else
            {
                str.AppendLine("var week = ''; ");
            }
            str.AppendLine("var hour = dateObj.getHours(); ");
            str.AppendLine("var minute = dateObj.getMinutes(); ");
            str.AppendLine("var second = dateObj.getSeconds(); ");
            // Date and time are separated by two spaces: one at the end of the day literal and one
            // added as a separate string.
            str.AppendLine("var newDate = " +
                "dateFilter(year)+'年'+dateFilter(month)+'月'+dateFilter(date)+'日 '+" +
                "' '+dateFilter(hour)+':'+dateFilter(minute)+':'+dateFilter(second);");
            str.AppendLine("$('#" + ho + "').html(newDate+week);");
            if (isRun)
            {
                // With isRun, the function reschedules itself every 1000 ms, so the span refreshes
                // each second. Without isRun, the time is shown once.
                str.AppendLine("setTimeout(function(){ getNowDate(); },1000);");
            }
            str.AppendLine("};getNowDate();");
            #endregion 脚本

            // The span comes before the script, and the script runs on DOM ready, so the element
            // exists when the first update looks it up.
            return "<span id='" + ho + "'></span>" + GetJqueryScript(str.ToString());

        }

        /// <summary>
        /// 引用 jQuery
        /// </summary>
        /// <returns></returns>
        public static string GetjQuery()
        {
            StringBuilder str = new StringBuilder();
            // Fixed file name; the overload below puts the given version into the file name as
            // jQuery-{version}.min.js.
            str.AppendFormat(strJs, PublicScriptPath + "js/jQuery/jQuery.min.js");
            return str.ToString();
        }

        /// <summary>
        /// 引用 jQuery
        /// </summary>
        /// <returns></returns>
        public static string GetjQuery(string version)
        {
            StringBuilder str = new StringBuilder();
            str.AppendFormat(strJs, PublicScriptPath + "js/jQuery/jQuery-" + version + ".min.js");
            return str.ToString();
        }

        /// <summary>
        /// 引用 LayUI
        /// </summary>
        /// <returns></returns>
        public static string GetLayUI()
        {
            StringBuilder str = new StringBuilder();

            // Tags are emitted in the order written: both scripts, then both stylesheets, with
            // layui.js referenced before ui.js.
            str.AppendFormat(strJs, PublicScriptPath + "js/layui/layui.js");
            str.AppendFormat(strJs, PublicScriptPath + "js/layui/ui.js");
            str.AppendFormat(strCss, PublicScriptPath + "js/layui/css/layui.css");
            str.AppendFormat(strCss, PublicScriptPath + "js/layui/append/append.css");


            return str.ToString();
        }

        /// <summary>
        /// 引用 Vue
        /// </summary>
        /// <returns></returns>
        public static string GetVue()
        {
            StringBuilder str = new StringBuilder();
            str.AppendFormat(strJs, PublicScriptPath + "js/vue/vue.global.prod.js");
            return str.ToString();
        }
        /// <summary>
        /// 引用 Upload
        /// </summary>
        /// <returns></returns>
        public static string GetUpload()
        {
            StringBuilder str = new StringBuilder();
            str.AppendFormat(strJs, PublicScriptPath + "js/upload/Uploader.js");
            return str.ToString();
        }

        /// <summary>
        /// 引用 signalr
        /// </summary>
        /// <returns></returns>
        public static string GetSignalR()
        {
            StringBuilder str = new StringBuilder();
            str.AppendFormat(strJs, PublicScriptPath + "js/signalR/jquery.signalR-2.4.3.min.js");
            return str.ToString();
        }

        /// <summary>
        /// 引用 formValidator
        /// </summary>
        /// <returns></returns>
        public static string GetFormValidator(string ui = "")
        {
            StringBuilder str = new StringBuilder();
            // ui is prepended to the folder name with no separator: an empty value gives
            // js/FormValidator/, while "layui" gives js/layuiFormValidator/.
            str.AppendFormat(strJs, PublicScriptPath + "js/" + ui + "FormValidator/formValidator-4.1.3.js");
            str.AppendFormat(strJs, PublicScriptPath + "js/" + ui + "FormValidator/formValidatorRegex.js");
            return str.ToString();
        }

        /// <summary>
        /// 获取绑定上传控件的js脚本
        /// </summary>
        /// <param name="jquerySelect"></param>
        /// <param name="isMuti">是否多个</param>
        /// <param name="isSort">是否排序</param>
        /// <param name="queueId">上传队列空间Id</param>
        /// <returns></returns>
        public static string GetUploadBindScript(string jquerySelect, bool isMuti, bool isSort, UploadType uploadType, string successFun, string queueId = "")
        {
            // Same folder as PublicScriptPath plus js/, but recomputed on each call instead of
            // read from the cached field.
            string jspath = Common.GetRootDirectory() + Common.ScriptPath + "js/";
            // Turns a list of extensions separated by ';.' into a pipe-separated list without the
            // leading dot; .jpg;.png;.gif becomes jpg|png|gif.
            string exts = UploadHelper.GetUploadExts(uploadType).Replace(";.", "|").TrimStart('.');

            // Builds a single bindUploadBtn({...}) call as an object literal. tokenPath is
            // included only when server upload is off. adddata holds the upload type as an integer
            // followed by the text from UploadHelper.GetCookieValue, which therefore must be valid
            // object members. multiple is lower-cased so it is a JavaScript boolean.
            return new StringBuilder()
                .Append("bindUploadBtn({")
                .Append("btns:\"" + jquerySelect + "\",")
                .Append("queueID:\"" + queueId + "\",")
                .Append("jsPath:\"" + jspath + "\",")
                .Append("apiPath:\"" + CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploader") + "\",")
                .Append(UploadConfigManager.GetConfigByCache().IsUseServerUpload ? "" : "tokenPath:\"" + CommonMvc.GetItemSysApiUrl("ApiManager", "GetUploadToken") + "\",")
                .Append("extall:\"" + exts + "\",")
                .Append(string.Format("maxsize:{0},", UploadHelper.GetMaxSize(uploadType)))
                .Append(string.Format("adddata:{{\"uploadtype\":{0},{1}}},", (int)uploadType, UploadHelper.GetCookieValue()))
                .Append("complete:function(data,index,upload){" + successFun + "},")
                .Append("multiple:" + isMuti.ToString().ToLower() + ",")
                .Append("auto:true")
                .Append("});")
                .ToString();

        }

        /// <summary>
        /// 获取复制到剪切板的JS
        /// </summary>
        /// <returns></returns>
        public static MyDictionary<string, ScriptType> GetZclipScriptList()
        {
            // A one-entry list for GetScriptPath: the key is the full ZeroClipboard path and the
            // value marks it as a plain script reference.
            var myScript = new MyDictionary<string, ScriptType>()
            {
                { PublicScriptPath+"js/ZClip/ZeroClipboard.js",ScriptType.javascript}
            };
            return myScript;
        }

        /// <summary>
        /// 提交AJAX
        /// </summary>
        /// <param name="Param"></param>
        /// <param name="successCode"></param>
        /// <param name="BeforeFunction"></param>
        /// <param name="CallBackBeforeFunction"></param>
        /// <param name="IsAsync"></param>
        /// <param name="IsShowLoading"></param>
        /// <returns></returns>
        public static string PostAjax(string btn, string action, string Param, string SuccessCode = "", string CallBackBeforeFunction = "", string BeforeFunction = "", bool SetEnterClick = false, bool IsAsync = true, bool IsShowLoading = true, string delegateEle = "", bool IsThrough = false, bool IsMuti = false)
        {
            StringBuilder script = new StringBuilder();
            // With delegateEle, clicks are delegated from that container to elements matching btn,
            // so buttons added later also respond. Otherwise, the handler binds only to elements
            // that exist when the script runs.
            if (!string.IsNullOrWhiteSpace(delegateEle))
            {
                script.AppendFormat("$(\"{0}\").on(\"click\",\"{1}\", function()", delegateEle, btn);
            }
            else
            {
                script.AppendFormat("$(\"{0}\").on(\"click\", function()", btn);
            }
            script.AppendLine("{");
            script.AppendLine("var that=$(this);");
            // The disabled property blocks double submission: the before-send callback sets it,
            // and the success and error paths both clear it.
            script.AppendLine("if(!$(that).prop(\"disabled\")){");
            // Param is appended right after the id property, so it must be empty or start with a
            // comma, such as ,"name":$("#name").val(). $.extend copies everything into a fresh
            // object.
            script.AppendLine("var dat = $.extend(true,{},{");
            script.AppendLine("\"id\":getQueryString(\"id\")");
            script.AppendLine(Param);
            script.AppendLine("});");
            // postdata receives, in order: URL, data, reply callback, async flag, loading flag,
            // before-send callback and error callback.
            script.AppendFormat("postdata(\"{0}\",dat,function(msg)", action);
            script.AppendLine("{");
            // CallBackBeforeFunction runs on every server reply, before msg.success is tested.
            script.AppendLine(CallBackBeforeFunction);
            script.AppendLine("if(msg.success) { ");
            if (!string.IsNullOrWhiteSpace(SuccessCode))
            {
                script.AppendLine(SuccessCode);
            }
            else
            {
                // Booleans are lower-cased so that True and False become the JavaScript literals
                // true and false.
                script.AppendFormat("Alert(msg.showMessage,3,msg.content,false,\"succeed\",{0},{1});", IsThrough.ToString().ToLower(), IsMuti.ToString().ToLower());
            }
            script.AppendLine();
            // When the reply asks for login, msg.content opens in a window 90% wide and 90% high
            // instead of an error alert.
            script.AppendLine("} else if(msg.isNeedLogin){ ");
            script.AppendLine("	window.OpenHtml(msg.content,\"90%\",\"90%\");");
            script.AppendLine("} else { ");
            script.AppendFormat("	Alert(msg.showMessage,3,msg.content,false,\"error\",{0},{1});", IsThrough.ToString().ToLower(), IsMuti.ToString().ToLower());
            script.AppendLine("} 			");
            script.AppendLine(" $(that).prop(\"disabled\",false);");
            script.AppendLine(" }");
            script.AppendFormat(" ,{0},{1}", IsAsync.ToString().ToLower(), IsShowLoading.ToString().ToLower());
            script.AppendLine(" ,function(){");
            script.AppendLine("	  $(that).prop(\"disabled\",true);	");
            script.AppendLine(BeforeFunction);
            script.AppendLine(" },function(textStatus, errorThrown){  ");
            script.AppendLine(" $(that).prop(\"disabled\",false);");
            // On a request failure, the generic alert appears only when no CallBackBeforeFunction
            // was given. Otherwise, that same code runs here too, so it must work both with the
            // reply and with the error arguments.
            if (string.IsNullOrWhiteSpace(CallBackBeforeFunction))
            {
                script.AppendFormat("Alert('网络请求出错：'+errorThrown,3,null,false,'error',{0},{1});", IsThrough.ToString().ToLower(), IsMuti.ToString().ToLower());
            }
            else
            {
                script.AppendLine(CallBackBeforeFunction);
            }
            script.AppendLine(" })  ");
            script.AppendLine(" }");
            // Returning false from a jQuery handler cancels the default action and stops bubbling,
            // so a submit button does not also post its form.
            script.AppendLine("return false;");
            script.AppendLine("});");

            // setEnterClick is always given btn directly, even when clicks are delegated through
            // delegateEle.
            if (SetEnterClick)
            {
                script.AppendFormat("setEnterClick($(\"{0}\"));", btn);
            }
            return script.ToString();
        }
        /// <summary>
        /// 提交AJAX方法体
        /// </summary>
        /// <param name="successCode"></param>
        /// <param name="CallBackBeforeFunction"></param>
        /// <param name="IsAsync"></param>
        /// <param name="IsShowLoading"></param>
        /// <returns></returns>
        public static string PostAjaxContent(string actionUrl, string param, string successCode = "", string callBackBeforeFunction = "", string beforeFunction = "", string afterFunction = "", bool isAsync = true, bool isShowLoading = true, bool isThrough = false, bool isMuti = true)
        {
            // Produces only the request code, with no click binding and no disabled guard, so the
            // caller places it inside its own handler. Unlike PostAjax, isMuti defaults to true
            // and the parts are joined without line breaks, except after successCode.
            StringBuilder script = new StringBuilder()
                .Append("var dat = $.extend(true,{},{")
                .Append("\"id\":getQueryString(\"id\")")
                .Append(param)
                .Append("});")
                .AppendFormat("postdata(\"{0}\",dat,function(msg)", actionUrl)
                .Append("{")
                .Append(callBackBeforeFunction)
                .Append("if(msg.success) { ");
            if (!string.IsNullOrWhiteSpace(successCode))
            {
                script.AppendLine(successCode);
            }
            else
            {
                script.AppendFormat("Alert(msg.showMessage,3,msg.content,false,\"succeed\",{0},{1});", isThrough.ToString().ToLower(), isMuti.ToString().ToLower());

            }
            // afterFunction follows the whole if/else chain, so it runs on every reply whatever
            // its outcome.
            script.Append("} else if(msg.isNeedLogin){ ")
                .Append("	window.OpenHtml(msg.content,\"90%\",\"90%\");")
                .Append("} else { ")
                .AppendFormat("	Alert(msg.showMessage,3,msg.content,false,\"error\",{0},{1});", isThrough.ToString().ToLower(), isMuti.ToString().ToLower())
                .Append("} 			")
                .Append(afterFunction)
                .Append(" }")
                .AppendFormat(" ,{0},{1}", isAsync.ToString().ToLower(), isShowLoading.ToString().ToLower())
                .Append(" ,function(){")
                .Append(beforeFunction)
                .Append(" },function(textStatus, errorThrown){  ");
            if (string.IsNullOrWhiteSpace(callBackBeforeFunction))
            {
                script.AppendFormat("Alert('网络请求出错：'+errorThrown,3,null,false,'error',{0},{1});", isThrough.ToString().ToLower(), isMuti.ToString().ToLower());
            }
            else
            {
                script.AppendLine(callBackBeforeFunction);
            }
            // Closes the error callback and the postdata call. No return false is added, because
            // no event handler is generated here.
            script.AppendLine("}); ");
            return script.ToString();
        }
        #endregion 常用生成
    }
}
