/* layui 扩展模块 treeTable 的最小替代：用 layui.table 显示，按 tree.idName/pidName 把数据排成树的顺序，
   在 tree.iconIndex 列前加缩进；实现生成的页面调用的 render、reload、on 和 render 返回对象的 checkStatus */
layui.define(["table"], function (exports) {
    var $ = layui.$, table = layui.table;

    function toTreeOrder(rows, tree) {
        var idName = tree.idName || "id", pidName = tree.pidName || "pid", out = [], ids = {};
        if (!tree.isPidData) {
            (function walk(list, depth) {
                $.each(list || [], function (i, r) { r.treeTableDepth = depth; out.push(r); walk(r.children, depth + 1); });
            })(rows, 0);
            return out;
        }
        $.each(rows, function (i, r) { ids[r[idName]] = true; });
        (function walk(pid, depth) {
            $.each(rows, function (i, r) {
                var isRoot = pid === null ? !ids[r[pidName]] : r[pidName] == pid;
                if (isRoot && r.treeTableDepth === undefined) { r.treeTableDepth = depth; out.push(r); walk(r[idName], depth + 1); }
            });
        })(null, 0);
        return out;
    }

    function prepare(opt) {
        var tree = opt.tree || {}, parse = opt.parseData;
        if (parse) {
            opt.parseData = function (res) {
                var r = parse(res);
                r.data = toTreeOrder(r.data || [], tree);
                return r;
            };
        }
        if (opt.cols && opt.cols[0] && !opt.treeTableIndent) {
            var idx = tree.iconIndex || 0, col = opt.cols[0][idx];
            if (col && col.type) col = opt.cols[0][idx + 1];
            var tpl = col && col.templet;
            if (col) {
                col.templet = function (d) {
                    var v = tpl ? tpl(d) : $("<div/>").text(d[col.field] == null ? "" : d[col.field]).html();
                    return new Array((d.treeTableDepth || 0) * 4 + 1).join("&nbsp;") + (d.treeTableDepth ? "├ " : "") + v;
                };
            }
            opt.treeTableIndent = true;
        }
        return opt;
    }

    exports("treeTable", {
        render: function (opt) {
            var ins = table.render(prepare(opt)), id = ins.config.id;
            return {
                config: ins.config,
                checkStatus: function () { return table.checkStatus(id).data; },
                reload: function (o) { table.reload(id, prepare(o || {})); }
            };
        },
        reload: function (id, opt) { return table.reload(id, prepare(opt || {})); },
        on: function (ev, cb) { return table.on(ev, cb); },
        checkStatus: function (id) { return table.checkStatus(id); }
    });
});
