/* 后台框架页：皮肤切换、左侧菜单选中、锁屏 */
function skins(name) {
    $("body").removeClass("defaultSkin blueSkin orangeSkin kitSkin").addClass(name || "defaultSkin");
}
$(document).ready(function () {
    skins(getCookie("skin"));
    $("#leftMenu").on("click", "li", function () {
        $("#leftMenu li").removeClass("active");
        $(this).addClass("active");
    });
    if (getCookie("lockcms") == "true") {
        layui.use("layer", function () {
            layui.layer.open({ type: 1, title: false, closeBtn: 0, content: $("#lockBox"), area: ["300px", "auto"] });
        });
    }
});
