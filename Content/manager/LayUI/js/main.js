/* 后台框架页：皮肤切换、左侧菜单选中、锁屏 */
function skins(name) {
    $("body").removeClass("defaultSkin blueSkin orangeSkin kitSkin").addClass(name || "defaultSkin");
}
function lockBox() {
    layui.use("layer", function () {
        layui.layer.open({ type: 1, title: false, closeBtn: 0, content: $("#lockBox"), area: ["300px", "auto"] });
    });
}
$(document).ready(function () {
    skins(getCookie("skin"));
    $("#leftMenu").on("click", "li", function () {
        $("#leftMenu li").removeClass("active");
        $(this).addClass("active");
    });
    // 锁屏：写 lockcms 并打开锁屏框，解锁（#unlock）写回 false
    $("#lockScreen").on("click", function () {
        setCookie("lockcms", "true", 365 * 24 * 60 * 60 * 1000);
        lockBox();
    });
    if (getCookie("lockcms") == "true") {
        lockBox();
    }
});
