/*
 * Keeps a tree of permission menu rows: it validates and saves them, numbers them as a nested set,
 * caches them, and builds the admin grid, edit form and per-role navigation from them. Every
 * successful write goes through RemoveCache. RemoveCache first recomputes LeftId, RightId, Leveled
 * and Count for all rows via Reset, then drops the cached lists, so the next read reloads fresh,
 * renumbered data. Update relies on those left/right values being current to stop a menu from
 * being moved under itself. Expanded grid branches are kept in the session by SetOpenId and read
 * back by GetOpenId.
 */
using System;
using System.Web;
using System.Linq;
using System.Collections.Generic;
using Lanravia.Models;
using System.Linq.Expressions;
using Lanravia.Web;
using Lanravia.Enum;

using Lanravia.BLL;

using Lanravia.DAL;

namespace Lanravia.BLL
{
    /// <summary>
    /// 权限菜单
    /// </summary>
    public class PermissionsMenuManager
    {
        #region 常量
        /// <summary>
        /// Shared prefix for cache keys ("PermissionsMenu_..."), the grid name, the permission keys
        /// checked in GetGrid (Edit, Add, Delete) and the action URLs. Changing it renames all of
        /// these at once.
        /// </summary>
        private static string Command = "PermissionsMenu";
            #region 方法
        /// <summary>
        /// 重置左右集和层级
        /// </summary>
        /// <param name="leftid">左集起始值</param>
        /// <returns></returns>
        public static bool Reset( long lid , long leftid )
        {
            #region 参数
            // Passed through as the count argument of GetAllList. GetPermissionsMenuList and the
            // cached loader also pass 0.
            var count = 0;
            // Selects every row with a positive ID, so the whole table is renumbered in one pass,
            // across all sites.
            Expression<Func<PermissionsMenu, bool>> where = m => m.ID > 0;
            IList<PermissionsMenu> templist = null;
            // The sort order decides the numbering: rows come back grouped by ParentId and then
            // ordered by PId. Siblings are therefore visited in PId order, and the menu order
            // follows the PId values.
            var order = new Dictionary<Expression<Func<PermissionsMenu, object>> , bool>( );
            order.Add( m => m.ParentId , false );
            order.Add( m => m.PId , false );
            #endregion

            #region 执行
            // The lid argument is not used; only leftid affects the result.
            templist = PermissionsMenuManager.GetAllList( count , where , order );
            #endregion
            #region 验证
            // An empty or null table has nothing to renumber and counts as success.
            if ( templist != null && templist.Count > 0 )
            {
                // Top-level rows get level 1, because the recursive overload is started one level
                // above them with a null item standing for the virtual root.
                long toprightid = 0 , levelid = 0;

                #region 执行
                // templist is consumed by the recursion: each visited row is removed from it, and
                // only rows whose values changed come back in updatelist.
                var updatelist = Reset( null , levelid , leftid , out toprightid , ref templist );
                #endregion
                #region 验证
                // When every row already holds the right numbers, no write is made and the call
                // still succeeds.
                if ( updatelist != null && updatelist.Count > 0 )
                {
                    // All changed rows are handed to the data layer in one batch; its boolean
                    // result becomes the return value.
                    if ( PermissionsMenuServices.Update( updatelist ) )
                        return true;
                    else return false;
                }
                #endregion
                return true;
            }
            #endregion
            return true;
        }
        /// <summary>
        /// 重置左右集和层级
        /// </summary>
        /// <param name="item">要修改的菜单</param>
        /// <param name="levelid">层级</param>
        /// <param name="leftid">左集</param>
        /// <param name="rightid">右集</param>
        /// <param name="tlist">菜单集合</param>
        /// <returns></returns>
        static List<PermissionsMenu> Reset( PermissionsMenu item , long levelid , long leftid , out long rightid , ref IList<PermissionsMenu> tlist )
        {
            // Depth-first nested-set numbering. A node takes leftid, its children are numbered
            // from leftid+1 upward, and its right value is one past the last child's right.
            // Example from RemoveCache (leftid 0): top-level A with no children gets 1/2, level 1,
            // Count 0. Next top-level B with one child C: C gets 4/5 at level 2, then B gets 3/6
            // with Count (6-3-1)/2 = 1. Rows whose parent chain never reaches 0 are never visited
            // and keep their old values.
            rightid = leftid + 1;

            // Collects only the rows whose stored numbers differ from the computed ones, gathered
            // from the whole subtree.
            List<PermissionsMenu> updatelist = new List<PermissionsMenu> ();

            // A null item stands for the virtual root, so its children are the rows with ParentId
            // 0.
            var itemid = 0l;
            if ( item != null )
            {
                itemid = item.ID;
            }
            if ( tlist != null )
            {
                // ToArray takes a snapshot because the recursive calls remove rows from tlist.
                // Enumerating tlist directly while it shrinks would fail.
                var itemlist = tlist.Where( s => s.ParentId == itemid ).ToArray ();
                if ( itemlist != null && itemlist.Count () > 0 )
                {
                    foreach ( var li in itemlist )
                    {
                        // The current rightid is passed in as the child's left value, and the same
                        // variable receives the child's returned next free number. This chains
                        // siblings one after another: 1/2, then 3/... and so on.
                        updatelist.AddRange ( Reset ( li , levelid + 1 , rightid , out rightid , ref tlist ) );
                    }
                }
            }

            #region 添加本次的修改
            if ( item != null )
            {
                // Removing the finished row shrinks the list that later Where scans walk through.
                // The virtual root is never in the list.
                tlist.Remove ( item );
                // Only a changed row is marked for saving, which keeps the batch update small when
                // most of the tree is unchanged.
                if ( item.LeftId != leftid || item.RightId != rightid || item.Leveled != levelid )
                {
                    item.LeftId = leftid;
                    item.RightId = rightid;
                    item.Leveled = levelid;
                    // Count is the number of descendants: each descendant uses two numbers between
                    // the node's own left and right. Example: left 3, right 8 gives (8-3-1)/2 = 2.
                    item.Count = ( item.RightId - item.LeftId - 1 ) / 2;
                    updatelist.Add ( item );
                }
            }
            #endregion

            // Advances past this node's right value, so the caller continues numbering from the
            // next free number.
            rightid += 1;
            return updatelist;
        }
        #endregion

        #region 缓存
        /// <summary>
        /// 移除缓存
        /// </summary>
        public static void RemoveCache( )
        {
            // Renumbers the whole tree from left 0 before the caches are dropped, so the next
            // reload already carries the new LeftId and RightId values. The boolean result is
            // ignored.
            Reset ( 0 , 0 );
            // Clears the cached entries whose keys begin with "PermissionsMenu_", which covers the
            // per-site lists and the dictionary built below.
            CacheHelper.RemoveStart ( Command + "_" );
        }
        #endregion

        #region Session模块缓存
        /// <summary>
        /// 获取需要展开的菜单
        /// </summary>
        /// <returns></returns>
        public static IList<long> GetOpenId( )
        {
            // Reads the IDs of grid branches to show expanded. An empty list is the default, and
            // the null-coalescing fallback also covers a null value stored in the session.
            return SessionHelper.Get<IList<long>> ( "PermissionsMenuManager" , new List<long> () ) ?? new List<long> ();
        }
        /// <summary>
        /// 设置需要展开的菜单
        /// </summary>
        /// <param name="p"></param>
        public static void SetOpenId( List<long> openIDs )
        {
            // Replaces the stored list rather than adding to it. Insert and Update call this so
            // that the branch just edited stays open in the grid.
            SessionHelper.Set ( "PermissionsMenuManager" , openIDs );
        }
        #endregion

        /// <summary>
        /// Builds the admin tree grid: rows nest by ParentId, and a row opens when its ID is in the
        /// session list from GetOpenId. The open-state lambda reads the session each time it is
        /// evaluated, not once per request.
        /// </summary>
        public static UIContextBase.TreeTable GetGrid( )
        {
            var isopenNew = GetIsOpenNewList ();
            var status = GetStatusList ();
            var isdisplay = GetDisplayList ();
            var isVerify = GetVerifyList ();
            // Site list used to turn each row's WebInfoId into a directory name in the grid.
            var webList = WebInfoManager.GetWebInfoList ();

            // Paging is turned off because the tree is shown whole.
            var tTable = UIContextBase
                .SimpleTreeTable ( Command + "List" )
                .SetIdName ( "ID" )
                .SetIsPidData ( true )
                .SetPidName ( "ParentId" )
                .SetIconIndex ( 4 )
                .SetWhereOpen<PermissionsMenu> ( m => GetOpenId ().Contains ( m.ID ) )
                .SetUsePager ( false )
                .AddGridColumn ( new GridColumn ( "ID" , "ID" , GridServiceFun.Creat<PermissionsMenu> ( m => m.ID ) , false , "left" , 50 ) )
                .AddGridColumn ( new GridColumn ( "目录" , "WebInfoId" , GridServiceFun.Creat<PermissionsMenu> ( m => webList.GetStringValue ( m.WebInfoId.ToString () ?? "" ) ) , false , "center" , 200 ) )
                .AddGridColumn ( new GridColumn ( "图标" , "IconCode" , GridServiceFun.Creat<PermissionsMenu> ( m => IconHelper.Builder ( m.IconCode ) .ToString() ) , false , "center" , 50 ) )
                .AddGridColumn ( new GridColumn ( "标题" , "Title" , GridServiceFun.Creat<PermissionsMenu> ( m => m.Title ) , false , "left" , 200 ) )
                .AddGridColumn ( new GridColumn ( "ParentId" , "ParentId" , GridServiceFun.Creat<PermissionsMenu> ( m => m.ParentId ) , false , true , false ) )
                .AddGridColumn ( new GridColumn ( "标识" , "CheckKey" , GridServiceFun.Creat<PermissionsMenu> ( m => m.CheckKey ) , false , "left" , 100 ) )
                .AddGridColumn ( new GridColumn ( "地址" , "Url" , GridServiceFun.Creat<PermissionsMenu> ( m => m.Url ) , false , "left" , 100 ) )
                .AddGridColumn ( new GridColumnSwitch ( "ApiManager" , "状态" , "Status" , GridServiceFun.Creat<PermissionsMenu> ( m => m.Status ) , Command + "Status" , "" , false , 60 , false ) )
                .AddGridColumn ( new GridColumnSwitch ( "ApiManager" , "显示" , "IsDisplay" , GridServiceFun.Creat<PermissionsMenu> ( m => m.IsDisplay ) , Command + "Display" , "" , false , 60 , false ) )
                .AddGridColumn ( new GridColumn ( "验证" , "IsVerify" , GridServiceFun.Creat<PermissionsMenu> ( m => isVerify.Lanravia_GetOrDefault ( m.IsVerify.ToString () , "" ) ) , false , "center" , 60 ) )
                .AddGridColumn ( new GridColumn ( "打开位置" , "IsOpenNew" , GridServiceFun.Creat<PermissionsMenu> ( m => isopenNew.Lanravia_GetOrDefault ( m.IsOpenNew.ToString () , "" ) ) , false , "center" , 80 ) )
                .AddGridColumn ( new GridColumn ( "排序" , "PId" , GridServiceFun.Creat<PermissionsMenu> ( m => m.PId ) , false , "center" , 80 ) );

            // Action buttons depend on the signed-in admin. With no principal or user model, the
            // grid has data columns only.
            var loginUser = AuthorizeIHelper.GetPrincipal<PermissionsAdmin> ();

            if ( loginUser != null && loginUser.UserModel != null )
            {
                // Each button is added only when CheckMenus succeeds for the matching permission
                // key, such as "PermissionsMenuEdit".
                if ( loginUser.UserModel.CheckMenus ( Command + "Edit" ).success )
                {
                    tTable.AddGridColumnButton ( new GridColumnButton ( GridColumnButtonType.OpenUrl , "修改" , "Edit_ID" , GridServiceFun.Creat<PermissionsMenu> ( m => m.ID ) , "edit" , Command + "Edit?id={id}" , "" , false , "center" ) );
                }
                if ( loginUser.UserModel.CheckMenus ( Command + "Add" ).success )
                {
                    // The add-child button's value is "true" for top-level rows (ParentId 0) and
                    // empty for deeper rows. Its URL passes the row ID as lid.
                    tTable.AddGridColumnButton ( new GridColumnButton ( GridColumnButtonType.OpenUrl , "添加子菜单" , "Add_menuId" , GridServiceFun.Creat<PermissionsMenu> ( m => ( m.ParentId == 0 ? "true" : "" ) ) , "add" , Command + "Add?lid={id}" , "" , 80 , "center" ) );
                    tTable.AddGridButton ( new GridButton ( GridButtonType.OpenUrl , "Add" , "添加" , Command + "Add" , "add" , " " ) );
                }
                if ( loginUser.UserModel.CheckMenus ( Command + "Delete" ).success )
                {
                    // A multi-select delete button bound to "PermissionsMenuDelete".
                    tTable.AddGridButton ( new GridButton ( "ApiManager" , GridButtonType.Multiple , "Delete" , "删除" , Command + "Delete" , "delete" , " " ) );
                }

            }
            return tTable;
        }
        /// <summary>
        /// Defines both the fields shown on the edit form and how they are checked. Update also
        /// uses the item array to decide which fields are copied onto the stored row, so adding an
        /// item here makes that field editable.
        /// </summary>
        public static UIContextBase.FormValidator GetFormValidator( long webId , string groupName , bool isInsert )
        {
            var formValidator = UIContextBase
                   .SimpleFormValidator ( "基本信息" , "PermissionsMenuGetUpdate" )
                   .SetGroup ( groupName )
                   .AddFormValidatorItem ( op =>
                   {
                       // Parent choices come from GetPermissionsMenuList. That list offers only
                       // the root and top-level menus of the site, so this form can place a menu
                       // at most two levels deep.
                       op.Creat ( "上级菜单" , "ParentId" , DoNetControl.ChosenSelectDisable ).SetDefaultValue ( "" ).SetParam ( PermissionsMenuManager.GetPermissionsMenuList ( webId ) ).SetOnShow ( "请选择上级菜单" , "请选择上级菜单" , "请选择上级菜单" ).SetInputValidator ( new InputValidator ( FormValidType.Size , "1" , int.MaxValue.ToString () , "请选择上级菜单" ) );
                   } )
                   .AddFormValidatorItem ( op =>
                   {
                       op.Creat ( "菜单标题" , "Title" , DoNetControl.TextBox ).SetDefaultValue ( "" ).SetOnShow ( "菜单标题用作菜单栏列表" , "请输入菜单标题" , "菜单标题不能留空" ).SetInputValidator ( new InputValidator ( FormValidType.Size , "1" , "30" , "菜单标题请输入1-30字符" ) );
                   } )
                   .AddFormValidatorItem ( op =>
                   {
                       // The icon may be left empty (size 0 is allowed), unlike the other select
                       // fields, which need at least one character.
                       op.Creat ( "菜单图标" , "IconCode" , DoNetControl.ChosenSelect ).SetDefaultValue ( "" ).SetParam ( PermissionsMenuManager.GetIconCodeList () ).SetOnShow ( "请选择菜单图标" , "请选择菜单图标" , "" ).SetInputValidator ( new InputValidator ( FormValidType.Size , "0" , int.MaxValue.ToString () , "请选择菜单图标" ) );
                   } )
                   .AddFormValidatorItem ( op =>
                   {
                       op.Creat ( "标识" , "CheckKey" , DoNetControl.TextBox ).SetDefaultValue ( "" ).SetOnShow ( "只有正确的标识才能启用权限" , "请输入标识" , "请输入标识" ).SetInputValidator ( new InputValidator ( FormValidType.Size , "1" , "80" , "标识请输入1-80字符" ) );
                   } )
                   .AddFormValidatorItem ( op =>
                   {
                       // The address may be empty here. The rule that a non-top-level menu needs
                       // one is enforced separately in Insert and Update.
                       op.Creat ( "地址" , "Url" , DoNetControl.TextBox ).SetDefaultValue ( "" ).SetOnShow ( "该菜单指向的地址，一级菜单请留空" , "请输入地址" , "" ).SetInputValidator ( new InputValidator ( FormValidType.Size , "0" , "200" , "地址请输入200个以内的字符" ) );
                   } )
                   .AddFormValidatorItem ( op =>
                   {
                       // The default "False" matches a key of GetIsOpenNewList, so a new menu
                       // opens in the same window unless the admin changes it.
                       op.Creat ( "打开位置" , "IsOpenNew" , DoNetControl.ChosenSelect ).SetDefaultValue ( false.ToString () ).SetParam ( GetIsOpenNewList () ).SetOnShow ( "请选择打开位置" , "请选择打开位置" , "请选择打开位置" ).SetInputValidator ( new InputValidator ( FormValidType.Size , "1" , int.MaxValue.ToString () , "请选择打开位置" ) );
                   } )
                   .AddFormValidatorItem ( op =>
                   {
                       // The order number must be a whole number of at least 1. It becomes PId,
                       // which fixes sibling order during Reset.
                       op.Creat ( "序号" , "PId" , DoNetControl.IntBox ).SetDefaultValue ( "" ).SetOnShow ( "序号用做调整菜单顺序" , "请输入序号" , "序号不能留空" ).SetInputValidator ( new InputValidator ( FormValidType.Number , "1" , int.MaxValue.ToString () , "序号请输入1-10字符" ) ).SetRegexValidator ( new RegexValidator ( RegexEnum.intege , "序号请输入整数数字" ) );
                   } )
                   .AddFormValidatorItem ( op =>
                   {
                       op.Creat ( "状态" , "Status" , DoNetControl.ChosenSelect ).SetDefaultValue ( "" ).SetParam ( PermissionsMenuManager.GetStatusList () ).SetOnShow ( "请选择是否启用该功能,禁用的菜单则所有管理员都没有权限操作" , "请选择状态" , "请选择状态" ).SetInputValidator ( new InputValidator ( FormValidType.Size , "1" , int.MaxValue.ToString () , "请选择状态" ) );
                   } )
                   .AddFormValidatorItem ( op =>
                   {
                       op.Creat ( "是否显示" , "IsDisplay" , DoNetControl.ChosenSelect ).SetDefaultValue ( "" ).SetParam ( PermissionsMenuManager.GetDisplayList () ).SetOnShow ( "请选择是否显示,不显示的菜单则不在左侧菜单栏显示" , "请选择是否显示" , "请选择是否显示" ).SetInputValidator ( new InputValidator ( FormValidType.Size , "1" , int.MaxValue.ToString () , "请选择是否显示" ) );
                   } )
                   .AddFormValidatorItem ( op =>
                   {
                       op.Creat ( "验证权限" , "IsVerify" , DoNetControl.ChosenSelect ).SetDefaultValue ( "" ).SetParam ( PermissionsMenuManager.GetVerifyList () ).SetOnShow ( "请选择是否验证权限，不验证的权限则所有可以登录的管理员都有权限操作" , "请选择是否验证权限" , "请选择是否验证权限" ).SetInputValidator ( new InputValidator ( FormValidType.Size , "1" , "200" , "请选择是否验证权限" ) );
                   } );

            // The composite-permission picker exists only when inserting. Update's form lacks it,
            // so Update never reads or copies PermissionsList.
            if ( isInsert )
            {

                formValidator
                    .AddFormValidatorItem ( op =>
                     {
                         // Options come from GetPermissionsList() as comma-joinable keys. The
                         // chosen keys are later expanded by GetPermissionsList(key).
                         op.Creat ( "复合权限" , "PermissionsList" , DoNetControl.ChosenList ).SetDefaultValue ( "" ).SetParam ( PermissionsMenuManager.GetPermissionsList () ).SetOnShow ( "不选择则只添加当前权限，选择则添加多个权限" , "请选择复合权限" , "" ).SetInputValidator ( new InputValidator ( FormValidType.Size , "0" , "200" , "请选择复合权限" ) );
                     } )
                ;

            }

            return formValidator;
        }
        /// <summary>
        /// 复合默认权限列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string , DefaultPermissions> GetDefaultPermissionsList( )
        {
            // Templates for generating a set of related menus from one base record. In TitleValue,
            // {0} is replaced by the base title, and Url is appended to the base address. Only
            // "list" is displayed by default. "delete" reuses the "list" address.
            return new Dictionary<string , DefaultPermissions> ()
            {
                {"list",new DefaultPermissions(){
                    Title="列表",
                    TitleValue="{0}列表",
                    Url="list",
                    IsDisplay=true
                    }},

                {"add",new DefaultPermissions(){
                    Title="添加",
                    TitleValue="添加{0}",
                    Url="add",
                    }},
                {"edit",new DefaultPermissions(){
                    Title="编辑",
                    TitleValue="编辑{0}",
                    Url="edit",
                    }},
                {"delete",new DefaultPermissions(){
                    Title="删除",
                    TitleValue="删除{0}",
                    Url="list",

                    }},
                {"view",new DefaultPermissions(){
                    Title="查看",
                    TitleValue="查看{0}",
                    Url="view",

                    }},
                {"copy",new DefaultPermissions(){
                    Title="复制",
                    TitleValue="复制{0}",
                    Url="copy",

                    }}
            };
        }
        /// <summary>
        /// 获取可选的复合权限
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string , string> GetPermissionsList( )
        {
            // Maps each template key to its display title, for the composite-permission picker.
            var dic = new Dictionary<string , string> ();

            var defaultPermissions = GetDefaultPermissionsList ();

            foreach ( var item in defaultPermissions )
            {
                dic.Add ( item.Key , item.Value.Title );
            }

            return dic;
        }
        /// <summary>
        /// 获取可选的附加权限
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string , DefaultPermissions> GetPermissionsList( string key )
        {
            var defaultPermissions = GetDefaultPermissionsList ();
            var result = new Dictionary<string , DefaultPermissions> ();
            // Null becomes an empty string, which splits into one empty entry that matches
            // nothing, so the result is empty. Matching is exact and case-sensitive: "list,add"
            // yields two templates, while "List" or " add" (with a space) yields none.
            foreach ( var li in ( key ?? "" ).Split ( ',' ) )
            {
                if ( defaultPermissions.ContainsKey ( li ) )
                {
                    // AddOrCover keeps a key listed twice (for example "add,add") from producing
                    // two identical menus.
                    result.Lanravia_AddOrCover ( li , defaultPermissions[ li ] );
                }
            }
            return result;
        }
        /// <summary>
        /// 获取是否打开新窗口打开
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string , string> GetIsOpenNewList( )
        {
            // Keys are bool.ToString() values ("False"/"True"). The grid looks labels up with
            // IsOpenNew.ToString(), and the form posts those same strings back.
            return new Dictionary<string , string> ()
            {
                { false.ToString (),"内部打开"},
                { true.ToString (),"新窗口打开"}
            };
        }
        /// <summary>
        /// 设置是否使用的选项列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string , string> GetStatusList( )
        {
            // Enabled/disabled labels keyed the same way. Disabled menus are excluded from
            // navigation in GetSystemList.
            return new Dictionary<string , string> ()
            {
                { false.ToString (),"禁用"},
                { true.ToString (),"启用"}
            };
        }
        /// <summary>
        /// Shown/hidden labels. Hidden menus are left out of GetSystemList and marked in
        /// GetSetList.
        /// </summary>
        public static Dictionary<string , string> GetDisplayList( )
        {
            return new Dictionary<string , string> ()
            {
                { false.ToString (),"隐藏"},
                { true.ToString (),"显示"}
            };
        }
        /// <summary>
        /// Verify/skip labels. Menus with IsVerify false are granted to every admin in
        /// GetSystemList.
        /// </summary>
        public static Dictionary<string , string> GetVerifyList( )
        {
            return new Dictionary<string , string> ()
            {
                { false.ToString (),"不验证"},
                { true.ToString (),"验证"}
            };
        }
        /// <summary>
        /// 获取图标列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string , string> GetIconCodeList( )
        {
            // Icon choices for the form, taken from IconHelper's cached dictionary.
            return IconHelper.GetIconDictionaryCache ( true );
        }
        /// <summary>
        /// 获取菜单选项列表
        /// </summary>
        /// <returns></returns>
        public static IList<ChosenDisableModel> GetPermissionsMenuList( long webId )
        {
            // The first option, "0", stands for the root. Choosing it makes the new menu a
            // top-level one (ParentId 0).
            IList<ChosenDisableModel> datalist = new List<ChosenDisableModel> ();
            datalist.Add ( new ChosenDisableModel ( "根菜单" , "0" , false ) );

            // Only top-level menus of the given site are offered as parents, ordered by LeftId,
            // which is tree order after Reset.
            var dlist = PermissionsMenuManager.GetAllList ( 0 , ( li => li.WebInfoId == webId && li.ParentId == 0 ) , li => li.LeftId );
            if ( dlist != null && dlist.Count > 0 )
            {
                foreach ( var li in dlist )
                {
                    datalist.Add ( new ChosenDisableModel ( li.Title , li.ID.ToString () , false ) );
                }
            }
            return datalist;
        }
        #endregion

        #region  操作数据库
        /// <summary>
        /// Adds either one menu, or one derived menu per selected composite template. Validation,
        /// key uniqueness and the address rule are checked before any write. On success the tree is
        /// renumbered and the caches are cleared. Failure codes: 1000 no model, 1001 key taken,
        /// 1004 composite key taken, 10010 missing address, 1003 write failed.
        /// </summary>
        public static ResultModel Insert( PermissionsMenu model )
        {
            //实例化一个结果对象
            var resultModel = new ResultModel ( Command , 0 , false );

            #region 验证
            if ( model == null )
            {
                resultModel.Set ( false , 1000 , "获取信息失败！" );
                return resultModel;
            }
            #endregion

            // Opens the parent's branch in the grid, so the new row is visible after a redirect.
            SetOpenId ( new List<long> () { model.ParentId } );

            // The key is lowercased and trimmed before validation, so the 1-80 length check and
            // the uniqueness lookups use the stored form.
            model.CheckKey = ( model.CheckKey ?? "" ).ToLower ().Trim ();

            #region 数据验证
            // A failed check is returned as is; the validator's result object replaces the one
            // created above.
            resultModel = GetFormValidator ( model.WebInfoId , "1" , true ).Check ( model );
            #endregion
            #region 不为null则不添加且返回提示
            if ( resultModel.success )
            {
                resultModel.Set ( Command );
                // A child always takes its parent's site, whatever the form sent. A missing parent
                // falls back to site 0.
                if ( model.ParentId != 0 )
                {
                    var parentModel = GetModelbyId ( model.ParentId );
                    if ( parentModel != null )
                    {
                        model.WebInfoId = parentModel.WebInfoId;
                    }
                    else
                    {
                        model.WebInfoId = 0;
                    }
                }
                // Each "--" in the submitted icon code is turned into a backslash before saving.
                model.IconCode = ( model.IconCode ?? "" ).Replace ( "--" , "\\" );

                #region 验证
                var pdic = GetPermissionsList ( model.PermissionsList );
                // No valid template keys selected: a single row is inserted under the given key.
                if ( pdic == null || pdic.Count == 0 )
                {
                    #region 验证标识是否存在
                    // Keys are unique per site. The lookup compares the already-normalised key.
                    if ( GetModelbyCheckKey ( model.WebInfoId , model.CheckKey ) != null )
                    {
                        resultModel.Set ( false , 1001 , "该标识已被占用！" );
                        return resultModel;
                    }
                    #endregion
                    #region 验证字段

                    // Only top-level menus may have an empty address.
                    if ( model.ParentId != 0 && string.IsNullOrWhiteSpace ( model.Url ) )
                    {
                        resultModel.Set ( false , 10010 , "请输入地址！" );
                        return resultModel;
                    }

                    #endregion

                    model.CheckKey = ( model.CheckKey ?? "" ).ToLower ();
                    #region 修改添加时间
                    model.AddIp = IPUrlHelper.GetIP ();
                    model.AddTime = TimeHelper.Now;
                    model.LastIp = model.AddIp;
                    model.LastTime = model.AddTime;
                    #endregion
                    #region 执行
                    // The data layer's return value is taken as the new ID. A value of 0 or less
                    // means the insert failed.
                    model.ID = PermissionsMenuServices.Insert ( model );
                    #endregion
                    if ( model.ID > 0 )
                    {
                        // Gives the new row its left/right numbers and invalidates the cached
                        // lists.
                        PermissionsMenuManager.RemoveCache ();
                        resultModel.Set ( true , 1002 , "操作成功！" , model );
                        return resultModel;
                    }
                    else
                    {
                        resultModel.Set ( false , 1003 , "操作失败！" );
                        return resultModel;
                    }
                }
                else
                {
                    #region 验证
                    // Composite branch: the base key itself is not inserted. Only key+suffix rows
                    // are, so uniqueness is checked for each derived key.
                    IList<string> plist = new List<string> ();
                    IList<PermissionsMenu> dlist;
                    #region 验证标识是否存在
                    foreach ( var li in pdic.Keys )
                    {
                        // Template keys are already lowercase, so for base "news" with "list,add"
                        // this checks "newslist" and "newsadd".
                        plist.Add ( model.CheckKey + li );
                    }
                    // Any existing match among the derived keys rejects the whole batch, so no
                    // partial set is written.
                    dlist = PermissionsMenuManager.GetModelbyCheckKey ( model.WebInfoId , plist );
                    if ( dlist != null && dlist.Count > 0 )
                    {
                        resultModel.Set ( false , 1004 , "该标识的复合权限已被占用！" );
                        return resultModel;
                    }
                    #endregion
                    #region 验证字段

                    if ( model.ParentId != 0 && string.IsNullOrWhiteSpace ( model.Url ) )
                    {
                        resultModel.Set ( false , 10010 , "请输入地址！" );
                        return resultModel;
                    }

                    #endregion

                    #region 添加修改时间
                    model.AddIp = IPUrlHelper.GetIP ();
                    model.AddTime = TimeHelper.Now;
                    model.LastIp = model.AddIp;
                    model.LastTime = model.AddTime;
                    dlist = new List<PermissionsMenu> ();
                    #endregion
                    #region 执行
                    foreach ( var item in pdic )
                    {
                        // Each derived row starts as a copy of the base model, so parent, site,
                        // icon, status and the audit fields just set carry over.
                        var temp = model.Clone<PermissionsMenu> ();
                        temp.CheckKey = model.CheckKey + item.Key.ToLower ().Trim ();
                        // For example, base title "News" with TitleValue "{0}列表" gives "News列表".
                        temp.Title = string.Format ( item.Value.TitleValue , model.Title );
                        // Plain concatenation: a base address ending in "/" with "list" gives
                        // ".../list". No separator is added.
                        temp.Url = model.Url + item.Value.Url;
                        // Each template's display flag overrides the form's value. Only the "list"
                        // row stays visible in the menu bar.
                        temp.IsDisplay = item.Value.IsDisplay;

                        dlist.Add ( temp );
                    }
                    #endregion

                    // All derived rows go in one call. The returned model is the base model as
                    // submitted, since it was never inserted.
                    if ( PermissionsMenuServices.Insert ( dlist ) )
                    {
                        PermissionsMenuManager.RemoveCache ();
                        resultModel.Set ( true , 1002 , "操作成功！" , model );
                        return resultModel;
                    }
                    else
                    {
                        resultModel.Set ( false , 1003 , "操作失败！" );
                        return resultModel;
                    }
                    #endregion
                }
                #endregion
            }
            #endregion

            #region 返回结果
            return resultModel;
            #endregion
        }
        /// <summary>
        /// Edits an existing menu by copying the form-backed fields onto the stored row and saving
        /// that row. Codes: 1000 no model, 10010 missing address, 2003 not found, 1001 key taken,
        /// 1004 parent inside own subtree, 1003 write failed.
        /// </summary>
        public static ResultModel Update( PermissionsMenu model )
        {
            //实例化一个结果对象
            var resultModel = new ResultModel ( Command , 0 , false );
            #region 验证
            if ( model == null )
            {
                resultModel.Set ( false , 1000 , "获取信息失败！" );
                return resultModel;
            }
            #endregion
            #region 验证字段
            // The address rule runs before the lookup, so it is judged against the submitted
            // ParentId.
            if ( model.ParentId != 0 && string.IsNullOrWhiteSpace ( model.Url ) )
            {
                resultModel.Set ( false , 10010 , "请输入地址！" );
                return resultModel;
            }
            #endregion

            SetOpenId ( new List<long> () { model.ParentId } );
            model.CheckKey = ( model.CheckKey ?? "" ).ToLower ().Trim ();

            #region 验证
            var oldmodel = GetModelbyId ( model.ID );
            if ( oldmodel == null )
            {
                resultModel.Set ( false , 2003 , "未找到该信息！" );
                return resultModel;
            }
            // Opens both the old and the new parent, so a moved menu shows in both branches.
            SetOpenId ( new List<long> () { model.ParentId , oldmodel.ParentId } );
            #region 验证字段
            // Validates against the stored row's site, so the parent list offered matches where
            // the menu currently lives.
            resultModel = GetFormValidator ( oldmodel.WebInfoId , "1" , false ).Check ( model );
            #endregion

            #region 不为null则不添加且返回提示
            if ( resultModel.success )
            {
                resultModel.Set ( Command );
                // The uniqueness check uses the submitted WebInfoId. A match on the same ID is the
                // row itself and is allowed.
                var existmodel = PermissionsMenuManager.GetModelbyCheckKey ( model.WebInfoId , model.CheckKey );
                if ( existmodel != null && existmodel.ID != model.ID )
                {
                    resultModel.Set ( false , 1001 , "该标识已被占用！" );
                    return resultModel;
                }

                existmodel = null;
                if ( model.ParentId != 0 )
                {
                    existmodel = PermissionsMenuManager.GetModelbyId ( model.ParentId );
                }
                // Nested-set containment: the chosen parent lies between the row's own LeftId and
                // RightId only when it is the row itself or one of its descendants. Example: a row
                // at 3/6 with a child at 4/5 rejects that child and itself, but accepts a row at
                // 7/8. This depends on Reset having run after the last write.
                if ( existmodel != null && existmodel.LeftId >= oldmodel.LeftId && existmodel.RightId <= oldmodel.RightId )
                {
                    resultModel.Set ( false , 1004 , "上级分类不可以选择自身或者子分类！" );
                    return resultModel;
                }
                model.IconCode = ( model.IconCode ?? "" ).Replace ( "--" , "\\" );
                #region 修改旧值
                // Only fields listed in the update form are copied from model onto oldmodel.
                // Fields such as LeftId, AddTime and PermissionsList keep their stored values.
                UI.SetChangeValue ( oldmodel , model , GetFormValidator ( oldmodel.WebInfoId , "1" , false ).GetFormValidatorItemArray () );
                #endregion
                #region 修改添加时间
                oldmodel.LastIp = IPUrlHelper.GetIP ();
                oldmodel.LastTime = TimeHelper.Now;
                #endregion
                // The stored row, not the submitted model, is saved and returned, so the caller
                // sees the merged values.
                if ( PermissionsMenuServices.Update ( oldmodel ) )
                {
                    PermissionsMenuManager.RemoveCache ();
                    resultModel.Set ( true , 1002 , "操作成功！" , ( oldmodel ) );
                    return resultModel;
                }
                else
                {
                    resultModel.Set ( false , 1003 , "操作失败！" );
                    return resultModel;
                }
            }
            #endregion

            #region 返回结果
            return resultModel;
            #endregion

            #endregion
        }
        /// <summary>
        /// Deletes by site and ID through the data layer. Only on success are the tree renumbered
        /// and the caches cleared. Both outcomes use code 0.
        /// </summary>
        public static ResultModel DeletebyId( long webId , long id )
        {
            //实例化一个结果对象
            var resultModel = new ResultModel ( Command , 0 , false );

            if ( PermissionsMenuServices.DeletebyId ( webId , id ) )
            {
                RemoveCache ();
                resultModel.Set ( true , 0 , "操作成功！" );
                return resultModel;
            }
            else
            {
                resultModel.Set ( false , 0 , "操作失败！" );
                return resultModel;
            }

        }
        public static ResultModel DeleteList( long webId , IList<long> idlist )
        {
            //实例化一个结果对象
            var resultModel = new ResultModel ( Command , 0 , false );

            #region 验证
            // A null or empty selection is rejected before any database call.
            if ( idlist == null || idlist.Count == 0 )
            {
                resultModel.Set ( false , 0 , "请选择要删除的信息！" );
                return resultModel;
            }
            #endregion

            #region 执行删除
            // The data layer gets the whole ID list at once. Renumbering runs once after the
            // batch, not once per row.
            if ( PermissionsMenuServices.DeleteList ( webId , idlist ) )
            {
                PermissionsMenuManager.RemoveCache ();
                resultModel.Set ( true , 0 , "操作成功！" );
                return resultModel;
            }
            else
            {
                resultModel.Set ( false , 0 , "操作失败！" );
                return resultModel;
            }
            #endregion

        }
        /// <summary>
        /// Flips only IsDisplay on the stored row. Codes 6000/6001/6002 mean not found, saved, and
        /// write failed.
        /// </summary>
        public static ResultModel Display( long Id , bool status )
        {
            //实例化一个结果对象
            var resultModel = new ResultModel ( Command , 0 , false );

            var oldmodel = GetModelbyId ( Id );
            if ( oldmodel == null )
            {
                resultModel.Set ( false , 6000 , "获取信息失败！" );
                return resultModel;
            }
            // The whole row is written back, so any other field changed since it was read is saved
            // with it.
            oldmodel.IsDisplay = status;

            #region 执行修改
            if ( PermissionsMenuServices.Update ( oldmodel ) )
            {
                PermissionsMenuManager.RemoveCache ();
                resultModel.Set ( true , 6001 , "操作成功！" );
                return resultModel;
            }
            else
            {
                resultModel.Set ( false , 6002 , "操作失败！" );
                return resultModel;
            }
            #endregion
        }
        /// <summary>
        /// Same pattern as Display, but for the enabled flag that GetSystemList and GetSetList
        /// filter on.
        /// </summary>
        public static ResultModel Status( long Id , bool status )
        {
            //实例化一个结果对象
            var resultModel = new ResultModel ( Command , 0 , false );

            var oldmodel = GetModelbyId ( Id );
            if ( oldmodel == null )
            {
                resultModel.Set ( false , 6000 , "获取信息失败！" );
                return resultModel;
            }
            oldmodel.Status = status;

            #region 执行修改
            if ( PermissionsMenuServices.Update ( oldmodel ) )
            {
                PermissionsMenuManager.RemoveCache ();
                resultModel.Set ( true , 6001 , "操作成功！" );
                return resultModel;
            }
            else
            {
                resultModel.Set ( false , 6002 , "操作失败！" );
                return resultModel;
            }
            #endregion
        }
        public static PermissionsMenu GetModelbyId( long ID )
        {
            return PermissionsMenuServices.GetModelbyId ( ID );
        }
        /// <summary>
        /// Exact match on site and key, ordered by ID, returning the first row or null. Callers
        /// lowercase the key first, because the comparison uses the stored text as is.
        /// </summary>
        public static PermissionsMenu GetModelbyCheckKey( long webId , string key )
        {
            var list = PermissionsMenuManager.GetAllList ( 1 , model => model.WebInfoId == webId && model.CheckKey == key , model => model.ID );
            if ( list != null && list.Count > 0 )
            {
                return list[ 0 ];
            }
            return null;
        }
        public static IList<PermissionsMenu> GetModelbyCheckKey( long webId , IList<string> key )
        {
            // key.Contains inside the expression tests the row's key against the whole list. It
            // passes the same count of 1 as the single-key form, and Insert only tests whether the
            // result is non-empty.
            var list = PermissionsMenuManager.GetAllList ( 1 , model => model.WebInfoId == webId && key.Contains ( model.CheckKey ) , model => model.ID );
            return list;
        }
        /// <summary>
        /// Paged query passed straight to the shared data service. doCount receives the value the
        /// service reports.
        /// </summary>
        public static IList<PermissionsMenu> GetAllList( int pageSize , int pageIndex , out long doCount , Expression<Func<PermissionsMenu , object>> linqOrder = null , bool isDesc = false , Expression<Func<PermissionsMenu , bool>> linqWhere = null )
        {
            return Lanravia.MySystemData.MySystemDataServiceBase<PermissionsMenu>.GetAllList ( pageSize , pageIndex , out doCount , linqOrder , isDesc , linqWhere );
        }
        /// <summary>
        /// Same paged query with several sort keys; each key's bool is forwarded unchanged.
        /// </summary>
        public static IList<PermissionsMenu> GetAllList( int pageSize , int pageIndex , out long doCount , Dictionary<Expression<Func<PermissionsMenu , object>> , bool> linqOrder , Expression<Func<PermissionsMenu , bool>> linqWhere = null )
        {
            return Lanravia.MySystemData.MySystemDataServiceBase<PermissionsMenu>.GetAllList ( pageSize , pageIndex , out doCount , linqOrder , linqWhere );
        }
        /// <summary>
        /// Unpaged query with optional filter and a single sort, forwarded as is.
        /// </summary>
        public static IList<PermissionsMenu> GetAllList( int count = 0 , Expression<Func<PermissionsMenu , bool>> linqWhere = null , Expression<Func<PermissionsMenu , object>> linqOrder = null , bool isDesc = false )
        {
            return Lanravia.MySystemData.MySystemDataServiceBase<PermissionsMenu>.GetAllList ( count , linqWhere , linqOrder , isDesc );
        }
        public static IList<PermissionsMenu> GetAllList( int count , Expression<Func<PermissionsMenu , bool>> linqWhere , Dictionary<Expression<Func<PermissionsMenu , object>> , bool> linqOrder )
        {
            return Lanravia.MySystemData.MySystemDataServiceBase<PermissionsMenu>.GetAllList ( count , linqWhere , linqOrder );
        }
        public static long GetCount( Expression<Func<PermissionsMenu , bool>> linqWhere = null )
        {
            return Lanravia.MySystemData.MySystemDataServiceBase<PermissionsMenu>.GetCount ( linqWhere );
        }
        /// <summary>
        /// Builds the lookup key "site_key" in lowercase, e.g. 3 and "NewsList" give "3_newslist".
        /// </summary>
        public static string GetTestKey( long webId , string pKey )
        {
            return ( webId.ToString () + "_" + pKey ).ToLower ();
        }
        /// <summary>
        /// Per-site cached list in LeftId order, i.e. tree order after Reset. A webId of 0 or less
        /// adds no site filter and caches every row under that ID's key.
        /// </summary>
        public static IList<PermissionsMenu> GetAllList( long webId )
        {
            // A cache miss, or an entry that is not a list, yields null here and triggers a
            // reload.
            var dic = (IList<PermissionsMenu>)( CacheHelper.Get ( Command + "_" + webId.ToString () ) );

            if ( dic == null )
            {
                Expression<Func<PermissionsMenu , bool>> where = MyExtensions.True<Lanravia.Models.PermissionsMenu> ();
                if ( webId > 0 )
                {
                    where = where.And ( m => m.WebInfoId == webId );
                }

                dic = Lanravia.MySystemData.MySystemDataServiceBase<PermissionsMenu>.GetAllList ( 0 , where , m => m.LeftId );
                // A null result is not cached, so the database is queried again on the next call.
                if ( dic != null )
                    CacheHelper.Set ( Command + "_" + webId.ToString () , dic );
                return dic;
            }
            return dic;
        }
        public static Dictionary<string , PermissionsMenu> GetAllDictionaryList( )
        {
            // All menus of all sites keyed by GetTestKey, for direct lookups by site and key.
            var dic = (Dictionary<string , PermissionsMenu>)( CacheHelper.Get ( Command + "_Dictionary_" ) );
            if ( dic == null )
            {
                dic = new Dictionary<string , PermissionsMenu> ();
                var list = Lanravia.MySystemData.MySystemDataServiceBase<PermissionsMenu>.GetAllList ();
                if ( list != null && list.Count > 0 )
                {
                    foreach ( var li in list )
                    {
                        // Dictionary.Add throws on a repeated key, so each site and lowercased key
                        // pair must be unique. Insert and Update check this before writing.
                        dic.Add ( GetTestKey ( li.WebInfoId , li.CheckKey ) , li );
                    }

                    // An empty table is not cached, so the dictionary is rebuilt on every call
                    // until rows exist.
                    CacheHelper.Set ( Command + "_Dictionary_" , dic );
                }
                return dic;
            }
            return dic;
        }
        /// <summary>
        /// 根据表格获取排序后的列表（以后台首页侧边列表排序方式为排序方式）
        /// </summary>
        /// <returns></returns>
        public static IList<PermissionsMenu> GetSetList( )
        {
            // Loads through the parameterless overload and casts the result to List to use
            // FindAll. Only two levels are produced: top-level menus, then their direct children.
            var data = (List<PermissionsMenu>)PermissionsMenuManager.GetAllList ();
            IList<PermissionsMenu> sDAtas = new List<PermissionsMenu> ();
            if ( data != null && data.Count > 0 )
            {
                var ipList = data.FindAll ( s => s.ParentId == 0 );
                if ( ipList != null && ipList.Count > 0 )
                {
                    foreach ( var li in ipList )
                    {
                        #region 判断是否已保存
                        // A top-level menu is listed only when it is both enabled and verified.
                        // Unverified or disabled top-level menus drop out together with their
                        // children.
                        if ( li.Status && li.IsVerify )
                        {
                            if ( !li.IsDisplay )
                            {
                                // Hidden menus stay in the list but get a suffix. This changes the
                                // Title on the loaded object itself.
                                li.Title = li.Title + "(隐藏)";
                            }

                            sDAtas.Add ( li );

                            #region 添加子项
                            var cipList = data.FindAll ( s => s.ParentId == li.ID );
                            if ( cipList != null && cipList.Count > 0 )
                            {
                                foreach ( var cli in cipList )
                                {
                                    // Children are kept when enabled, whatever their own IsVerify,
                                    // because the parent's IsVerify is already known to be true
                                    // here. Hidden ones get the same suffix.
                                    if ( cli.Status && li.IsVerify )
                                    {
                                        if ( !cli.IsDisplay )
                                        {
                                            cli.Title = cli.Title + "(隐藏)";
                                        }
                                        sDAtas.Add ( cli );
                                    }
                                }
                            }
                            #endregion
                        }
                        #endregion
                    }
                }
            }
            return sDAtas;
        }
        /// <summary>
        /// Builds a flat navigation list for a role and site: each root is followed by its
        /// permitted, enabled and displayed descendants in depth-first order. A null role yields an
        /// empty list.
        /// </summary>
        public static IList<PermissionsMenuItem> GetSystemList( PermissionsRole item , long webId , string parentKey = null )
        {
            var datalist = new List<PermissionsMenuItem> ();
            if ( item != null )
            {
                // Uses the cached per-site list, already in tree order.
                var dlist = (List<PermissionsMenu>)PermissionsMenuManager.GetAllList ( webId );
                if ( dlist != null && dlist.Count > 0 )
                {
                    List<PermissionsMenu> toplist = null;
                    if ( !string.IsNullOrWhiteSpace ( parentKey ) )
                    {
                        var pkey = ( parentKey ?? "" ).ToLower ();
                        // With a parent key, the roots are the enabled, displayed menus whose key
                        // equals the lowercased parentKey, at any depth.
                        toplist = dlist.FindAll ( s => s.Status && s.IsDisplay && s.CheckKey == pkey );
                    }
                    else
                    {
                        // Without a parent key, the roots are the enabled, displayed top-level
                        // menus.
                        toplist = dlist.FindAll ( s => s.ParentId == 0 && s.Status && s.IsDisplay );
                    }
                    if ( toplist != null && toplist.Count > 0 )
                    {
                        // Site path list used to prefix each menu's Url with its site's path.
                        var webList = WebInfoManager.GetWebInfoSysPathList ();
                        foreach ( var li in toplist )
                        {
                            // System roles see everything. Other roles are limited by their
                            // comma-separated QuanXian ID list.
                            if ( !item.CheckSystem () )
                            {
                                // Commas are wrapped around both sides so only whole IDs match:
                                // with QuanXian "3,15", ID 15 matches ",15," but ID 5 does not. A
                                // menu with IsVerify false is shown even when it is not listed.
                                if ( !( "," + item.QuanXian + "," ).Contains ( "," + li.ID.ToString () + "," ) && li.IsVerify )
                                {
                                    continue;
                                }
                            }

                            PermissionsMenuItem panell = new PermissionsMenuItem ()
                            {
                                ID = li.ID ,
                                ParentId = li.ParentId ,
                                Title = li.Title ,
                                IconCode = li.IconCode ,
                                Url = CommonMvc.GetItemSysWebUrl ( webList.GetStringValue ( li.WebInfoId , "" ) , "" , li.Url ) ,
                                IsOpenNew = li.IsOpenNew
                            };
                            datalist.Add ( panell );
                            // Descendants get the same URL building and the same permission test
                            // through delegates passed into getChildList.
                            datalist.AddRange ( getChildList ( dlist , li.ID , ( temp ) => CommonMvc.GetItemSysWebUrl ( webList.GetStringValue ( temp.WebInfoId , "" ) , "" , temp.Url ) , ( temp ) =>
                             {
                                 if ( !item.CheckSystem () )
                                 {
                                     if ( !( "," + item.QuanXian + "," ).Contains ( "," + temp.ID.ToString () + "," ) && temp.IsVerify )
                                     {
                                         return false;
                                     }
                                 }
                                 return true;
                             } ) );
                        }
                    }
                }
            }
            return datalist;
        }
        private static List<PermissionsMenuItem> getChildList( IList<PermissionsMenu> dlist , long parentId , Func<PermissionsMenu , string> url , Func<PermissionsMenu , bool> func )
        {
            var datalist = new List<PermissionsMenuItem> ();
            // Only enabled, displayed direct children are considered. A child that fails func is
            // skipped together with its whole subtree.
            var toplist = dlist.Where ( s => s.ParentId == parentId && s.Status && s.IsDisplay );
            if ( toplist != null )
            {
                foreach ( var li in toplist )
                {
                    if ( func ( li ) )
                    {
                        PermissionsMenuItem panell = new PermissionsMenuItem ()
                        {
                            ID = li.ID ,
                            ParentId = li.ParentId ,
                            Title = li.Title ,
                            IconCode = li.IconCode ,
                            Url = url ( li ) ,
                            IsOpenNew = li.IsOpenNew
                        };
                        datalist.Add ( panell );
                        // Recursion places each child's descendants right after it, so the result
                        // is a pre-order flattening with no depth limit.
                        datalist.AddRange ( getChildList ( dlist , li.ID , url , func ) );
                    }
                }
            }

            return datalist;
        }
        #endregion
    }

}
