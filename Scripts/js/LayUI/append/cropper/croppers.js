/* layui 扩展模块 croppers：弹层里用 cropperjs 裁剪图片，裁剪结果（字段 Filedata 及 data）提交到 url，
   回答为 ResultModel，成功时 done(content.filename) */
layui.define(["layer"], function (exports) {
    var $ = layui.$, layer = layui.layer;
    exports("croppers", {
        render: function (o) {
            var id = "croppers_" + new Date().getTime();
            var cropper = null;
            layer.open({
                type: 1,
                title: "裁剪图片",
                area: o.area || ["900px", "600px"],
                content: "<div class=\"croppers-box\"><img id=\"" + id + "\" src=\"" + o.imgUrl + "\" style=\"max-width:100%;\" /></div>",
                btn: ["保存", "取消"],
                success: function () {
                    cropper = new Cropper(document.getElementById(id), { aspectRatio: o.mark || NaN, viewMode: 1 });
                },
                yes: function (index) {
                    var opt = {};
                    if (o.saveW) opt.width = o.saveW;
                    if (o.saveH) opt.height = o.saveH;
                    cropper.getCroppedCanvas(opt).toBlob(function (blob) {
                        var fd = new FormData();
                        fd.append("Filedata", blob, "crop.png");
                        $.each(o.data || {}, function (k, v) { fd.append(k, v); });
                        $.ajax({
                            url: o.url, type: "POST", data: fd, processData: false, contentType: false, dataType: "json",
                            success: function (res) {
                                if (res.success) {
                                    layer.close(index);
                                    if (o.done) o.done(res.content.filename);
                                } else {
                                    Alert(res.showMessage, 3, null, false, "error");
                                }
                            }
                        });
                    }, "image/png");
                },
                end: function () {
                    if (cropper) cropper.destroy();
                }
            });
        }
    });
});
