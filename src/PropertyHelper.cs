/*
 * Adds column names taken from property expressions to a name-to-key-flag map in a chainable way.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Lanravia
{
    /// <summary>
    /// 数据列定义帮助类
    /// </summary>
    public static class PropertyHelper
    {
        /// <summary>
        /// 按属性表达式添加列名，isKey 为 true 表示主键列
        /// </summary>
        public static Dictionary<string, bool> AddProperty<T>(this Dictionary<string, bool> dic, Expression<Func<T, object>> property, bool isKey = false)
        {
            // Adding the same property again overwrites its key flag instead of throwing.
            dic[property.GetPropertyName()] = isKey;
            return dic;
        }
    }
}
