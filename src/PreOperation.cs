using System.Linq;

namespace Lanravia
{
    /// <summary>
    /// 数据预处理线路
    /// </summary>
    /// <typeparam name="TEntity"></typeparam>
    /// <param name="data"></param>
    /// <returns></returns>
    public delegate IQueryable<TEntity> PreOperation<TEntity>(IQueryable<TEntity> data);
}
