using System.Data.Entity;

namespace Lanravia
{
    /// <summary>
    /// 数据服务映射基类，各服务在 ModelCreating 中配置自己的实体
    /// </summary>
    public abstract class MyDataHelperAbstract
    {
        /// <summary>
        /// 字符字段是否使用 Unicode
        /// </summary>
        public static bool IsUnicode = true;

        /// <summary>
        /// 配置实体映射
        /// </summary>
        /// <param name="builder">数据库构造器</param>
        public virtual void ModelCreating(DbModelBuilder builder)
        {
        }
    }
}
