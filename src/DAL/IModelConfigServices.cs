/*
 * Provides the data-access layer for configuration records whose columns hold a name, title,
 * control kind, parent id, parameter, default value, display flags, validation settings, and add
 * and last-change time and IP. ModelCreating maps the record type onto a table named by TableName
 * and sets each column's length, required flag and default. GetDataColumn returns the same columns
 * as a dictionary flagged by key status. The insert, update and delete methods pass straight to
 * WriteContext, and the query methods pass to the base class's GetAllList and GetCount overloads.
 */
using Lanravia.Enum;
using Lanravia.MySystemData;
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Lanravia.DAL
{
    /// <summary>
    /// Abstract, so each configuration record type needs its own subclass that supplies
    /// UnIncludeColumns. TConfigModel must derive from IModelConfig&lt;TModel&gt;, and TModel must
    /// be a class with a parameterless constructor.
    /// </summary>
    public abstract class IModelConfigServices<TConfigModel, TModel> : MySystemDataServiceBase<TConfigModel>
        where TConfigModel : IModelConfig<TModel>
        where TModel : class, new()
    {
        public static string TableName()
        {
            // The table name is the record type's name in lower case using the current culture, so
            // a type named ArticleConfig maps to articleconfig; ModelCreating uses this name, so
            // renaming the type renames the mapped table.
            return typeof(TConfigModel).Name.ToLower();
        }
        /// <summary>
        /// 配置表结构
        /// </summary>
        /// <param name="builder"></param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            // Binds the entity to the lower-cased table first, then the next line makes ID the
            // primary key.
            builder.Entity<TConfigModel>().ToTable(IModelConfigServices<TConfigModel, TModel>.TableName());
            //修改表名
            builder.Entity<TConfigModel>().HasKey<long>(m => m.ID);
            // Every column below takes its Unicode setting from the shared
            // MyDataHelperAbstract.IsUnicode flag, so one switch changes them all together.
            builder.Entity<TConfigModel>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            // Name and Title are capped at 100 characters and default to ColumnType_LimitText.
            builder.Entity<TConfigModel>().Property(m => m.Name).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<TConfigModel>().Property(m => m.Title).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            // DoNetControl is stored through HasEnumColumnType with a default of 0, the same
            // pattern FormValidType uses further down.
            builder.Entity<TConfigModel>().Property(m => m.DoNetControl).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(0);
            builder.Entity<TConfigModel>().Property(m => m.Pid).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            // Param has a larger cap of 200 characters than the other short text columns.
            builder.Entity<TConfigModel>().Property(m => m.Param).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            // DefaultValue has no HasMaxLength call and takes ColumnType_LongText as its default,
            // unlike the capped text columns around it.
            builder.Entity<TConfigModel>().Property(m => m.DefaultValue).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<TConfigModel>().Property(m => m.OnShow).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(500).HasDefaultValue(ColumnType_LimitText);
            // The three flags default to displayed, not disabled and not required.
            builder.Entity<TConfigModel>().Property(m => m.IsDisplay).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(true);
            builder.Entity<TConfigModel>().Property(m => m.IsDisabled).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<TConfigModel>().Property(m => m.IsRequired).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<TConfigModel>().Property(m => m.FormValidType).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(0);
            // MinLength and MaxLength are mapped as text columns capped at 100 characters with a
            // ColumnType_LimitText default.
            builder.Entity<TConfigModel>().Property(m => m.MinLength).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<TConfigModel>().Property(m => m.MaxLength).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            // Error-message columns such as LengthError, EqFieldError and ValidError are capped at
            // 500 characters, larger than the 100 for key-like columns.
            builder.Entity<TConfigModel>().Property(m => m.LengthError).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(500).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<TConfigModel>().Property(m => m.EqFieldKey).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(100).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<TConfigModel>().Property(m => m.EqFieldError).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(500).HasDefaultValue(ColumnType_LimitText);
            // ValidList is the only column in this mapping without IsRequired, and its default is
            // RegexEnum.none.
            builder.Entity<TConfigModel>().Property(m => m.ValidList).IsUnicode(MyDataHelperAbstract.IsUnicode).HasEnumColumnType().HasDefaultValue(RegexEnum.none);
            builder.Entity<TConfigModel>().Property(m => m.ValidError).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(500).HasDefaultValue(ColumnType_LimitText);
            // AddTime and LastTime default to ColumnType_DateTime, and the IP columns that follow
            // are capped at 50 characters.
            builder.Entity<TConfigModel>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<TConfigModel>().Property(m => m.AddIP).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<TConfigModel>().Property(m => m.LastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<TConfigModel>().Property(m => m.LastIP).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
        }
        /// <summary>
        /// Each concrete subclass must return its own list of column names.
        /// </summary>
        public abstract IList<string> UnIncludeColumns();
        /// <summary>
        /// 获取表的所有列,并且排序号
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, bool> GetDataColumn()
        {
            // A new dictionary is built on every call, so callers can change the result without
            // affecting later calls. The columns are added in the same order as in ModelCreating.
            Dictionary<string, bool> dic_Columns = new Dictionary<string, bool>();
            // ID is the only column passed true; every other column is passed false.
            PropertyHelper.AddProperty<TConfigModel>(dic_Columns, m => m.ID, true);
            PropertyHelper.AddProperty<TConfigModel>(dic_Columns, m => m.Name, false);
            PropertyHelper.AddProperty<TConfigModel>(dic_Columns, m => m.Title, false);
            PropertyHelper.AddProperty<TConfigModel>(dic_Columns, m => m.DoNetControl, false);
            PropertyHelper.AddProperty<TConfigModel>(dic_Columns, m => m.Pid, false);
            PropertyHelper.AddProperty<TConfigModel>(dic_Columns, m => m.Param, false);
            PropertyHelper.AddProperty<TConfigModel>(dic_Columns, m => m.DefaultValue, false);
            PropertyHelper.AddProperty<TConfigModel>(dic_Columns, m => m.OnShow, false);
            PropertyHelper.AddProperty<TConfigModel>(dic_Columns, m => m.IsDisplay, false);
            PropertyHelper.AddProperty<TConfigModel>(dic_Columns, m => m.IsDisabled, false);
            PropertyHelper.AddProperty<TConfigModel>(dic_Columns, m => m.IsRequired, false);
            PropertyHelper.AddProperty<TConfigModel>(dic_Columns, m => m.FormValidType, false);
            PropertyHelper.AddProperty<TConfigModel>(dic_Columns, m => m.MinLength, false);
            PropertyHelper.AddProperty<TConfigModel>(dic_Columns, m => m.MaxLength, false);
            PropertyHelper.AddProperty<TConfigModel>(dic_Columns, m => m.LengthError, false);
            PropertyHelper.AddProperty<TConfigModel>(dic_Columns, m => m.EqFieldKey, false);
            PropertyHelper.AddProperty<TConfigModel>(dic_Columns, m => m.EqFieldError, false);
            PropertyHelper.AddProperty<TConfigModel>(dic_Columns, m => m.ValidList, false);
            PropertyHelper.AddProperty<TConfigModel>(dic_Columns, m => m.ValidError, false);
            PropertyHelper.AddProperty<TConfigModel>(dic_Columns, m => m.AddTime, false);
            PropertyHelper.AddProperty<TConfigModel>(dic_Columns, m => m.AddIP, false);
            PropertyHelper.AddProperty<TConfigModel>(dic_Columns, m => m.LastTime, false);
            PropertyHelper.AddProperty<TConfigModel>(dic_Columns, m => m.LastIP, false);
            return dic_Columns;
        }
        #region 基本增删改查
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public long Insert(TConfigModel model)
        {
            // Returns the ID held by the model after InsertEntity reports success, and -1 on
            // failure, so callers must check for -1 rather than for zero.
            return WriteContext.InsertEntity(model) ? model.ID : -1;
        }
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool InsertList(IList<TConfigModel> model)
        {
            // Returns WriteContext's success flag for the whole list and gives no per-item IDs.
            return WriteContext.InsertListEntity(model);
        }
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool Update(TConfigModel model)
        {
            // Passes the whole entity to WriteContext and returns its success flag unchanged.
            return WriteContext.UpdateEntity(model);
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeletebyId(long id)
        {
            // Deletes by a predicate on ID rather than by a loaded entity, so no read is needed
            // first.
            return WriteContext.DeleteEntity<TConfigModel>(model => model.ID == id);
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public bool DeleteList(IList<long> idlist)
        {
            // The list is captured in the predicate, so an empty idlist matches no rows.
            return WriteContext.DeleteEntity<TConfigModel>(model => idlist.Contains(model.ID));
        }
        /// <summary>
        /// 根据条件查询
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public TConfigModel GetModelbyId(long Id)
        {
            // Asks for at most one row matching the ID, sorted by ID ascending. It returns
            // default(TConfigModel) when the result is null or empty, so callers must handle a
            // missing record.
            IList<TConfigModel> lm = GetAllList(1, model => model.ID == Id, model => model.ID, false);
            return (lm != null && lm.Count > 0) ? lm[0] : default(TConfigModel);
        }
        /// <summary>
        /// 根据条件查询
        /// </summary>
        /// <param name="linqWhere">查询条件</param>
        /// <returns></returns>
        public long GetCountNumber(Expression<Func<TConfigModel, bool>> linqWhere = null)
        {
            // A null linqWhere is passed on unchanged, and the base GetCount decides what that
            // means.
            return GetCount(linqWhere);
        }
        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="pageSize">每页条数</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="doCount">总条数</param>
        /// <param name="keySelector">排序字段名</param>
        /// <param name="isDesc">是否倒序</param>
        /// <param name="linqWhere">查询条件</param>
        /// <returns></returns>
        public IList<TConfigModel> GetAllListData(int pageSize, int pageIndex, out long doCount, string keySelector = "ID", bool isDesc = false, Expression<Func<TConfigModel, bool>> linqWhere = null)
        {
            // The zero is replaced by the callee, since C# requires a method to assign its out
            // parameter.
            doCount = 0;
            // Sorts by a property named in a string, ID by default, so a misspelled name is only
            // found at run time.
            return GetAllList(pageSize, pageIndex, out doCount, keySelector, isDesc, linqWhere);
        }
        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="pageSize">每页条数</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="doCount">总条数</param>
        /// <param name="keySelector">排序字段</param>
        /// <param name="isDesc">是否倒序</param>
        /// <param name="linqWhere">查询条件</param>
        /// <returns></returns>
        public IList<TConfigModel> GetAllListData(int pageSize, int pageIndex, out long doCount, Expression<Func<TConfigModel, object>> keySelector = null, bool isDesc = false, Expression<Func<TConfigModel, bool>> linqWhere = null)
        {
            doCount = 0;
            // Same paging as the string overload, but the sort key is a typed expression checked
            // at compile time. A null keySelector is passed on unchanged.
            return GetAllList(pageSize, pageIndex, out doCount, keySelector, isDesc, linqWhere);
        }
        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="pageSize">每页条数</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="doCount">总条数</param>
        /// <param name="linqOrder">排序字段及是否倒序</param>
        /// <param name="linqWhere">查询条件</param>
        /// <returns></returns>
        public IList<TConfigModel> GetAllListData(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<TConfigModel, object>>, bool> linqOrder, Expression<Func<TConfigModel, bool>> linqWhere = null)
        {
            doCount = 0;
            // Each dictionary entry pairs a sort expression with its descending flag. For example,
            // {m => m.Pid: false, m => m.ID: true} asks for Pid ascending and ID descending, and
            // both are passed together to GetAllList.
            return GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }
        /// <summary>
        /// 查询列表
        /// </summary>
        /// <param name="count">条数</param>
        /// <param name="linqWhere">查询条件</param>
        /// <param name="keySelector">排序字段</param>
        /// <param name="isDesc">是否倒序</param>
        /// <returns></returns>
        public IList<TConfigModel> GetAllListData(int count = 0, Expression<Func<TConfigModel, bool>> linqWhere = null, Expression<Func<TConfigModel, object>> keySelector = null, bool isDesc = false)
        {
            // Unlike the paged overloads, the filter comes before the sort here, and count limits
            // the number of rows returned. The default of 0 is passed on unchanged for GetAllList
            // to interpret.
            return GetAllList(count, linqWhere, keySelector, isDesc);
        }
        /// <summary>
        /// 查询列表
        /// </summary>
        /// <param name="count">条数</param>
        /// <param name="linqWhere">查询条件</param>
        /// <param name="linqOrder">排序字段及是否倒序</param>
        /// <returns></returns>
        public IList<TConfigModel> GetAllListData(int count, Expression<Func<TConfigModel, bool>> linqWhere, Dictionary<Expression<Func<TConfigModel, object>>, bool> linqOrder)
        {
            // All three arguments are required in this overload, so a call with only a count, or
            // with a count and a filter, resolves to the overload above.
            return GetAllList(count, linqWhere, linqOrder);
        }
        #endregion
    }
}
