/* 上传控件脚本：bindUploadBtn 用 layui.upload 把文件（字段 Filedata）和 adddata 提交到 apiPath，
   回答为 ResultModel，成功时 complete(content,index,upload,that)，content.filename 为文件地址 */
function bindUploadBtn(o) {
    layui.use("upload", function () {
        var loading = null;
        layui.upload.render({
            elem: o.btns,
            url: o.apiPath,
            field: "Filedata",
            data: o.adddata || {},
            accept: "file",
            exts: o.extall || "",
            multiple: !!o.multiple,
            auto: o.auto !== false,
            before: function () { loading = layer.load(1); },
            done: function (res, index, upload) {
                if (loading !== null) layer.close(loading);
                if (res && res.success) {
                    if (o.complete) o.complete(res.content, index, upload, this);
                } else if (res && res.isNeedLogin) {
                    OpenHtml(res.content, "90%", "90%");
                } else {
                    Alert(res ? res.showMessage : "上传失败", 3, null, false, "error");
                }
            },
            error: function () {
                if (loading !== null) layer.close(loading);
                Alert("上传失败", 3, null, false, "error");
            }
        });
    });
}

/* 删除单个附件：清空值和链接 */
function Uploaderdelfile(btn, input, link) {
    $(btn).on("click", function () {
        $(input).val("").change();
        $(link).attr("href", "").html("");
        return false;
    });
}

/* 删除单张图片：清空值并隐藏预览 */
function Uploaderdelimg(btn, input, img) {
    $(btn).on("click", function () {
        $(input).val("").change();
        $(img).attr("src", "").hide();
        return false;
    });
}

/* 转存远程文件：把输入框里的网址提交给 JqueryUploaderRemote，成功时 callback(content) */
function Uploaderremoteimg(btn, input, url, uploadtype, callback) {
    $(btn).on("click", function () {
        var v = $(input).val();
        if (!v) return false;
        postdata(url, { remotefile: v, uploadtype: uploadtype }, function (msg) {
            if (msg.success) {
                callback(msg.content);
            } else {
                Alert(msg.showMessage, 3, null, false, "error");
            }
        }, true, true);
        return false;
    });
}

/* 批量转存：逐个转存列表项中 item 的 attr 地址，成功时 callback(content,li,序号,总数) */
function Uploaderremoteimglist(btn, lis, item, attr, url, uploadtype, callback) {
    $(btn).on("click", function () {
        var list = $(lis).filter(function () { return /^https?:\/\//i.test($(this).find(item).attr(attr) || ""); });
        var count = list.length;
        list.each(function (i, li) {
            postdata(url, { remotefile: $(li).find(item).attr(attr), uploadtype: uploadtype }, function (msg) {
                if (msg.success) {
                    callback(msg.content, li, i + 1, count);
                } else {
                    Alert(msg.showMessage, 3, null, false, "error");
                }
            }, true, false);
        });
        return false;
    });
}
