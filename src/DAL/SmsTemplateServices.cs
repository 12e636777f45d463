/*
 * Maps the SmsTemplate entity to its table and exposes static insert, update, delete and ID lookup
 * calls over it. ModelCreating names the table through TableName and configures each column. It
 * stores TemplateType and status through HasEnumColumnType, with defaults of TemplateType.验证码 and
 * TemplateStatus.审核中. GetDataColumn returns column name keys with only ID flagged true. Writes go
 * through the inherited WriteContext and reads go through GetAllList.
 */
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Lanravia.Enum;

namespace Lanravia.DAL
{
    public class SmsTemplateServices : MySystemDataServiceBase<SmsTemplate>
    {
        /// <summary>
        /// 获取表名
        /// </summary>
        /// <returns></returns>
        public static string TableName()
        {
            // Lowercases the type name, so SmsTemplate gives the table name smstemplate.
            return typeof(SmsTemplate).Name.ToLower();
        }

        /// <summary>
        /// 修改数据库的相关配置
        /// </summary>
        /// <param name="builder"></param>
        public override void ModelCreating(DbModelBuilder builder)
        {
            builder.Entity<SmsTemplate>().ToTable(TableName());
            builder.Entity<SmsTemplate>().HasKey(m => m.ID);
            builder.Entity<SmsTemplate>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            // TemplateType is mapped as an enum column through HasEnumColumnType and defaults to
            // TemplateType.验证码.
            builder.Entity<SmsTemplate>().Property(m => m.TemplateType).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(TemplateType.验证码);
            // RequestId and TemplateName are capped at 50 characters.
            builder.Entity<SmsTemplate>().Property(m => m.RequestId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<SmsTemplate>().Property(m => m.TemplateName).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            // TemplateContent through Reason have no length limit and default to
            // ColumnType_LongText.
            builder.Entity<SmsTemplate>().Property(m => m.TemplateContent).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<SmsTemplate>().Property(m => m.Remark).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<SmsTemplate>().Property(m => m.TemplateCode).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<SmsTemplate>().Property(m => m.Code).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<SmsTemplate>().Property(m => m.Message).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<SmsTemplate>().Property(m => m.Reason).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            // status is also an enum column, and it defaults to TemplateStatus.审核中.
            builder.Entity<SmsTemplate>().Property(m => m.status).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(TemplateStatus.审核中);
            // The two time columns default to ColumnType_DateTime, and the two IP columns are
            // capped at 50 characters.
            builder.Entity<SmsTemplate>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<SmsTemplate>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<SmsTemplate>().Property(m => m.LastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<SmsTemplate>().Property(m => m.LastIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
        }


        /// <summary>
        /// 获取所有列
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, bool> GetDataColumn()
        {
            Dictionary<string, bool> dic = new Dictionary<string, bool>();
            // Keys keep exactly the spelling written here, including status, addTime, addIp,
            // lastTime and lastIp. A Dictionary built with the default string comparer is
            // case-sensitive, so any lookup must use this same casing.
            dic.Add("ID", true);
            dic.Add("TemplateType", false);
            dic.Add("RequestId", false);
            dic.Add("TemplateName", false);
            dic.Add("TemplateContent", false);
            dic.Add("Remark", false);
            dic.Add("TemplateCode", false);
            dic.Add("Code", false);
            dic.Add("Message", false);
            dic.Add("Reason", false);
            dic.Add("status", false);
            dic.Add("addTime", false);
            dic.Add("addIp", false);
            dic.Add("lastTime", false);
            dic.Add("lastIp", false);
            return dic;
        }



        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static long Insert(SmsTemplate model)
        {
            // The inserted model's ID is returned only when InsertEntity reports success.
            if (WriteContext.InsertEntity(model))
            {
                return model.ID;
            }
            // -1 signals that the insert failed.
            return -1;
        }


        /// <summary>
        /// 更新数据库
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool Update(SmsTemplate model)
        {
            return WriteContext.UpdateEntity(model);
        }

        /// <summary>
        /// 根据Id删除
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static bool DeletebyId(long id)
        {
            // Deletes rows whose ID equals id and returns DeleteEntity's result.
            return WriteContext.DeleteEntity<SmsTemplate>(model => model.ID == id);
        }

        /// <summary>
        /// 根据Id集合删除
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static bool DeleteList(IList<long> idlist)
        {
            // A single DeleteEntity call removes every row whose ID is in idlist.
            return WriteContext.DeleteEntity<SmsTemplate>(model => idlist.Contains(model.ID));
        }

        /// <summary>
        /// 根据ID查询
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static SmsTemplate GetModelbyId(long Id)
        {
            // Unlike the SmsParamConfig lookup, this call passes no ordering selector. Because ID
            // is the key, at most one row can match anyway.
            IList<SmsTemplate> list = GetAllList(1, model => model.ID == Id);
            // A null or empty list means no row has that ID, which yields null.
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            else
            {
                return null;
            }
        }
    }
}
