/*
 * Walks an expression tree and swaps each parameter found as a key in the map for its mapped
 * parameter, leaving every other node to the base visitor. This lets a body written against one
 * lambda's parameters be rebuilt to use another lambda's parameters.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Lanravia
{
    /// <summary>
    /// 参数换绑
    /// </summary>
    public class ParameterRebinder : ExpressionVisitor
    {
        private readonly Dictionary<ParameterExpression, ParameterExpression> map;

        /// <summary>
        /// 参数绑定
        /// </summary>
        /// <param name="map"></param>
        public ParameterRebinder(Dictionary<ParameterExpression, ParameterExpression> map)
        {
            // A null map becomes an empty one, so Visit then leaves every parameter as it was.
            this.map = map ?? new Dictionary<ParameterExpression, ParameterExpression>();
        }

        /// <summary>
        /// 参数替换
        /// </summary>
        /// <param name="map"></param>
        /// <param name="exp"></param>
        /// <returns></returns>
        public static Expression ReplaceParameters(Dictionary<ParameterExpression, ParameterExpression> map, Expression exp)
        {
            return new ParameterRebinder(map).Visit(exp);
        }

        /// <summary>
        /// 查询类型为参数的
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        protected override Expression VisitParameter(ParameterExpression p)
        {
            ParameterExpression replacement;
            // Lookup is by object identity, so two distinct parameters that are both named x are
            // separate keys.
            if (map.TryGetValue(p, out replacement))
            {
                p = replacement;
            }
            return base.VisitParameter(p);
        }

    }
}
