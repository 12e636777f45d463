using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.Models;
using System;
using System.Collections.Generic;
using UIContextBase;

namespace Lanravia
{
    /// <summary>
    /// 文件上传配置类
    /// </summary>
    public class FileUploadConfigManager
    {
        static string Command = "FileUploadConfig";

        #region 页面UI
        /// <summary>
        /// 获取页面表格
        /// </summary>
        /// <returns></returns>
        public static FlexiGrid GetGrid()
        {
            // There is no pager and no Add or Delete button, so configuration rows are only listed
            // and edited from this grid.
            FlexiGrid grid = Lanravia.UI.SimpleGrid(Command + "List")
                .SetUsePager(false)
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<FileUploadConfig>(m => m.ID)))
                .AddGridColumn(new GridColumn("上传方式", "UploadMode", GridServiceFun.Creat<FileUploadConfig>(m => m.UploadMode)));
            var user = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (user != null && user.UserModel != null)
            {
                // The Edit button appears only for an admin holding the FileUploadConfigEdit menu.
                // Without it, the grid is read-only.
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Edit").success)
                {
                    grid.AddGridColumnButton(new GridColumnButton(GridColumnButtonType.OpenUrl, "修改", "Edit_ID", GridServiceFun.Creat<FileUploadConfig>(m => m.ID), "edit", Command + "Edit?id={id}", width: 60));
                }
            }
            return grid;
        }

        /// <summary>
        /// 获取页面验证类
        /// </summary>
        /// <returns></returns>
        public static FormValidator GetFormValidator(string groupName)
        {
            // Only UploadMode is required (1-50 characters). Bucket, root URL, keys and zone may
            // be left empty, each up to 1000 characters.
            return Lanravia.UI.SimpleFormValidator("文件设置", "FileUploadConfigManager_GetEmailUpdate")
                .SetGroup(groupName)
                .AddFormValidatorItem(op =>
                {
                    op.Creat<FileUploadConfig>("上传方式", m => m.UploadMode, DoNetControl.TextBox)
                    .SetDefaultValue("")
                    .SetOnShow("请输入上传方式", "请输入上传方式", "请输入上传方式")
                    .SetInputValidator(new InputValidator(FormValidType.Size, "1", "50", "上传方式请输入1-50字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat<FileUploadConfig>("用于文件存储的图片空间名称", m => m.BucketName, DoNetControl.TextBox)
                    .SetDefaultValue("")
                    .SetOnShow("请输入名称", "请输入名称", "")
                    .SetInputValidator(new InputValidator(FormValidType.Size, "0", "1000", "名称请输入0-1000字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat<FileUploadConfig>("图片空间绑定的一级域名", m => m.RootUrl, DoNetControl.TextBox)
                    .SetDefaultValue("")
                    .SetOnShow("请输入图片空间绑定的一级域名", "请输入图片空间绑定的一级域名", "")
                    .SetInputValidator(new InputValidator(FormValidType.Size, "0", "1000", "图片空间绑定的一级域名请输入1-1000字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat<FileUploadConfig>("上传key", m => m.AccessKey, DoNetControl.TextBox)
                    .SetDefaultValue("")
                    .SetOnShow("请输入上传key", "请输入上传key", "")
                    .SetInputValidator(new InputValidator(FormValidType.Size, "0", "1000", "上传key请输入0-1000字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat<FileUploadConfig>("上传secret", m => m.SecretKey, DoNetControl.TextBox)
                    .SetDefaultValue("")
                    .SetOnShow("请输入上传secret", "请输入上传secret", "")
                    .SetInputValidator(new InputValidator(FormValidType.Size, "0", "1000", "上传secret请输入0-1000字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat<FileUploadConfig>("上传线路", m => m.PointZone, DoNetControl.TextBox)
                    .SetDefaultValue("")
                    .SetOnShow("请输入上传线路", "请输入上传线路", "")
                    .SetInputValidator(new InputValidator(FormValidType.Size, "0", "1000", "上传线路请输入0-1000字符"));
                });
        }
        #endregion

        #region 缓存管理

        private static void RemoveCache()
        {
            CacheHelper.RemoveStart(Command + "_");
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Update(FileUploadConfig model)
        {
            ResultModel result = new ResultModel(Command);
            if (model == null)
            {
                result.Set(false, 2000, "获取信息失败！", null, false);
                return result;
            }
            result = GetFormValidator("1").Check(model);
            if (result.success == false)
            {
                return result;
            }
            // Validation runs before the record is looked up, so a malformed form for an unknown
            // ID returns the validation error and not 2004.
            result.Set(Command);
            //检查数据是否正确
            FileUploadConfig modeltmp = GetModelbyId(model.ID);
            if (modeltmp == null)
            {
                result.Set(false, 2004, "未找到该邮箱配置信息！", null, false);
                return result;
            }
            else
            {
                // The record loaded from storage is what gets saved, with values copied from the
                // submitted model according to the validator's item list. AddTime, AddIp, LastTime
                // and LastIp are not among those items.
                Lanravia.UI.SetChangeValue(modeltmp, model, GetFormValidator("1").GetFormValidatorItemArray());


                // A successful update clears every "FileUploadConfig_" key, including the
                // "_Cache_" entries read by GetModelbyCacheId, so the next cached read loads the
                // new settings.
                if (FileUploadConfigServices.Update(modeltmp))
                {
                    RemoveCache();
                    result.Set(true, 2002, "操作成功！", modeltmp, false);
                }
                else
                {
                    result.Set(false, 2003, "操作失败！", null, false);
                }
            }
            return result;
        }

        #endregion

        #region 获取数据

        /// <summary>
        /// 通过ID获取数据
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static FileUploadConfig GetModelbyId(long ID)
        {
            return FileUploadConfigServices.GetModelbyId(ID);
        }

        /// <summary>
        /// 通过ID获取缓存数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static FileUploadConfig GetModelbyCacheId(long id)
        {
            // The cache key looks like "FileUploadConfig_Cache_1" for ID 1. It falls under the
            // prefix RemoveCache clears.
            FileUploadConfig model = (FileUploadConfig)CacheHelper.Get(Command + "_Cache_" + id);
            if (model == null)
            {
                model = GetModelbyId(id);
                if (model != null)
                {
                    // With a 365-day lifetime, a cached configuration changes only after Update
                    // clears it. A missing ID is not cached, so each lookup of it reaches the
                    // database.
                    CacheHelper.Set(Command + "_Cache_" + id, model, new TimeSpan(365, 0, 0, 0));
                }
            }
            return model;
        }

        #endregion

        #region  获取数据列表

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="doCount">返回总记录数</param>
        /// <param name="linqOrder">排序</param>
        /// <param name="isDesc">是否倒叙</param>
        /// <param name="linqWhere">条件</param>
        /// <returns></returns>
        public static IList<FileUploadConfig> GetAllList(int pageSize, int pageIndex, out long doCount, System.Linq.Expressions.Expression<Func<FileUploadConfig, object>> linqOrder, bool isDesc = false, System.Linq.Expressions.Expression<Func<FileUploadConfig, bool>> linqWhere =null)
        {
            // Unlike the other overloads, this one gives linqOrder no default, so callers must
            // pass an order expression.
            return FileUploadConfigServices.GetAllList(pageSize, pageIndex, out doCount,linqOrder, isDesc, linqWhere);
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="doCount">返回总记录数</param>
        /// <param name="linqOrder">排序方式</param>
        /// <param name="linqWhere">条件</param>
        /// <returns></returns>
        public static IList<FileUploadConfig> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<System.Linq.Expressions.Expression<Func<FileUploadConfig, object>>, bool> linqOrder, System.Linq.Expressions.Expression<Func<FileUploadConfig, bool>> linqWhere = null)
        {
            return FileUploadConfigServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// 根据条件获取指定数量的数据
        /// </summary>
        /// <param name="count">返回记录数量</param>
        /// <param name="linqWhere">条件</param>
        /// <param name="linqOrder">排序</param>
        /// <param name="isDesc">倒叙</param>
        /// <returns></returns>
        public static IList<FileUploadConfig> GetAllList(int count = 0, System.Linq.Expressions.Expression<Func<FileUploadConfig, bool>> linqWhere = null, System.Linq.Expressions.Expression<Func<FileUploadConfig, object>> linqOrder =null, bool isDesc = false)
        {
            return FileUploadConfigServices.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        /// <summary>
        /// 根据条件获取指定数量的数据
        /// </summary>
        /// <param name="count">返回记录数量</param>
        /// <param name="linqWhere">条件</param>
        /// <param name="linqOrder">排序</param>
        /// <returns></returns>
        public static IList<FileUploadConfig> GetAllList(int count, System.Linq.Expressions.Expression<Func<FileUploadConfig, bool>> linqWhere, Dictionary<System.Linq.Expressions.Expression<Func<FileUploadConfig, object>>, bool> linqOrder)
        {
            return FileUploadConfigServices.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// 获取数据数量
        /// </summary>
        /// <param name="linqWhere">获取条件</param>
        /// <returns></returns>
        public static long GetCount(System.Linq.Expressions.Expression<Func<FileUploadConfig, bool>> linqWhere = null)
        {
            return FileUploadConfigServices.GetCount(linqWhere);
        }


        #endregion
    }
}
