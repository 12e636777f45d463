using System.Linq.Expressions;
using System;

namespace Lanravia
{
    /// <summary>
    /// Expression类型的扩展方法
    /// </summary>
    public static class ExpressionExtensions
    {
        /// <summary>
        /// 取得表達式樹的欄位名稱
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="U"></typeparam>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static string GetPropertyName<T, U>(this Expression<Func<T, U>> expression)
        {

            // 如果不是 MemberExpression 表示這是一個沒有 MemberExpression 的運算式
            if (expression.Body is MemberExpression)
            {
                // A selector such as x => x.Name has the member access directly as its body.
                return (expression.Body as MemberExpression).Member.Name;
            }
            // 表達式在嘗試轉換為 U 型別時 編譯器會自動產生UnaryExpression 
            else if (expression.Body is UnaryExpression)
            {
                // A value-type member returned as a wider type, for example object, is wrapped in
                // a Convert node. Only one level of wrapping is unwrapped.
                var op = (expression.Body as UnaryExpression);
                if (op.Operand is MemberExpression)
                { return (op.Operand as MemberExpression).Member.Name; }
            }

            // Method calls, constants and nested conversions end up here.
            throw new ArgumentException("Expression is not a member access", "expression");
        }
    }
}
