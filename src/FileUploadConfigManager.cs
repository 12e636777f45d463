/*
 * Builds the admin grid for upload configurations and serves cached reads of a single
 * configuration. Reads go through GetModelbyCacheId, which fills the cache from GetModelbyId on a
 * miss. RemoveCache clears keys under the same Command prefix, so the next read reloads from the
 * store.
 */
using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.Models;
using System;
using System.Collections.Generic;
using static Lanravia.UIContextBase;

namespace Lanravia
{
    /// <summary>
    /// 文件上传配置类
    /// </summary>
    public partial class FileUploadConfigManager
    {

        #region 页面UI
        /// <summary>
        /// 获取页面表格
        /// </summary>
        /// <returns></returns>
        public static FlexiGrid GetGrid()
        {
            // The grid uses no pager and shows only the ID and the upload mode, which keeps the
            // bucket and key fields off the list.
            FlexiGrid grid = Lanravia.UI.SimpleGrid(Command + "List")
                .SetUsePager(false)
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<FileUploadConfig>(m => m.ID)))
                .AddGridColumn(new GridColumn("上传方式", "UploadMode", GridServiceFun.Creat<FileUploadConfig>(m => m.UploadMode)));
            var user = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (user != null && user.UserModel != null)
            {
                // The edit button appears only for a signed-in admin whose menus pass CheckMenus
                // for Command + "Edit".
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Edit").success)
                {
                    grid.AddGridColumnButton(new GridColumnButton(GridColumnButtonType.OpenUrl, "修改", "Edit_ID", GridServiceFun.Creat<FileUploadConfig>(m => m.ID), "edit", Command + "Edit?id={id}", Width: 60));
                }
            }
            return grid;
        }

        #endregion

        #region 缓存管理

        private static void RemoveCache()
        {
            CacheHelper.RemoveStart(Command + "_");
        }


        #endregion

        #region 获取数据

        /// <summary>
        /// 通过ID获取缓存数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static FileUploadConfig GetModelbyCacheId(long id)
        {
            // The key is Command + "_Cache_" + id. A record that is found stays cached for 365
            // days, while a missing ID is not cached and is looked up again on every call.
            FileUploadConfig model = (FileUploadConfig)CacheHelper.Get(Command + "_Cache_" + id);
            if (model == null)
            {
                model = GetModelbyId(id);
                if (model != null)
                {
                    CacheHelper.Set(Command + "_Cache_" + id, model, new TimeSpan(365, 0, 0, 0));
                }
            }
            return model;
        }

        #endregion

    }
}
