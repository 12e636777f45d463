/*
 * Assembles a Vue 3 app as strings. Fluent Add methods append text to separate builders for the
 * template, data, computed, mounted, beforeDestroy, window-resize and methods parts, and
 * ToHtmlString and ToScriptString later splice them into fixed markup. Fragments are joined by
 * position: data and methods entries each begin with a comma so they follow the built-in members,
 * while computed entries put commas only between themselves. The generated app always defines
 * isForceUpdate, checkWindowScreenResize and updateData. Mounted runs the resize handler once,
 * subscribes it to window resize, runs the added mounted code and finally calls updateData, which
 * calls afterRender on the next tick if a method with that name was added.
 */
using System;
using System.Text;

namespace Lanravia.ViewUI
{
    /// <summary>
    /// Vue代码生成工具
    /// </summary>
    public class VueHelper
    {
        /// <summary>
        /// 模板字符集
        /// </summary>
        StringBuilder templateBuilder = new StringBuilder();
        /// <summary>
        /// 数据字符集
        /// </summary>
        StringBuilder dataBuilder = new StringBuilder();
        /// <summary>
        /// 计算属性
        /// </summary>
        StringBuilder computedBuilder = new StringBuilder();
        /// <summary>
        /// 控件加载完毕
        /// </summary>
        StringBuilder mountedBuilder = new StringBuilder();
        /// <summary>
        /// 销毁事件
        /// </summary>
        StringBuilder beforeDestroyBuilder = new StringBuilder();
        /// <summary>
        /// 页面改变事件
        /// </summary>
        StringBuilder windowResizeBuilder = new StringBuilder();
        /// <summary>
        /// 方法集合
        /// </summary>
        StringBuilder methodsBuilder = new StringBuilder();
        #region 构造函数和方法
        /// <summary>
        /// All builders start empty, so a helper with nothing added still produces a complete app
        /// definition containing only the built-in members.
        /// </summary>
        public VueHelper()
        {
        }
        /// <summary>
        /// 构建实体
        /// </summary>
        /// <returns></returns>
        public static VueHelper Builder()
        {
            // Equivalent to the constructor; it exists so calls can chain from a static entry
            // point.
            return new VueHelper();
        }
        #endregion
        /// <summary>
        /// Vue编号
        /// </summary>
        private string ID { get; set; }
        /// <summary>
        /// 设置Vue编号
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public VueHelper SetID(string id)
        {
            // Used unchanged as the wrapper div id, in the '#id' mount selector and as the prefix
            // of the const {id}_vue variable, so it has to fit all three. Without it, each output
            // method builds its own id from NumberHelper.RndTimeNum.
            ID = id;
            return this;
        }
        #region Vue遵循版本设置
        //Vue遵循V3版本代码
        #endregion
        #region Vue模板字符串
        /// <summary>
        /// 增加模板
        /// </summary>
        /// <param name="template"></param>
        /// <returns></returns>
        public VueHelper AddTemplate(string template)
        {
            // Template text is appended in call order, with no separator and no escaping.
            templateBuilder.Append(template);
            return this;
        }
        /// <summary>
        /// 增加模板
        /// </summary>
        /// <param name="whereIF"></param>
        /// <param name="template"></param>
        /// <returns></returns>
        public VueHelper AddTemplateIF(bool whereIF, string template)
        {
            // Lets a caller include optional markup inside a chain without breaking it; when
            // whereIF is false, nothing is appended.
            if (whereIF)
            {
                templateBuilder.Append(template);
            }
            return this;
        }
        #endregion
        #region Vue数据查询
        /// <summary>
        /// 增加变量
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public VueHelper AddData(string key, object value)
        {
            // Every data entry starts with a comma because ToScriptString places these entries
            // after the fixed isForceUpdate:false member. A null value becomes the script literal
            // null; any other value goes through Lanravia_ToJsonString. A key added twice appears
            // twice in the object literal.
            dataBuilder.Append("," + key + ":" + (value == null ? "null" : value.Lanravia_ToJsonString()));
            return this;
        }
        /// <summary>
        /// 增加变量
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public VueHelper AddRawData(string key, string value)
        {
            // The value is inserted as a raw JavaScript expression, so AddRawData("rows","[]")
            // appends ",rows:[]".
            dataBuilder.Append("," + key + ":" + value);
            return this;
        }
        /// <summary>
        /// 增加变量
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public VueHelper AddEvalData(string key, string value)
        {
            // The value is a JavaScript expression that yields a string at runtime; it is wrapped
            // in parentheses and evaluated. For example, AddEvalData("cfg","json") appends
            // ",cfg:eval(\"(\"+json+\")\")", and the parentheses let an object-literal string
            // parse as an expression.
            dataBuilder.Append("," + key + ":eval(\"(\"+" + value + "+\")\")");
            return this;
        }
        /// <summary>
        /// 增加转义变量
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public VueHelper AddEscapeData(string key, string value)
        {
            // The value is passed through EncodingHelper.GetJsUseValue before it is inserted, and
            // null becomes the literal null.
            dataBuilder.Append("," + key + ":" + (value == null ? "null" : EncodingHelper.GetJsUseValue(value)));
            return this;
        }
        /// <summary>
        /// 增加转义变量
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public VueHelper AddEvalEscapeData(string key, string value)
        {
            // Combines encoding with eval. A null value yields eval("("+null+")"), which evaluates
            // "(null)" and so gives null.
            dataBuilder.Append("," + key + ":eval(\"(\"+" + (value == null ? "null" : EncodingHelper.GetJsUseValue(value)) + "+\")\")");
            return this;
        }
        /// <summary>
        /// 增加计算
        /// </summary>
        /// <param name="key">名称</param>
        /// <param name="computedContent">计算内容</param>
        /// <returns></returns>
        public VueHelper AddComputed(string key, string computedContent)
        {
            // The computed object holds nothing else, so commas go only between entries: two calls
            // give "a(){...},b(){...}".
            if (computedBuilder.Length > 0)
            {
                computedBuilder.Append(",");
            }
            // Each getter starts with let that=this, so computedContent can refer to the component
            // as that.
            computedBuilder.Append(key + "(){let that=this;" + computedContent + "}");
            return this;
        }
        #endregion
        #region Vue事件
        /// <summary>
        /// 加载完毕
        /// </summary>
        /// <param name="mountedContent"></param>
        /// <returns></returns>
        public VueHelper AddMounted(string mountedContent)
        {
            // Null is appended as nothing. Fragments are concatenated without separators, so each
            // one must terminate its own statements; they run after the resize setup and before
            // updateData.
            mountedBuilder.Append(mountedContent ?? "");
            return this;
        }
        /// <summary>
        /// 销毁窗体
        /// </summary>
        /// <param name="beforeDestroyContent"></param>
        /// <returns></returns>
        public VueHelper AddDestroy(string beforeDestroyContent)
        {
            // This content runs after the built-in removal of the resize listener in
            // beforeDestroy.
            beforeDestroyBuilder.Append(beforeDestroyContent ?? "");
            return this;
        }
        #endregion
        #region 增加事件
        /// <summary>
        /// 窗体大小改变
        /// </summary>
        /// <param name="windowResizeContent"></param>
        /// <returns></returns>
        public VueHelper AddWindowResize(string windowResizeContent)
        {
            // The content becomes the body of checkWindowScreenResize, which mounted calls once
            // and every later window resize calls again.
            windowResizeBuilder.Append(windowResizeContent ?? "");
            return this;
        }
        /// <summary>
        /// 增加方法
        /// </summary>
        /// <param name="key">名称</param>
        /// <param name="methodContent">事件</param>
        /// <returns></returns>
        public VueHelper AddMethods(string key, string methodContent)
        {
            // A key containing "(" is taken as a full signature, so "save(row)" gives
            // ",save(row){let that=this;...}". Otherwise "()" is added, so "save" gives
            // ",save(){...}". The leading comma places the entry after updateData.
            if ((key ?? "").IndexOf("(") > -1)
            {
                methodsBuilder.Append("," + key + "{let that=this;" + methodContent + "}");
            }
            else
            {
                methodsBuilder.Append("," + key + "(){let that=this;" + methodContent + "}");
            }
            return this;
        }
        #endregion
        #region 输出Vue字符串
        /// <summary>
        /// 输出Vue字符串
        /// </summary>
        /// <returns></returns>
        public string ToScriptString(string useString = "")
        {
            // A blank ID falls back to "template_" plus NumberHelper.RndTimeNum().
            string id = string.IsNullOrWhiteSpace(this.ID) ? "template_" + NumberHelper.RndTimeNum() : this.ID;
            // The parts are emitted in a fixed order: data, computed, mounted, beforeDestroy, then
            // methods. useString is spliced between createApp(...) and .mount, for example
            // ".use(plugin)", since app.use returns the app.
            return new StringBuilder()
            .Append("<script language=\"javascript\" type=\"text/javascript\">")
            .Append("const " + id + "_vue = Vue.createApp({")
            .Append("data:function(){")
            .Append("return {")
            .Append("isForceUpdate:false")
            .Append(dataBuilder.ToString())
            .Append("};")
            .Append("},")
            .Append("computed:{" + computedBuilder.ToString() + "},")
            .Append("mounted(){let that=this;")
            .Append("that.checkWindowScreenResize();window.addEventListener('resize', that.checkWindowScreenResize);")
            .Append(mountedBuilder.ToString())
            .Append("that.updateData();")
            .Append("},")
            .Append("beforeDestroy() {let that=this;")
            .Append("window.removeEventListener('resize', that.checkWindowScreenResize);")
            .Append(beforeDestroyBuilder.ToString())
            .Append("},")
            .Append("methods:{")
            .Append("checkWindowScreenResize(){let that = this;")
            .Append(windowResizeBuilder.ToString())
            .Append("},")
            .Append("updateData(){")
            .Append("let that = this;")
            .Append("that.$nextTick(()=>{that.afterRender&&that.afterRender();});")
            .Append("}")
            .Append(methodsBuilder.ToString())
            .Append("}")
            .Append("})" + useString + ".mount('#" + id + "');")
            .Append("</script>")
            .ToString();
        }

        /// <summary>
        /// 输出Vue的HTML字符串
        /// </summary>
        /// <param name="isHasApp">是否创建APP实例</param>
        /// <returns></returns>
        public string ToHtmlString(bool isHasApp = true)
        {
            // When true, the template is wrapped in a div carrying the mount id, followed by a
            // clearing div. When false, the bare template is returned with no id.
            if (isHasApp)
            {
                string id = string.IsNullOrWhiteSpace(this.ID) ? "template_" + NumberHelper.RndTimeNum() : this.ID;
                return new StringBuilder()
                .Append("<div style=\"display:inline-block;width:100%;height:auto;\" id=\"" + id + "\">")
                .Append(templateBuilder.ToString())
                .Append("<div style=\"clear:both;\"></div>")
                .Append("</div>")
                .ToString();
            }
            return templateBuilder.ToString();
        }

        /// <summary>
        /// 输出Vue的HTML字符串
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // HTML comes before the script because the script mounts at once, and the '#id'
            // element must already exist when it runs.
            return new StringBuilder()
            .AppendLine(ToHtmlString(true))
            .Append(ToScriptString(""))
            .ToString();
        }
        #endregion
        #region 自定义处理
        /// <summary>
        /// 拖动列表
        /// </summary>
        /// <param name="showListID">显示列表ID</param>
        /// <param name="dataKey">拖动数据目标字段</param>
        /// <returns></returns>
        public VueHelper AddListSortable(string showListID, string dataKey)
        {
            // Adds the Sortable setup to mounted code, because the list element exists only after
            // mounting. onEnd rebuilds the data array, giving each item an Index equal to its new
            // position. For example, with [A,B,C,D], oldIndex 3 and newIndex 1: at i=1 it pushes D
            // then B, at i=2 C, and at i=3 it skips, giving [A,D,B,C]. With oldIndex 0 and
            // newIndex 2 the result is [B,C,A]. The new list is deep-merged into the existing
            // array.
            mountedBuilder.Append("var sortable_" + showListID + " = Sortable.create($('#" + showListID + "')[0],")
            .Append("")
            .Append(" draggable:'li',")
            .Append("animation:150,")
            .Append("handle:'.img_move',")
            .Append("onEnd:function(evt){")
            .Append("let newList = [];")
            .Append("for(let i=0;i<that." + dataKey + ".length;i++)")
            .Append("{")
            .Append("if(i==evt.newIndex && evt.oldIndex>=evt.newIndex){")
            .Append("newList.push($.extend({},that." + dataKey + "[evt.oldIndex],{'Index':newList.length}));")
            .Append("}")
            .Append("if(i!=evt.oldIndex){")
            .Append("newList.push($.extend({},that." + dataKey + "[i],{'Index':newList.length}));")
            .Append("}")
            .Append("if(i==evt.newIndex && evt.oldIndex<evt.newIndex){")
            .Append("newList.push($.extend({},that." + dataKey + "[evt.oldIndex],{'Index':newList.length}));")
            .Append("}")
            .Append("}")
            .Append("that." + dataKey + " = $.extend(true,that." + dataKey + ",newList);")
            .Append("that.updateData();")
            .Append("}")
            .Append("}")
            .Append(");");
            // The handler above ends with updateData, so an afterRender method, if one was added,
            // runs again after every drop.
            return this;
        }
        #endregion
    }
}
