namespace Lanravia.Enum
{
    /// <summary>
    /// 单元格按钮类型
    /// </summary>
    public enum GridColumnButtonType
    {
        /// <summary>
        /// 连接到一个URL
        /// </summary>
        Link = 1,
        /// <summary>
        /// 自定义操作
        /// </summary>
        Operate = 2,
        //打开URL链接
        OpenUrl = 3,
        //打开URL新窗口链接
        NewOpenUrl = 4,
        /// <summary>
        /// 记录上下左右移动
        /// </summary>
        Move= 5,


    }
}
