/*
 * Maps the OssStorage entity to its database table and exposes static read, insert, bulk merge,
 * update and delete helpers over the shared WriteContext. ModelCreating declares columns,
 * defaults, indexes and the required link to a monitor record. Writes go through WriteContext
 * extension methods, except the per-monitor purge, which builds a delete on the table name, and
 * Excel, which uses a bulk merge keyed on ID.
 */
using Z.EntityFramework.Extensions;
using Lanravia.MySystemData;
using Lanravia.Data;
using Lanravia.Enum;
using Lanravia.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace Lanravia.DAL
{
    /// <summary>
    /// 存储的文件服务类
    /// </summary>
    public class OssStorageServices : Lanravia.MySystemData.MySystemDataServiceBase<OssStorage>
    {
        public static string TableName()
        {
            // The table name is the entity type name in lower case, "ossstorage"; the mapping and
            // the per-monitor delete both depend on it.
            return typeof(OssStorage).Name.ToLower();
        }
        #region 数据库结构
        /// <summary>
        /// Every column is mapped as required with a default, so each row in the table carries a
        /// value in every mapped column.
        /// </summary>
        public override void ModelCreating(DbModelBuilder builder)
        {
            builder.Entity<OssStorage>().ToTable(TableName());
            builder.Entity<OssStorage>().HasKey(m => m.ID);
            builder.Entity<OssStorage>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();

            // The column takes a default of 0, but the required relationship configured at the end
            // of this method ties each row to an existing monitor.
            builder.Entity<OssStorage>().Property(m => m.OssStorageMonitorId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);


            //文件存储KEY 
            builder.Entity<OssStorage>().Property(m => m.Key).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(1000).HasDefaultValue(ColumnType_LimitText);


            // PutTime and FileSize are mapped as required columns with a numeric default of 0.
            builder.Entity<OssStorage>().Property(m => m.PutTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);



            //文件哈希值 
            builder.Entity<OssStorage>().Property(m => m.Hash).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);


            builder.Entity<OssStorage>().Property(m => m.FileSize).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);


            //文件类型 
            builder.Entity<OssStorage>().Property(m => m.MimeType).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);


            builder.Entity<OssStorage>().Property(m => m.IsDownload).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);


            // The download status is stored with an enum column type and starts at
            // HasDownloadStatus.None.
            builder.Entity<OssStorage>().Property(m => m.HasDownloadStatus).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(Lanravia.Enum.HasDownloadStatus.None);


            //下载路径
            builder.Entity<OssStorage>().Property(m => m.DownloadPath).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);


            //下载信息
            builder.Entity<OssStorage>().Property(m => m.DownloadMsg).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);


            // DownloadMsg above has no length limit and takes the long-text default, unlike the
            // 200-character text columns.
            builder.Entity<OssStorage>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);



            // A key is unique only within one monitor, so two monitors may each store "a.txt", but
            // one monitor cannot store it twice.
            builder.Entity<OssStorage>().HasIndex(m => new { m.OssStorageMonitorId, m.Key }).IsUnique();
            // The hash index is not unique, so several rows may share a hash.
            builder.Entity<OssStorage>().HasIndex(m => new { m.Hash });

            // Deleting a monitor cascades to all of its storage rows.
            builder.Entity<OssStorage>().HasRequired(x => x.Monitor).WithMany().HasForeignKey(f => f.OssStorageMonitorId).WillCascadeOnDelete(true);
        }
        #endregion

        /// <summary>
        /// 设置表格列
        /// </summary>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // Only ID is passed true here; every other listed property is passed false.
            return new System.Collections.Generic.Dictionary<string, bool>()
           .AddProperty<OssStorage>(m => m.ID, true)  //添加属性
           .AddProperty<OssStorage>(m => m.OssStorageMonitorId, false)
           .AddProperty<OssStorage>(m => m.Key, false)
           .AddProperty<OssStorage>(m => m.PutTime, false)
           .AddProperty<OssStorage>(m => m.Hash, false)
           .AddProperty<OssStorage>(m => m.FileSize, false)
           .AddProperty<OssStorage>(m => m.MimeType, false)
           .AddProperty<OssStorage>(m => m.IsDownload, false)
           .AddProperty<OssStorage>(m => m.HasDownloadStatus, false)
           .AddProperty<OssStorage>(m => m.DownloadPath, false)
           .AddProperty<OssStorage>(m => m.DownloadMsg, false)
           .AddProperty<OssStorage>(m => m.AddTime, false)

                ;
        }

        #region
        /// <summary>
        /// 添加新对象
        /// </summary>
        public static long Insert(OssStorage model)
        {
            // Returns the model's ID, read after a successful insert, or -1 when InsertEntity
            // reports failure.
            if (WriteContext.InsertEntity(model)) { return model.ID; }
            return -1;
        }

        /// <summary>
        /// 添加对象列表
        /// </summary>
        public static bool InsertList(IList<OssStorage> list)
        {
            return Lanravia.MySystemData.MySystemDataServiceBase.WriteContext.InsertListEntity(list);
        }
        public static bool Excel(IList<OssStorage> list)
        {
            bool bRet = false;
            if (list != null && list.Count > 0)
            {
                // BulkMerge matches rows on ID, updates the matches and inserts the rest in one
                // bulk operation instead of per-entity saves.
                WriteContext.BulkMerge(list, options =>
                {
                    // Generated values such as new IDs are not read back into the list's entities,
                    // so inserted items keep the ID they were passed with.
                    options.AutoMapOutputDirection = false; //取消添加自动输出
                    // Rows are sent in batches of 2000, so 4500 rows go as 2000, 2000 and 500.
                    options.BatchSize = 2000;
                    options.ContextFactory = context => WriteContext;
                    options.InsertIfNotExists = true;
                    options.ColumnPrimaryKeyExpression = c => new { c.ID };//主键 
                    // ID is left out of the written columns; it is used only for matching.
                    options.ColumnInputExpression = c => new
                    {//要添加的字段 
                        c.OssStorageMonitorId
                        , c.Key
                        , c.PutTime
                        , c.Hash
                        , c.FileSize
                        , c.MimeType
                        , c.IsDownload
                        , c.HasDownloadStatus
                        , c.DownloadPath
                        , c.DownloadMsg
                        , c.AddTime
                    };
                });//批量插入或更新 InsertIfNotExists 存在则更新，否则插入


                // Returns true after the merge; an exception thrown by BulkMerge propagates to the
                // caller.
                bRet = true;
            }
            else { bRet = true; }
            return bRet;
        }

        #endregion

        #region
        public static bool Update(OssStorage model)
        {
            return WriteContext.UpdateEntity(model);
        }
        public static bool UpdateList(IList<OssStorage> list)
        {
            return WriteContext.UpdateListEntity(list);
        }
        /// <summary>
        /// Each pair's bool and entity are passed as they stand to InsertOrUpdateListEntity.
        /// </summary>
        public static bool InsertOrUpdate(IList<KeyValuePair<bool, OssStorage>> list)
        {
            return WriteContext.InsertOrUpdateListEntity(list);
        }

        #endregion

        #region
        public static bool DeletebyId(long id)
        {
            return WriteContext.DeleteEntity<OssStorage>(model => model.ID == id);
        }

        public static bool DeleteList(IList<long> idlist)
        {
            // Rows whose ID appears in idlist are removed in a single predicate-based delete.
            return WriteContext.DeleteEntity<OssStorage>(model => idlist.Contains(model.ID));
        }
        /// <summary>
        /// 删除指定监控下的全部记录
        /// </summary>
        /// <param name="lid">监控ID</param>
        /// <returns>是否执行成功</returns>
        public static bool DeleteAllListLog(long lid)
        {
            // Builds a delete for the table named by TableName with one condition,
            // OssStorageMonitorId equal to lid, and passes -1 as the third argument.
            Lanravia.Data.DataExeHelper data = WriteContext.GetDelete(TableName(),
                            new List<DataExeWhereParam>() { new DataExeWhereParam("OssStorageMonitorId", lid) },
                                -1);
            var IsRet = WriteContext.ExecuteNonQuery(data);
            // Only the Key of the ExecuteNonQuery result is returned, as the success flag.
            return IsRet.Key;
        }
        #endregion


        public static OssStorage GetModelbyId(long Id)
        {
            // Passes 1 as the first argument, filters on the ID, orders by ID and passes false as
            // the last argument.
            var list = GetAllList(1, model => model.ID == Id, model => model.ID, false);
            // Returns the first row found, or null when the query returns null or no rows.
            if (list != null && list.Count > 0)
            { return list[0]; }
            return null;
        }


    }

}
