/* layui 扩展模块 LanraviaCodeMirror：render(选择器) 把 textarea 换成 CodeMirror 编辑器，内容变化时写回 textarea */
layui.define(function (exports) {
    exports("LanraviaCodeMirror", {
        render: function (el) {
            var ta = layui.$(el)[0];
            var editor = CodeMirror.fromTextArea(ta, { lineNumbers: true, mode: "htmlmixed", selectionPointer: true, readOnly: ta.readOnly || ta.disabled });
            editor.on("change", function () { editor.save(); layui.$(ta).change(); });
            return editor;
        }
    });
});
