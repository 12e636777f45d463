/*
 * Maps the JobOperateLog entity to its table and offers static insert, update, delete and
 * lookup-by-ID helpers over it. ModelCreating gives the Entity Framework model builder the table
 * name, key, column rules and an index. Writes go through the shared WriteContext, and the lookup
 * goes through the inherited GetAllList. GetDataColumn names the same seven members that
 * ModelCreating maps, so a column added to one must be added to the other.
 */
using System.Collections.Generic;
using Lanravia;
using Lanravia.Enum;
using Lanravia.MySystemData;

namespace Lanravia.DAL
{
    public class JobOperateLogServices : MySystemData.MySystemDataServiceBase<Models.JobOperateLog>
    {
        /// <summary>
        /// Uses the lowercased class name, so "JobOperateLog" becomes "joboperatelog"; renaming the
        /// model class renames the table.
        /// </summary>
        public static string TableName()
        {
            return typeof(Models.JobOperateLog).Name.ToLower();
        }

        public override void ModelCreating(System.Data.Entity.DbModelBuilder builder)
        {
            builder.Entity<Models.JobOperateLog>().ToTable(TableName());
            builder.Entity<Models.JobOperateLog>().HasKey(m => m.ID);
            builder.Entity<Models.JobOperateLog>().Property(m => m.ID).IsUnicode(IsUnicode).IsRequired();
            // Every column except the key is required and given a default, so an insert that
            // leaves a member unset still produces a complete row.
            builder.Entity<Models.JobOperateLog>().Property(m => m.JobScheduleId).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<Models.JobOperateLog>().Property(m => m.JobName).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Models.JobOperateLog>().Property(m => m.JobGroup).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Models.JobOperateLog>().Property(m => m.Content).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<Models.JobOperateLog>().Property(m => m.Status).IsUnicode(IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(0);
            builder.Entity<Models.JobOperateLog>().Property(m => m.addTime).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            // Indexing JobScheduleId lets queries that fetch the log rows of one schedule avoid a
            // full table scan.
            builder.Entity<Models.JobOperateLog>().HasIndex(m => m.JobScheduleId);
        }

        /// <summary>
        /// Only ID is flagged true, matching the key set by HasKey in ModelCreating; every other
        /// column is false.
        /// </summary>
        public static Dictionary<string, bool> GetDataColumn()
        {
            return new Dictionary<string, bool>
            {
                { "ID",true },
                { "JobScheduleId",false },
                { "JobName",false },
                { "JobGroup",false },
                { "Content",false },
                { "Status",false },
                { "addTime",false }
            };
        }

        /// <summary>
        /// Gives back the ID held by the model once InsertEntity reports success, and -1 when it
        /// reports failure, so callers must test for -1 rather than treat any result as a valid
        /// key.
        /// </summary>
        public static long Insert(Models.JobOperateLog model)
        {
            if (WriteContext.InsertEntity(model))
            {
                return model.ID;
            }
            else
            {
                return -1;
            }
        }

        public static bool InsertList(IList<Models.JobOperateLog> list)
        {
            return WriteContext.InsertListEntity(list);
        }

        public static bool Update(Models.JobOperateLog model)
        {
            return WriteContext.UpdateEntity(model);
        }

        public static bool DeletebyId(long id)
        {
            return WriteContext.DeleteEntity((Models.JobOperateLog model) => model.ID == id);
        }

        public static bool DeleteList(IList<long> idlist)
        {
            // The predicate matches rows whose ID is in idlist, so an empty list matches no rows.
            return WriteContext.DeleteEntity((Models.JobOperateLog model) => idlist.Contains(model.ID));
        }

        public static Models.JobOperateLog GetModelbyId(long Id)
        {
            // Filters on the exact ID and orders by ID; because the key is unique, at most one row
            // can match, and a null or empty result is turned into null.
            var LstModel = GetAllList(1, (Models.JobOperateLog model) => model.ID == Id, (Models.JobOperateLog model) => model.ID, false);
            if (LstModel != null && LstModel.Count > 0)
            {
                return LstModel[0];
            }
            else
            {
                return null;
            }
        }
    }
}
