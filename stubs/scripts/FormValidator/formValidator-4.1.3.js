/* 表单验证：只实现生成的表单脚本调用的部分（initConfig、formValidator及其链式验证器、reloadAutoTip、pageIsValid），
   错误用 UI.js 的 Alert 提示 */
(function ($) {
    var groups = {};

    function getGroup(name) {
        return groups[name] || (groups[name] = { config: {}, items: [] });
    }

    function valueOf(el) {
        var e = $(el);
        if (e.is(":checkbox,:radio")) {
            return $("[name='" + e.attr("name") + "']:checked").map(function () { return this.value; }).get().join(",");
        }
        var v = e.val();
        return $.isArray(v) ? v.join(",") : (v == null ? "" : String(v));
    }

    function sizeOf(el, value) {
        var e = $(el);
        if (e.is("select")) {
            return e.find("option:selected").filter(function () { return this.value !== ""; }).length;
        }
        if (e.is(":checkbox,:radio")) {
            return $("[name='" + e.attr("name") + "']:checked").length;
        }
        return value.length;
    }

    function checkInput(o, el, value) {
        if (o.empty && value !== "") {
            if (o.empty.leftEmpty === false && /^\s/.test(value) || o.empty.rightEmpty === false && /\s$/.test(value)) {
                return o.empty.emptyError || o.onError;
            }
        }
        var min = o.min, max = o.max;
        if (o.type == "size") {
            var n = sizeOf(el, value);
            if (min !== "" && n < min || max !== "" && max != -1 && n > max) return o.onError;
        } else if (o.type == "number") {
            if (value === "" || isNaN(value) || (!o.isDouble && !/^[+-]?\d+$/.test($.trim(value)))) return o.onError;
            var f = parseFloat(value);
            if (min !== "" && f < parseFloat(min) || max !== "" && f > parseFloat(max)) return o.onError;
        } else if (o.type == "date" || o.type == "datetime") {
            var d = Date.parse(value.replace(/-/g, "/"));
            if (value !== "" && isNaN(d)) return o.onError;
            if (min !== "" && d < Date.parse(String(min).replace(/-/g, "/")) || max !== "" && d > Date.parse(String(max).replace(/-/g, "/"))) return o.onError;
        } else {
            if (min !== "" && value < min || max !== "" && value > max) return o.onError;
        }
        return true;
    }

    function checkRegex(o, value) {
        var list = $.isArray(o.regExp) ? o.regExp : [o.regExp];
        var and = o.compareType == "&&", ok = and;
        $.each(list, function (i, r) {
            var pattern = o.dataType == "enum" ? (window.regexEnum || {})[r] : r;
            var hit = !pattern || new RegExp(pattern, o.param || "").test(value);
            ok = and ? (ok && hit) : (ok || hit);
        });
        return ok ? true : o.onError;
    }

    function compare(a, b, op, dataType) {
        if (dataType == "number") { a = parseFloat(a); b = parseFloat(b); }
        switch (op) {
            case "=": return a == b;
            case "!=": return a != b;
            case ">": return a > b;
            case ">=": return a >= b;
            case "<": return a < b;
            case "<=": return a <= b;
        }
        return true;
    }

    function checkItem(item) {
        var el = item.el, s = item.setting, value = valueOf(el);
        if (value === "" && s.empty) return true;
        for (var i = 0; i < item.validators.length; i++) {
            var v = item.validators[i], o = v.o, r = true;
            if (v.type == "input") {
                r = checkInput(o, el, value);
            } else if (v.type == "regex") {
                r = checkRegex(o, value);
            } else if (v.type == "compare") {
                r = compare(value, valueOf($("#" + o.desID + ",[name='" + o.desID + "']").first()), o.operateor, o.dataType) ? true : o.onError;
            } else if (v.type == "function") {
                r = o.fun(value, el);
                if (r !== true) r = (typeof r === "string" && r !== "") ? r : o.onError;
            } else if (v.type == "password") {
                if (o.compareID && value !== "" && value == valueOf($("#" + o.compareID).first())) r = o.onErrorCompareSame;
            }
            if (r !== true) return r || s.onShow || "输入有误";
        }
        return true;
    }

    $.formValidator = {
        initConfig: function (config) {
            getGroup(config.validatorGroup || "1").config = config;
        },
        reloadAutoTip: function (group) { },
        pageIsValid: function (group) {
            var g = getGroup(group || "1");
            for (var i = 0; i < g.items.length; i++) {
                var item = g.items[i];
                if (!$.contains(document, item.el)) continue;
                var r = checkItem(item);
                if (r !== true) {
                    Alert(r, 3, null, false, "error");
                    if (g.config.errorFocus !== false) $(item.el).focus();
                    return false;
                }
            }
            return true;
        }
    };

    $.fn.formValidator = function (setting) {
        setting = setting || {};
        var g = getGroup(setting.validatorGroup || "1");
        this.each(function () {
            this.fvItem = { el: this, setting: setting, validators: [] };
            g.items.push(this.fvItem);
        });
        return this;
    };

    $.each({ inputValidator: "input", regexValidator: "regex", compareValidator: "compare", functionValidator: "function", passwordValidator: "password", ajaxValidator: "ajax" }, function (name, type) {
        $.fn[name] = function (o) {
            this.each(function () {
                if (this.fvItem && type != "ajax") this.fvItem.validators.push({ type: type, o: o || {} });
            });
            return this;
        };
    });
})(jQuery);
