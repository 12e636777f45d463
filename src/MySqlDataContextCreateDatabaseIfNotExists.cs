/*
 * Initializer that creates the MySqlDataContext database only when it is missing. Seed adds
 * nothing beyond the base call.
 */
using System.Data.Entity;

namespace Lanravia
{
    ///<summary>
    /// mysql 数据库配置选项
    /// </summary>
    internal  sealed class MySqlDataContextCreateDatabaseIfNotExists:CreateDatabaseIfNotExists<MySqlDataContext>
    {
        protected override void Seed( MySqlDataContext context)
        {
            
            base.Seed(context);
        }
    }
}
