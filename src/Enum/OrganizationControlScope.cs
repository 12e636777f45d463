/*
 * Data scopes an organization controls, with explicit values 0 to 3.
 */
namespace Lanravia.Enum
{
    public enum OrganizationControlScope
    {
        可查看数据 = 0,
        自己创建的数据 = 1,
        可修改的数据 = 2,
        可删除的数据 = 3
    }
}
