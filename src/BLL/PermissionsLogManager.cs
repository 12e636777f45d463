using System.Collections.Generic;

using Lanravia.Models;

using Lanravia.DAL;



namespace Lanravia.BLL
{
    /// <summary>
    /// 系统操作日志管理类，用于记录系统重要操作日志<para />
    /// 备注：不允许对这个类的代码进行修改
    /// </summary>
    public partial class PermissionsLogManager
    {
        #region 删除
        /// <summary>
        /// 删除一个或多条数据
        /// </summary>
        /// <param name="idlist">多个ID</param>
        /// <returns></returns>
        public static ResultModel DeleteList(IList<long> idlist)
        {
            // Command is declared in the other part of this partial class and tags every result
            // with "PermissionsLog".
            ResultModel result = new ResultModel(Command);
            // A null or empty list never reaches the service: nothing is deleted and code 4000 is
            // returned.
            if (idlist == null || idlist.Count == 0)
            {
                result.Set(false, 4000, "请选择要删除的信息！");
            }
            else if (PermissionsLogServices.DeleteList(idlist))
            {
                result.Set(true, 4002, "操作成功！");
            }
            else
            {
                // On failure the requested IDs are logged as JSON so the failed delete can be
                // traced; the result carries 4003.
                LogHelper.Write(JsonHelper.ToJsonString(idlist));
                result.Set(false, 4003, "操作失败！");
            }
            return result;
        }
        #endregion

        #region 获取内容(t:single ; l:list)

        /// <summary>
        /// 根据ID获取实体对象
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static PermissionsLog GetModelbyId(long ID)
        {
            return PermissionsLogServices.GetModelbyId(ID);
        }
        /// <summary>
        /// 获取一页的列表内容（注意：linqWhere和linqOrder传参时，不要带+号）
        /// </summary>
        /// <param name="pageSize">每页记录数，0则不分页</param>
        /// <param name="pageIndex">当前的页码</param>
        /// <param name="doCount">总记录数</param>
        /// <param name="linqOrder">自定义排序字段：示例：o => o.PageIndex</param>
        /// <param name="isDesc">是否降序</param>
        /// <param name="linqWhere">自定义查询条件:示例：Where(p => p.Title == "A" && p.ReadNum >= 10 && p.ReadNum <= 100)</param>
        /// <returns></returns>
        public static IList<PermissionsLog> GetAllList(int pageSize, int pageIndex, out long doCount, System.Linq.Expressions.Expression<System.Func<PermissionsLog, object>> linqOrder = null, bool isDesc = false, System.Linq.Expressions.Expression<System.Func<PermissionsLog, bool>> linqWhere = null)
        {
            // Paging, counting and sorting are all done by the shared generic data service for
            // PermissionsLog; this class only forwards the arguments.
            return MySystemData.MySystemDataServiceBase<PermissionsLog>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }

        /// <summary>
        /// 获取一页的列表内容（注意：linqWhere和linqOrder传参时，不要带+号）
        /// </summary>
        /// <param name="pageSize">每页记录数，0则不分页</param>
        /// <param name="pageIndex">当前的页码</param>
        /// <param name="doCount">总记录数</param>
        /// <param name="linqOrder">自定义排序字段：示例：o => o.PageIndex</param>
        /// <param name="isDesc">是否降序</param>
        /// <param name="linqWhere">自定义查询条件:示例：Where(p => p.Title == "A" && p.ReadNum >= 10 && p.ReadNum <= 100)</param>
        /// <returns></returns>
        public static IList<PermissionsLog> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<System.Linq.Expressions.Expression<System.Func<PermissionsLog, object>>, bool> linqOrder, System.Linq.Expressions.Expression<System.Func<PermissionsLog, bool>> linqWhere = null)
        {
            // Each dictionary key is one sort expression, and its bool value says whether that key
            // sorts descending.
            return MySystemData.MySystemDataServiceBase<PermissionsLog>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// 获取一页的列表内容（注意：linqWhere和linqOrder传参时，不要带+号）
        /// </summary>
        /// <param name="count">获取条数，小于1则模拟全部</param>
        /// <param name="linqWhere">自定义查询条件:示例：Where(p => p.Title == "A" && p.ReadNum >= 10 && p.ReadNum <= 100)</param>
        /// <param name="linqOrder">自定义排序字段：示例：o => o.PageIndex</param>
        /// <param name="isDesc">是否降序</param>
        /// <returns></returns>
        public static IList<PermissionsLog> GetAllList(int count = 0, System.Linq.Expressions.Expression<System.Func<PermissionsLog, bool>> linqWhere = null, System.Linq.Expressions.Expression<System.Func<PermissionsLog, object>> linqOrder = null, bool isDesc = false)
        {
            // Argument order differs from the paged overloads: the filter comes before the sort
            // here.
            return MySystemData.MySystemDataServiceBase<PermissionsLog>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }
        /// <summary>
        /// 获取一页的列表内容（注意：linqWhere和linqOrder传参时，不要带+号）
        /// </summary>
        /// <param name="count">获取条数，小于1则模拟全部</param>
        /// <param name="linqOrder">自定义排序字段：示例：o => o.PageIndex</param>
        /// <param name="isDesc">是否降序</param>
        /// <param name="linqWhere">自定义查询条件:示例：Where(p => p.Title == "A" && p.ReadNum >= 10 && p.ReadNum <= 100)</param>
        /// <returns></returns>
        public static IList<PermissionsLog> GetAllList(int count, System.Linq.Expressions.Expression<System.Func<PermissionsLog, bool>> linqWhere, Dictionary<System.Linq.Expressions.Expression<System.Func<PermissionsLog, object>>, bool> linqOrder)
        {
            return MySystemData.MySystemDataServiceBase<PermissionsLog>.GetAllList(count, linqWhere, linqOrder);
        }


        /// <summary>
        /// 按条件获取记录总数（注意：linqWhere传参时，不要带+号）
        /// </summary>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static long GetCount(System.Linq.Expressions.Expression<System.Func<PermissionsLog, bool>> linqWhere = null)
        {
            return MySystemData.MySystemDataServiceBase<PermissionsLog>.GetCount(linqWhere);
        }
        #endregion
    }
}
