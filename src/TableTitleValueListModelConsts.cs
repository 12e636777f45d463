namespace Lanravia
{
    /// <summary>
    /// 表格标题值选择表
    /// </summary>
    public static class TableTitleValueListModelConsts
    {
        /// <summary>
        /// 符号-逗号-分隔
        /// </summary>
        public const char SplitMultiple = ',';
        /// <summary>
        /// 符号-斜杠-分割
        /// </summary>
        public const char SplitMultipleSlash = '/';

        /// <summary>
        /// 符号+分割
        /// </summary>
        public const char SplitMultipleAnd = '+';

        /// <summary>
        /// 符号-范围分隔
        /// </summary>
        public const char SplitRange = '~';
    }
}
