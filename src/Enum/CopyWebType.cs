/*
 * Site copy modes 0 to 3: menu only, copy content, reference content, synchronized add.
 */
namespace Lanravia.Enum
{
    /// <summary>
    /// copy站点的方式
    /// </summary>
    public enum CopyWebType
    {
        仅菜单 = 0,
        复制内容 = 1,
        引用内容 = 2,
        同步添加 = 3,
    }
}
