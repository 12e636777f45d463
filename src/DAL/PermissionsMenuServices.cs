/*
 * Maps the PermissionsMenu entity to its table and offers static create, update, bulk-import,
 * delete and lookup helpers for it. ModelCreating sets the table name, key, column rules and the
 * required link to WebInfo, which EF6 applies when it builds its model. The write helpers all pass
 * through the shared WriteContext from the base class, and GetModelbyId reads through the
 * inherited GetAllList. The two delete methods filter by both site id and menu id, so a caller can
 * only remove rows of the site it names.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Configuration;
using System;
using Lanravia.MySystemData;
using Z.EntityFramework.Extensions;

namespace Lanravia.DAL
{
    /// <summary>
    /// 权限菜单服务类
    /// </summary>
    public class PermissionsMenuServices : Lanravia.MySystemData.MySystemDataServiceBase<Lanravia.Models.PermissionsMenu>
    {
        /// <summary>
        /// The table name is the lowercased entity type name, so the PermissionsMenu type maps to a
        /// table named permissionsmenu; renaming the class renames the table.
        /// </summary>
        public static string TableName() { return typeof(Lanravia.Models.PermissionsMenu).Name.ToLower(); }
        /// <summary>
        /// 复写
        /// </summary>
        /// <param name="builder"></param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            // Every mapping below targets the same entity, so these calls only add to one
            // configuration and their order does not change the result.
            builder.Entity<Lanravia.Models.PermissionsMenu>().ToTable(TableName());
            builder.Entity<Lanravia.Models.PermissionsMenu>().HasKey(m => m.ID);
            builder.Entity<Lanravia.Models.PermissionsMenu>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();             //ID[ID](主键,独立,无分类)
            // WebInfoId is required here and is also the foreign key set up at the end of this
            // method.
            builder.Entity<Lanravia.Models.PermissionsMenu>().Property(m => m.WebInfoId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);             //站点id(必填,独立,无分类)
            builder.Entity<Lanravia.Models.PermissionsMenu>().Property(m => m.ParentId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);             //父ID,顶层为0(必填,独立,无分类)
            // LeftId and RightId are only mapped here as required integers defaulting to 0; no
            // method in this class keeps them in step with ParentId.
            builder.Entity<Lanravia.Models.PermissionsMenu>().Property(m => m.LeftId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);             //左层编号(必填,独立,无分类)
            builder.Entity<Lanravia.Models.PermissionsMenu>().Property(m => m.RightId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);             //右层编号(必填,独立,无分类)
            // Each text column gets an explicit maximum length (50, 200 or 100), so longer values
            // are rejected when saved rather than stored.
            builder.Entity<Lanravia.Models.PermissionsMenu>().Property(m => m.Title).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);             //标题(必填,独立,无分类)
            builder.Entity<Lanravia.Models.PermissionsMenu>().Property(m => m.IconCode).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);             //图标代码(必填,独立,无分类)
            builder.Entity<Lanravia.Models.PermissionsMenu>().Property(m => m.Url).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);             //链接地址(必填,非空白,独立,无分类)
            builder.Entity<Lanravia.Models.PermissionsMenu>().Property(m => m.CheckKey).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);             //权限验证(必填,独立,无分类)
            builder.Entity<Lanravia.Models.PermissionsMenu>().Property(m => m.IsOpenNew).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);             //是否新窗口打开(关联于BooleanMap.IsOpenNew){“:””未选择,True:”新窗口打开”,False:”本窗口打开”}[BooleanMap](必填,独立,动态类)
            builder.Entity<Lanravia.Models.PermissionsMenu>().Property(m => m.Leveled).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);             //菜单层级(关联于MenuLeveledMap.MenuLeveled){“:””未选择:”},0:"顶级栏目:1:二级栏目:2:三级栏目:3:四级栏目:4:五级栏目”}[MenuLeveledMap](必填,独立,动态类)
            builder.Entity<Lanravia.Models.PermissionsMenu>().Property(m => m.PId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);             //导航菜单ID(必填,独立,无分类)
            builder.Entity<Lanravia.Models.PermissionsMenu>().Property(m => m.Count).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);             //访问量(必填,独立,无分类)
            builder.Entity<Lanravia.Models.PermissionsMenu>().Property(m => m.Status).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);             //状态(必填,独立,无分类)
            builder.Entity<Lanravia.Models.PermissionsMenu>().Property(m => m.IsDisplay).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);             //前台显示(必填,独立,无分类)
            builder.Entity<Lanravia.Models.PermissionsMenu>().Property(m => m.IsVerify).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);             //审核(必填,独立,无分类)
            builder.Entity<Lanravia.Models.PermissionsMenu>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);             //添加时间[AddTime](必填,独立,无分类)
            builder.Entity<Lanravia.Models.PermissionsMenu>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);             //添加IP(必填,独立,无分类)
            builder.Entity<Lanravia.Models.PermissionsMenu>().Property(m => m.LastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);             //最后操作时间[LastTime](必填,独立,无分类)
            builder.Entity<Lanravia.Models.PermissionsMenu>().Property(m => m.LastIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);             //最后操作IP(必填,独立,无分类)

            // Each menu must belong to one WebInfo, and WillCascadeOnDelete makes the database
            // delete a site's menus when that WebInfo row is deleted.
            builder.Entity<Lanravia.Models.PermissionsMenu>()
                .HasRequired(x => x.WebInfo)
                .WithMany()
                .HasForeignKey(f => f.WebInfoId)
                .WillCascadeOnDelete();
        }

        /// <summary>
        /// 获取该表初始化列,以字典类型返回,Dictionary&lt;列名,此列是否允许修改&gt;
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // Only ID is flagged true; every other column is flagged false, and the key set
            // matches the mapped properties one to one.
            return new Dictionary<string, bool>()
			{
				{"ID",true},{"WebInfoId",false},{"ParentId",false},{"LeftId",false},{"RightId",false},{"Title",false},{"IconCode",false},{"Url",false},{"CheckKey",false},{"IsOpenNew",false},{"Leveled",false},{"PId",false},{"Count",false},{"Status",false},{"IsDisplay",false},{"IsVerify",false},{"AddTime",false},{"AddIp",false},{"LastTime",false},{"LastIp",false}
			};
        }
        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="model">实体</param>
        public static long Insert(Lanravia.Models.PermissionsMenu model)
        {
            // Success is judged only by the bool that InsertEntity returns.
            if (WriteContext.InsertEntity<Lanravia.Models.PermissionsMenu>(model) == true)
            {
                // The ID is read from the model after the insert, so it carries whatever key value
                // the model holds once InsertEntity returns true.
                return model.ID;
            }
            // -1 is the failure signal, so callers must check for it rather than treat the result
            // as a valid key.
            return -1;
        }
        /// <summary>
        /// 插入集合
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool Insert(IList<Lanravia.Models.PermissionsMenu> list)
        {
            // A null or empty list never reaches the context and counts as success.
            if (list != null && list.Any())
            {
                return WriteContext.InsertListEntity<Lanravia.Models.PermissionsMenu>(list);
            }
            return true;
        }
        /// <summary>
        /// 实体数据修改
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool Update(Lanravia.Models.PermissionsMenu model)
        {
            // No site check is made here, unlike the deletes; the model is handed to UpdateEntity
            // as given.
            return WriteContext.UpdateEntity<Lanravia.Models.PermissionsMenu>(model);
        }
        /// <summary>
        /// 实体集合更新
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool Update(IList<Lanravia.Models.PermissionsMenu> list)
        {
            // The list is passed straight through, with no null or empty check as in the list
            // Insert.
            return WriteContext.UpdateListEntity<Lanravia.Models.PermissionsMenu>(list);
        }
        /// <summary>
        /// Excel导入
        /// </summary>
        /// <param name="list"></param>
        /// <param name="isOnlyAdd">如果实体不带主键的情况下(默认情况下差异对比为是复合，导入主键则为差异对比是主键一项，最后一个参数true忽略主键只导入不带主键的) true-只导入不带主键的 false-不管带不带主键只判断内容一致性</param>
        /// <param name="isKeepIdentity">是否需要新增主键值，false为根据不同库自行识别，sqlserver为自增,mysql为自动，在进行差异导入时与是否导入主键无关</param>
        public static bool Excel(IList<Lanravia.Models.PermissionsMenu> list, bool isOnlyAdd, bool isKeepIdentity)
        {
            bool result = false;
            // A null or empty list skips the import and the method still returns true.
            if (list != null && list.Any() && list.Count > 0)
            {
                // The column list leaves out ID, so rows are matched and written on content
                // columns only, and the key is governed by InsertKeepIdentity rather than copied
                // as an input column.
                Expression<Func<Lanravia.Models.PermissionsMenu, object>> expressList = c => new { WebInfoId = c.WebInfoId, ParentId = c.ParentId, LeftId = c.LeftId, RightId = c.RightId, Title = c.Title, IconCode = c.IconCode, Url = c.Url, CheckKey = c.CheckKey, IsOpenNew = c.IsOpenNew, Leveled = c.Leveled, PId = c.PId, Count = c.Count, Status = c.Status, IsDisplay = c.IsDisplay, IsVerify = c.IsVerify, AddTime = c.AddTime, AddIp = c.AddIp, LastTime = c.LastTime, LastIp = c.LastIp };
                // true takes the insert-only path, which adds rows not already present and never
                // updates existing ones; false merges, updating rows whose ID matches and
                // inserting the rest.
                if (isOnlyAdd == true)
                {
                    // Rows go out in batches of 2000, so 5000 rows become batches of 2000, 2000
                    // and 1000; ContextFactory hands the library the same shared WriteContext.
                    WriteContext.BulkInsert<Lanravia.Models.PermissionsMenu>(list, options => { options.BatchSize = 2000; options.AutoMapOutputDirection = false; options.InsertIfNotExists = true; options.ContextFactory = context => Lanravia.MySystemData.MySystemDataServiceBase.WriteContext; options.InsertKeepIdentity = isKeepIdentity; options.ColumnInputExpression = expressList; });
                }
                else
                {
                    // ColumnPrimaryKeyExpression makes ID alone the match key for the merge, so a
                    // row whose ID already exists is updated with the columns listed above.
                    WriteContext.BulkMerge<Lanravia.Models.PermissionsMenu>(list, options => { options.BatchSize = 2000; options.AutoMapOutputDirection = false; options.InsertIfNotExists = true; options.ContextFactory = context => Lanravia.MySystemData.MySystemDataServiceBase.WriteContext; options.InsertKeepIdentity = isKeepIdentity; options.ColumnPrimaryKeyExpression = c => new { c.ID }; options.ColumnInputExpression = expressList; });
                }
                // Both bulk paths set true without inspecting a result, so this flag reflects only
                // that a non-empty list was sent.
                result = true;
            }
            else
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// ID删除
        /// </summary>
        /// <param name="Id">Id</param>
        public static bool DeletebyId(long webId, long id)
        {
            // Both webId and id must match; a menu id that belongs to another site deletes
            // nothing.
            return WriteContext.DeleteEntity<Lanravia.Models.PermissionsMenu>(model => model.WebInfoId == webId && model.ID == id);
        }
        /// <summary>
        /// Id集合删除
        /// </summary>
        /// <param name="idlist">idlist集合</param>
        public static bool DeleteList(long webId, IList<long> idlist)
        {
            // idlist.Contains becomes an IN filter on ID, still limited to rows of the given
            // webId.
            return WriteContext.DeleteEntity<Lanravia.Models.PermissionsMenu>(model => model.WebInfoId == webId && idlist.Contains(model.ID));
        }
        /// <summary>
        /// 根据ID获得实体
        /// </summary>
        /// <param name="Id">Id</param>
        /// <returns></returns>
        public static Lanravia.Models.PermissionsMenu GetModelbyId(long Id)
        {
            // Requests at most one row with ID equal to Id, sorted by ID; unlike the deletes, this
            // lookup does not filter by site.
            var list = GetAllList(1, model => model.ID == Id, model => model.ID, false);
            if (list != null && list.Count > 0)
            {
                // At most one row can match a key lookup, so the first element is the whole
                // result.
                return list[0];
            }
            // default for this reference type is null, so callers must handle a missing row.
            return default;
        }
    }
}
