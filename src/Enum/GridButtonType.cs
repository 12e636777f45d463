namespace Lanravia.Enum
{
    /// <summary>
    /// 按钮类型
    /// </summary>
    public enum GridButtonType
    {
        /// <summary>
        /// 按钮链接到一个URL
        /// </summary>
        Link = 1,
        /// <summary>
        /// 选择多个记录操作
        /// </summary>
        Multiple = 2,
        /// <summary>
        /// 选择单个记录操作
        /// </summary>
        Single = 3,
        //按钮打开URL
        OpenUrl = 4,
        //打开URL以及带过去一个单一的参数
        OpenUrlWithSingle = 5,
        /// <summary>
        /// 自定义操作
        /// </summary>
        Operate = 6
    }
}
