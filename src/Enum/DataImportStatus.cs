/*
 * Import run states: 0 running, 1 failed, 2 succeeded.
 */
namespace Lanravia.Enum
{
    /// <summary>
    /// 数据导入执行状态
    /// </summary>
    public  enum DataImportStatus
    {
        正在执行 = 0,
        操作失败 = 1,
        操作成功 = 2,
    }
}
