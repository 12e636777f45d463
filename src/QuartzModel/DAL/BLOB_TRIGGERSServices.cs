/*
 * Maps the BLOB_TRIGGERS entity to a table whose name comes from ScheduleEFTable.GetTableName,
 * given the entity class's simple name.
 */
using Lanravia.MySystemData;
using System.Data.Entity;
using System.Linq.Expressions;
using QuartzNet.Entity;

namespace Lanravia.QuartzModel.DAL
{
    public class BLOB_TRIGGERSServices : MySystemDataServiceBase<Models.BLOB_TRIGGERS>
    {
        public static string TableName()
        {
            return ScheduleEFTable.GetTableName(typeof(Models.BLOB_TRIGGERS).Name);
        }

        public override void ModelCreating(DbModelBuilder builder)
        {
            // The ToTable mapping reuses TableName(), so the mapped name and the public name
            // always agree.
            builder.Entity<Models.BLOB_TRIGGERS>().ToTable(TableName());
        }


    }
}
