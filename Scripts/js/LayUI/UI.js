/* 后台公用脚本：生成的页面代码调用的全局函数（提示、弹层、Ajax提交、Cookie、地址参数） */
var xmlSelectList = [];

function getLayer() {
    return window.layui && layui.layer ? layui.layer : (window.layer || null);
}

/* 取地址栏参数 */
function getQueryString(name) {
    var m = window.location.search.substr(1).match(new RegExp("(^|&)" + name + "=([^&]*)(&|$)", "i"));
    return m ? decodeURIComponent(m[2].replace(/\+/g, " ")) : null;
}

/* 写Cookie，time为毫秒 */
function setCookie(name, value, time) {
    var s = name + "=" + encodeURIComponent(value) + ";path=/";
    if (time) {
        var d = new Date();
        d.setTime(d.getTime() + time);
        s += ";expires=" + d.toUTCString();
    }
    document.cookie = s;
}

function getCookie(name) {
    var m = document.cookie.match(new RegExp("(^| )" + name + "=([^;]*)(;|$)"));
    return m ? decodeURIComponent(m[2]) : null;
}

/* 执行提示后的动作：函数、back、location或地址 */
function doAlertAction(url, isTop) {
    var win = isTop ? window.top : window;
    if (typeof url === "function") {
        url();
    } else if (typeof url === "string" && url !== "") {
        if (url == "back") {
            win.history.back();
        } else if (url == "location") {
            // 在弹层iframe内时关闭弹层（弹层关闭回调会刷新列表），否则刷新本页
            if (window.parent != window && window.parent.layer && window.name && window.parent.layer.getFrameIndex(window.name)) {
                window.parent.layer.close(window.parent.layer.getFrameIndex(window.name));
            } else {
                win.location.reload();
            }
        } else {
            win.location.href = url;
        }
    }
}

/* 提示：msg内容，time秒（null则需点确定），url提示后的动作，isTop在顶层窗口跳转，type succeed/error */
function Alert(msg, time, url, isTop, type, isThrough, isMuti) {
    var layer = getLayer();
    var icon = type == "succeed" ? 1 : (type == "error" ? 2 : 0);
    if (!layer) {
        window.alert(msg);
        doAlertAction(url, isTop);
        return;
    }
    if (time === null || typeof time === "undefined" || time < 0) {
        layer.alert(msg || "", { icon: icon, end: function () { doAlertAction(url, isTop); } });
    } else {
        layer.msg(msg || "", { icon: icon, time: time * 1000 }, function () { doAlertAction(url, isTop); });
    }
}

/* 加载提示 */
function loadTips(msg, time, isTop, url, isShade) {
    var layer = getLayer();
    if (layer) {
        layer.msg(msg, { time: (time || 2) * 1000, shade: isShade ? 0.1 : 0 });
    }
}

/* 确认框 */
function TipsConfirm(msg, yes, cancel) {
    var layer = getLayer();
    if (!layer) {
        if (window.confirm(msg)) { if (yes) yes(); } else if (cancel) { cancel(); }
        return;
    }
    layer.confirm(msg, { icon: 3 }, function (index) {
        layer.close(index);
        if (yes) yes();
    }, function () {
        if (cancel) cancel();
    });
}

/* 关闭弹层，type为layer类型（page、iframe、dialog、loading、tips），为空则全部 */
function TipsClose(type) {
    var layer = getLayer();
    if (layer) {
        layer.closeAll(type);
    }
}

/* 弹出iframe层 */
function OpenTitleHtml(title, url, width, height, end) {
    var layer = getLayer();
    if (!layer) {
        window.open(url);
        return;
    }
    layer.open({
        type: 2,
        title: title || false,
        content: url,
        area: [width || "90%", height || "90%"],
        maxmin: true,
        end: end
    });
}

function OpenHtml(url, width, height, end) {
    OpenTitleHtml(false, url, width, height, end);
}

/* 提交数据，answer为ResultModel */
function postdata(url, data, success, async, isShowLoading, before, error) {
    var layer = getLayer();
    var loading = null;
    $.ajax({
        url: url,
        type: "POST",
        data: data,
        dataType: "json",
        async: async !== false,
        beforeSend: function () {
            if (isShowLoading !== false && layer) loading = layer.load(1);
            if (before) before();
        },
        success: function (msg) {
            if (success) success(msg);
        },
        error: function (xhr, textStatus, errorThrown) {
            if (error) error(textStatus, errorThrown || textStatus);
        },
        complete: function () {
            if (loading !== null) layer.close(loading);
        }
    });
}

/* 回车触发按钮 */
function setEnterClick(btn) {
    $(document).on("keydown", function (e) {
        if (e.keyCode == 13 && !$(e.target).is("textarea")) {
            $(btn).click();
            return false;
        }
    });
}

/* 重新渲染layui表单 */
function renderForm() {
    if (window.layui) {
        layui.use("form", function () { layui.form.render(); });
    }
}

/* 联动下拉：把接口返回的{value,text,selected}列表填入select */
function bindselect(el, url, data, callback) {
    postdata(url, data, function (msg) {
        var s = $(el);
        s.find("option[value!='']").remove();
        if (msg.success && msg.content) {
            $.each(msg.content, function (i, item) {
                s.append($("<option></option>").val(item.value).text(item.text).prop("selected", !!item.selected));
            });
        }
        // 页面上显示的是 xmSelect 控件：按新选项重建
        $.each(xmlSelectList, function (i, m) {
            if (m.ID == s.attr("id")) m.xmSelect.update({ data: s.find("option[value!='']").map(function () { return { name: $(this).text(), value: this.value, selected: this.selected }; }).get() });
        });
        if (callback) callback(msg);
    }, true, false);
}

/* 等比缩放图片到width*height内 */
function DrawImage(img, width, height) {
    var w = img.naturalWidth || img.width, h = img.naturalHeight || img.height;
    if (w > 0 && h > 0) {
        var r = Math.min(width / w, height / h, 1);
        img.width = Math.round(w * r);
        img.height = Math.round(h * r);
    }
}

/* 数字输入框：只收数字，失焦时按scale位小数取值并限制在min～max之间 */
$.fn.numeral = function (scale, min, max) {
    return this.on("keyup", function () {
        var s = $(this).val(), t = s.replace(scale > 0 ? /[^\d.\-]/g : /[^\d\-]/g, "");
        if (s != t) $(this).val(t);
    }).on("blur", function () {
        var v = parseFloat($(this).val());
        if (isNaN(v)) return;
        v = Math.min(Math.max(v, min), max);
        $(this).val(scale > 0 ? parseFloat(v.toFixed(Math.min(scale, 20))) : Math.round(v));
    });
};

/* KindEditor：编辑器的上传（Kindeditor_UploadJSON）与文件空间（Kindeditor_FileManager）回答 ResultModel，编辑器读其 content */
$(function () {
    if (window.KindEditor) {
        var json = KindEditor.json, ajax = KindEditor.ajax;
        KindEditor.json = function (text) { var d = json(text); return d && d.content ? d.content : d; };
        KindEditor.ajax = function (url, fn, method, param) { ajax(url, function (text) { fn(KindEditor.json(text)); }, method, param, "text"); };
    }
});
