namespace Lanravia
{
    /// <summary>
    /// 生成缩略图的方式
    /// </summary>
    public enum ImageResizeMode
    {
        // 按照指定的高度和宽度等比缩放图片，这种方式可能会变形
        Fixed,
        // 按照指定的宽度等比缩放图片
        ByWidth,
        // 按照指定的高度等比缩放图片
        ByHeight,
        // 裁剪:按照指定的高度和宽度等比缩放图片后居中截取，这种方式不会变形
        Cut,
        // 填充:按照指定的宽度等比缩放图片,并填充空白区域
        Padding
    }
}
