/*
 * Builds the data context for Entity Framework migrations from DataHelper's connection string and
 * the mappings held by MySystemDataServiceInit.
 */
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
namespace Lanravia
{
    /// <summary>
    /// 当model迁移时生成数据上下文
    /// </summary>
    public class MigrationsContextFactory : IDbContextFactory<MySqlDataContext>
    {
        public MySqlDataContext Create()
        {
            return new MySqlDataContext(DataHelper.ConnectionString, MySystemData.MySystemDataServiceInit.Mappings);
        }
    }
}
