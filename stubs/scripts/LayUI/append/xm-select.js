/* xmSelect 的最小替代：npm 上没有 xm-select，这里只实现生成的页面调用的 xmSelect.render(options)
   （el、tips、data[{name,value,selected,disabled}]、initValue、radio、disabled、on、remoteMethod），
   用原生 select 显示，选择变化时按 xm-select 的格式调用 on({arr:[...]}) */
var xmSelect = {
    render: function (o) {
        var box = $(o.el), data = o.data || [];
        var sel = $("<select lay-ignore class=\"layui-input xm-select-native\"></select>").prop("multiple", !o.radio).prop("disabled", !!o.disabled);
        if (o.radio) sel.append($("<option value=\"\"></option>").text(o.tips || ""));
        box.empty().append(sel);
        function fill(list, init) {
            data = list || [];
            sel.find("option[value!='']").remove();
            $.each(data, function (i, item) {
                var on = item.selected || (init && $.inArray(String(item.value), init) > -1);
                sel.append($("<option></option>").val(item.value).text(item.name).prop("selected", !!on).prop("disabled", !!item.disabled));
            });
        }
        function selected() {
            var arr = [];
            sel.find("option:selected").each(function () {
                var v = this.value;
                if (v === "") return;
                $.each(data, function (i, item) { if (String(item.value) == v) arr.push(item); });
            });
            return arr;
        }
        fill(data, o.initValue ? $.map(o.initValue, String) : null);
        sel.on("change", function () {
            if (o.on) o.on({ arr: selected(), isAdd: true });
        });
        if (o.remoteMethod) {
            o.remoteMethod("", function (list) {
                fill(list, o.initValue ? $.map(o.initValue, String) : null);
            }, true, 1);
        }
        return {
            getValue: function (type) {
                var arr = selected();
                return type == "value" ? $.map(arr, function (m) { return m.value; }) : arr;
            },
            setValue: function (values) {
                values = $.map(values || [], function (m) { return String(typeof m === "object" ? m.value : m); });
                sel.find("option").each(function () { this.selected = $.inArray(this.value, values) > -1; });
            },
            update: function (opt) {
                if (opt && opt.data) fill(opt.data);
                if (opt && typeof opt.disabled !== "undefined") sel.prop("disabled", !!opt.disabled);
            }
        };
    }
};
