using Lanravia.Enum;
using System;

namespace Lanravia.Models
{
    /// <summary>
    /// 信息发布组织机构结构表
    /// </summary>
    [Serializable]
    public class PermissionsOrganization : IModels
    {
        /// <summary>
        /// ID
        /// </summary>
        public long ID
        {
            // Same tree fields as PermissionsMenu, and again they are independent and must be
            // updated together. These IDs are the ones
            // PermissionsAdmin.PermissionsOrganizationList refers to.
            get; set;
        }
        /// <summary>
        /// 父级ID
        /// </summary>
        public long ParentId
        {
            get; set;
        }
        /// <summary>
        /// 左值
        /// </summary>
        public long LeftId
        {
            get; set;
        }
        /// <summary>
        /// 右值
        /// </summary>
        public long RightId
        {
            get; set;
        }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get; set;
        } = string.Empty;
        /// <summary>
        /// 层级数
        /// </summary>
        public long Leveled
        {
            get; set;
        }
        /// <summary>
        /// 根级ID
        /// </summary>
        public long PId
        {
            get; set;
        }
        /// <summary>
        /// 此级子集总数
        /// </summary>
        public long Count
        {
            get; set;
        }
        /// <summary>
        ///查看数据
        /// </summary>
        public OrganizationScope View
        {
            // View, Edit and Delete each default to OrganizationScope.自己创建的数据. A new node
            // therefore grants that same scope for all three actions until they are changed.
            get; set;
        } = OrganizationScope.自己创建的数据;
        /// <summary>
        /// 修改/批量修改数据
        /// </summary>
        public OrganizationScope Edit
        {
            get; set;
        } = OrganizationScope.自己创建的数据;
        /// <summary>
        /// 删除/批量删除数据
        /// </summary>
        public OrganizationScope Delete
        {
            get; set;
        } = OrganizationScope.自己创建的数据;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime AddTime
        {
            get; set;
        } = TimeHelper.Now;
        /// <summary>
        /// 创建IP
        /// </summary>
        public string AddIp
        {
            get; set;
        } = string.Empty;
        /// <summary>
        /// 最后更新时间
        /// </summary>
        public DateTime LastTime
        {
            get; set;
        } = TimeHelper.Now;
        /// <summary>
        /// 最后更新IP
        /// </summary>
        public string LastIp
        {
            get; set;
        } = string.Empty;
    }
}
