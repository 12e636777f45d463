/*
 * Maps the CALENDARS entity to the table name that ScheduleEFTable.GetTableName returns for the
 * type's class name.
 */
using Lanravia.MySystemData;
using System.Data.Entity;
using System.Linq.Expressions;
using QuartzNet.Entity;

namespace Lanravia.QuartzModel.DAL
{
    public class CALENDARSServices : MySystemDataServiceBase<Models.CALENDARS>
    {
        public static string TableName()
        {
            // typeof(...).Name gives the class name without its namespace, here "CALENDARS".
            return ScheduleEFTable.GetTableName(typeof(Models.CALENDARS).Name);
        }

        public override void ModelCreating(DbModelBuilder builder)
        {
            builder.Entity<Models.CALENDARS>().ToTable(TableName());
        }


    }
}
