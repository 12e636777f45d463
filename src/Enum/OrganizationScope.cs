/*
 * Data ranges an organization may access, numbered 0 for all data through 5.
 */
namespace Lanravia.Enum
{
    /// <summary>
    /// 组织结构可访问数据的范围
    /// </summary>
    public enum OrganizationScope
    {
        全部数据= 0,
        自己创建的数据 = 1,
        下级数据 = 2,
        自己及下级数据 = 3,
        同级数据 = 4,
        同级及下级数据 = 5
    }
}
