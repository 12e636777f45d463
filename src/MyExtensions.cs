/*
 * Builds LINQ predicate trees step by step. True and False give seed predicates, while And, Or,
 * AndIF and OrIF join two predicates into one lambda over a single parameter. Another And overload
 * adds a row filter on AdminId for the signed-in admin. All joins go through Compose, which grafts
 * the second body onto the first lambda's parameters so the result stays one expression tree.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Lanravia.Enum;
using Lanravia.Models;
using Lanravia.BLL;

namespace Lanravia
{
    /// <summary>
    /// 通过表达式包装技术进行linq查询
    /// </summary>
    public static class MyExtensions
    {
        /// <summary>
        /// 按数据访问方式追加当前管理员可访问数据的条件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="exp"></param>
        /// <param name="organizationControlScope">数据访问方式</param>
        /// <returns></returns>
        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> exp, OrganizationControlScope? organizationControlScope)
    where T : IAdminModels
        {
            // Without a signed-in admin or user model, adminId falls back to 0 and the
            // organization list to null, and both are still passed on below.
            var admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            long adminId = admin?.UserModel?.ID ?? 0;
            string PermissionsOrganizationList = admin?.UserModel?.PermissionsOrganizationList;

            // Each scope picks its own AdminId list from PermissionsOrganizationManager, and a
            // null scope uses the view list. A non-null value matched by none of the branches
            // leaves exp unchanged.
            if (organizationControlScope != null)
            {
                //如果数据访问方式是：自已创建的数据时
                if (organizationControlScope == OrganizationControlScope.自己创建的数据)
                {
                    // With no admin, this matches only rows whose AdminId is 0.
                    exp = exp.And(li => li.AdminId == adminId);
                }
                else if (organizationControlScope == OrganizationControlScope.可查看数据)
                {
                    var selfViewList = PermissionsOrganizationManager.GetPermissionsControlViewAdminIdList(adminId, PermissionsOrganizationList);
                    // The list is fetched once, when the filter is built, and captured by the
                    // lambda; it is not fetched again when the query runs.
                    exp = exp.And(li => selfViewList.Contains(li.AdminId));
                }
                else if (organizationControlScope == OrganizationControlScope.可修改的数据)
                {
                    var selfViewList = PermissionsOrganizationManager.GetPermissionsControlEditAdminIdList(adminId, PermissionsOrganizationList);
                    exp = exp.And(li => selfViewList.Contains(li.AdminId));
                }
                else if (organizationControlScope == OrganizationControlScope.可删除的数据)
                {
                    var selfViewList = PermissionsOrganizationManager.GetPermissionsControlDeleteAdminIdList(adminId, PermissionsOrganizationList);
                    exp = exp.And(li => selfViewList.Contains(li.AdminId));
                }
            }
            else
            {
                var selfViewList = PermissionsOrganizationManager.GetPermissionsControlViewAdminIdList(adminId, PermissionsOrganizationList);
                exp = exp.And(li => selfViewList.Contains(li.AdminId));
            }
            return exp;
        }

        /// <summary>
        /// 返回恒为真或恒为假的解析树
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public static Expression<Func<T, bool>> True<T>() { return f => true; }
        /// <summary>
        /// Start And chains from True&lt;T&gt;() and Or chains from False&lt;T&gt;() so the seed
        /// does not change the result; for example, False&lt;T&gt;().Or(a).Or(b) matches rows
        /// meeting a or b.
        /// </summary>
        public static Expression<Func<T, bool>> False<T>() { return f => false; }

        private static Expression<T> Compose<T>(this Expression<T> first, Expression<T> second, Func<Expression, Expression, Expression> merge)
        {
            // Parameters are paired by position, each of second's mapped to first's. With Func<T,
            // bool> both lambdas have one parameter, so the map holds a single pair.
            var map = first.Parameters.Select((f, i) => new { f, s = second.Parameters[i] })
                .ToDictionary(p => p.s, p => p.f);
            var secondBody = ParameterRebinder.ReplaceParameters(map, second.Body);
            // The new lambda declares only first.Parameters, so second's body has to refer to
            // those and not to its own parameters for the tree to be valid when compiled or
            // translated.
            return Expression.Lambda<T>(merge(first.Body, secondBody), first.Parameters);
        }

        /// <summary>
        /// 返回 满足条件1 并且条件2 的解析树
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> first, Expression<Func<T, bool>> second)
        {
            // Expression.And builds a bitwise And node, not AndAlso; on bool operands both sides
            // are evaluated when the tree is compiled and run in memory.
            return first.Compose(second, Expression.And);
        }
        /// <summary>
        /// 返回 满足条件1 或者条件2 的解析树
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> first, Expression<Func<T, bool>> second)
        {
            // Likewise an Or node rather than OrElse.
            return first.Compose(second, Expression.Or);
        }


        /// <summary>  
        ///  bool 为 true 才 生效 否则返回原始expression
        /// </summary>  
        /// <typeparam name="T">实体类型</typeparam>  
        /// <param name="first">条件1</param>  
        /// <param name="whereIf">true 生效 否则返回原始expression</param>  
        /// <param name="second">条件2</param>  
        /// <returns>Expression</returns>  
        public static Expression<Func<T, bool>> AndIF<T>(this Expression<Func<T, bool>> first, Func<bool> whereIf, Expression<Func<T, bool>> second)
        {
            // whereIf is called once, while building the tree, not per row; a null delegate counts
            // as false.
            if (whereIf != null && whereIf())
            {
                return first.Compose(second, Expression.And);
            }
            else
            {
                return first;
            }
        }

        /// <summary>  
        /// 拼接为或者，bool 为 true 才 生效 否则返回原始expression
        /// </summary>  
        /// <typeparam name="T">实体类型</typeparam>  
        /// <param name="first">条件1</param>  
        /// <param name="whereIf">true 生效 否则返回原始expression</param>  
        /// <param name="second">条件2</param>  
        /// <returns>Expression</returns>  
        public static Expression<Func<T, bool>> OrIF<T>(this Expression<Func<T, bool>> first, Func<bool> whereIf, Expression<Func<T, bool>> second)
        {
            if (whereIf != null && whereIf())
            {
                return first.Compose(second, Expression.Or);
            }
            else
            {
                return first;
            }
        }

        /// <summary>  
        /// 拼接为并且，bool 为 true 才 生效 否则返回原始expression
        /// </summary>  
        /// <typeparam name="T">实体类型</typeparam>  
        /// <param name="first">条件1</param>  
        /// <param name="whereIf">true 生效 否则返回原始expression</param>  
        /// <param name="second">条件2</param>  
        /// <returns>Expression</returns>  
        public static Expression<Func<T, bool>> AndIF<T>(this Expression<Func<T, bool>> first, bool whereIf, Expression<Func<T, bool>> second)
        {
            // Same as the delegate overload, with the condition already evaluated by the caller.
            if (whereIf)
            {
                return first.Compose(second, Expression.And);
            }
            else
            {
                return first;
            }
        }

        /// <summary>  
        /// 拼接为或者，bool 为 true 才 生效 否则返回原始expression
        /// </summary>  
        /// <typeparam name="T">实体类型</typeparam>  
        /// <param name="first">条件1</param>  
        /// <param name="whereIf">true 生效 否则返回原始expression</param>  
        /// <param name="second">条件2</param>  
        /// <returns>Expression</returns>  
        public static Expression<Func<T, bool>> OrIF<T>(this Expression<Func<T, bool>> first, bool whereIf, Expression<Func<T, bool>> second)
        {
            if (whereIf)
            {
                return first.Compose(second, Expression.Or);
            }
            else
            {
                return first;
            }
        }


    }
}
