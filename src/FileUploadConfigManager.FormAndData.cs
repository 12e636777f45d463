/*
 * Manages stored file-upload settings, one record per upload mode. It builds the settings form
 * validator, saves records through the data layer and serves them from a cache. Update checks the
 * input with GetFormValidator, normalizes RootUrl, then finds any existing row with
 * GetModelbyMode. It either inserts a new row or copies the changed fields onto the old one, then
 * calls RemoveCache. That call rebuilds cached entries and UploadHelper's state from the new data.
 * Every cache key here begins with Command plus an underscore, which lets RemoveCache clear them
 * all with one prefix removal.
 */
using Lanravia.Enum;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;

namespace Lanravia
{
	/// <summary>
	/// FileUploadConfigManager
	/// </summary>
	public partial class FileUploadConfigManager
	{
        /// <summary>
        /// Prefix shared by the validator name, the ResultModel tag and every cache key in this
        /// class; changing it orphans entries already cached under the old prefix.
        /// </summary>
        private static string Command = "FileUploadConfig";

        /// <summary>
        /// 添加/修改 获取表单验证器
        /// </summary>
        public static UIContextBase.FormValidator GetFormValidator(string groupName)
        {
            // Builds the form with six fields. Update runs Check against it and then reuses its
            // item array to decide which fields to copy onto an existing row, so a field added
            // here takes part in both steps.
            return UIContextBase.SimpleFormValidator("基本信息", $"{Command}GetUpdate")
              .SetGroup(groupName)

              .AddFormValidatorItem(op =>
              {
                  // The options come from GetWebUploadMode(), and the Size rule with a minimum of
                  // "1" makes a choice required.
                  op.Creat("上传方式", "UploadMode", DoNetControl.ChosenSelect)
                      .SetDefaultValue(null).SetParam(GetWebUploadMode())
                       .SetOnShow("请选择文件上传的方式", "请选择文件上传的方式", "请选择文件上传的方式")
                      .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择文件上传的方式"));
              })

              .AddFormValidatorItem(op =>
              {
                  // BucketName and RootUrl need 1 to 100 characters, while AccessKey, SecretKey
                  // and PointZone below allow 0 to 100, so those three may be left empty.
                  op.Creat("存储应用名称", "BucketName", DoNetControl.TextBox)
                      .SetDefaultValue("")
                      .SetOnShow("存储应用或存储空间名称，本地上传无效", "请输入存储应用名称", "请输入存储应用名称")
                      .SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "存储应用名称请输入1-100字符"));
              })

              .AddFormValidatorItem(op =>
              {
                  op.Creat("文件根地址", "RootUrl", DoNetControl.TextBox)
                       .SetDefaultValue("")
                       .SetOnShow("文件上传后路径相对的根地址，例：http://pic.baidu.com/,本地上传填写/", "请输入文件根地址", "请输入文件根地址")
                       .SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "文件根地址请输入1-100字符"));
              })
              .AddFormValidatorItem(op =>
              {
                  op.Creat("AccessKey", "AccessKey", DoNetControl.TextBox)
                      .SetDefaultValue("")
                      .SetOnShow("请输入AccessKey", "请输入AccessKey", "")
                      .SetInputValidator(new InputValidator(FormValidType.Size, "0", "100", "AccessKey请输入100字符以内"));
              })
               .AddFormValidatorItem(op =>
               {
                   op.Creat("SecretKey", "SecretKey", DoNetControl.TextBox)
                      .SetDefaultValue("")
                      .SetOnShow("请输入SecretKey", "请输入SecretKey", "")
                      .SetInputValidator(new InputValidator(FormValidType.Size, "0", "100", "SecretKey请输入100字符以内"));
               })
               .AddFormValidatorItem(op =>
               {
                   op.Creat("存储区域", "PointZone", DoNetControl.TextBox)
                      .SetDefaultValue("")
                      .SetOnShow("七牛示例：CN_East，CN_South|阿里云示例：http://oss-cn-hangzhou.aliyuncs.com", "请输入存储区域", "")
                      .SetInputValidator(new InputValidator(FormValidType.Size, "0", "100", "存储区域请输入100字符以内"));
               })
               ;
        }

        /// <summary>
        /// 获取网站上传方式
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetWebUploadMode()
        {
            // Returns the upload list straight from UploadHelper, so the select options and the
            // name lookup below always share one source.
            return UploadHelper.GetUploadList();
        }

        /// <summary>
        /// 获取网站上传方式
        /// </summary>
        /// <returns></returns>
        public static string GetWebUploadMode(string name)
        {
            // Maps a mode key to its display value, falling back to the key itself. For example, a
            // key missing from the list, or a null list, returns the key unchanged instead of
            // failing.
            var d = UploadHelper.GetUploadList();
            if (d != null && d.ContainsKey(name))
                return d[name];
            return name;
        }

        /// <summary>
        /// 清除缓存
        /// </summary>
        /// <returns></returns>
        public static void RemoveCache(string mode)
        {
            // Clears the entry for this mode first, then every key starting with
            // "FileUploadConfig_". That second removal also drops the id-keyed entries made by
            // GetModelByCache(long).
            CacheHelper.Remove($"{Command}_Cache_{mode}");
            CacheHelper.RemoveStart($"{Command}_");
            // Resets UploadHelper after the cache is cleared, so its state is rebuilt from the
            // current records.
            Lanravia.UploadHelper.ReSet();

        }

        #region 添加/修改
        /// <summary>
        /// 添加/修改
        /// </summary>
        public static ResultModel Update(FileUploadConfig model)
        {
            // Start with a failure result, so a null model returns code 10000 without touching the
            // validator or database.
            var rm = new ResultModel(Command, 0, false);
            if (model == null)
            {
                rm.Set(false, 10000, $"获取信息失败！");
                return rm;
            }

            // The validator's result replaces rm, so later steps only run when every field rule
            // passes.
            rm = GetFormValidator("1").Check(model, false);
            if (rm.success)
            {
                rm.Set(Command);
                // Normalizes RootUrl to end with a slash. For example, "/files" becomes "/files/",
                // and a null becomes "" and then "/".
                model.RootUrl = (model.RootUrl ?? "").Trim();
                if (!model.RootUrl.EndsWith("/"))
                {
                    model.RootUrl += "/";
                }
                // Matching is by UploadMode, not by model.ID, so saving a mode that already exists
                // updates that row instead of adding a second one.
                var model_old = GetModelbyMode(model.UploadMode);
                if (model_old == null)
                {
                    // A new row gets the same time and IP for both the add and last-change fields.
                    model.AddTime = TimeHelper.Now;
                    model.AddIp = IPUrlHelper.GetIP();
                    model.LastTime = model.AddTime;
                    model.LastIp = model.AddIp;

                    // Insert returns the new ID, and any value of 0 or less is treated as failure.
                    model.ID = Lanravia.DAL.FileUploadConfigServices.Insert(model);
                    if (model.ID > 0)
                    {
                        // The cache is cleared only after a successful write, so a failed insert
                        // leaves cached data as it was.
                        RemoveCache(model.UploadMode);
                        rm.Set(true, 10002, $"操作成功！", model);
                    }
                    else
                    {
                        rm.Set(false, 10003, $"操作失败！");
                    }
                }
                else
                {
                    // Copies values from the submitted model onto the stored row, driven by the
                    // same field list that was validated. AddTime and AddIp on the stored row are
                    // kept.
                    UI.SetChangeValue(model_old, model, GetFormValidator("1").GetFormValidatorItemArray());
                    model_old.LastTime = TimeHelper.Now;
                    model_old.LastIp = IPUrlHelper.GetIP();
                    if (Lanravia.DAL.FileUploadConfigServices.Update(model_old))
                    {
                        RemoveCache(model_old.UploadMode);
                        rm.Set(true, 10002, $"操作成功！", model_old);
                    }
                    else
                    {
                        rm.Set(false, 10003, $"操作失败！");
                    }
                }
            }
            return rm;
        }
        #endregion


        #region 获取单个模型
        /// <summary>
        /// 获取单个模型
        /// </summary>
        public static FileUploadConfig GetModelbyId(long ID)
        {
            return Lanravia.DAL.FileUploadConfigServices.GetModelbyId(ID);
        }

        /// <summary>
        /// 获取单个模型
        /// </summary>
        public static FileUploadConfig GetModelbyMode(string mode)
        {
            // Takes at most one row with this mode, ordered by ID, so if duplicates exist the
            // first by ID wins.
            var li = FileUploadConfigManager.GetAllList(1, m => m.UploadMode == mode, m => m.ID);
            if (li != null && li.Count > 0)
            {
                return li[0];
            }
            return null;
        }

        /// <summary>
        /// 获取单个模型 使用缓存
        /// </summary>
        public static FileUploadConfig GetModelByCache(string mode)
        {
            //先从本地缓存（内存）里面获取
            FileUploadConfig model = (FileUploadConfig)CacheHelper.Get($"{Command}_Cache_{mode}");
            // On a cache miss the record is read from the database and cached only if found.
            if (model == null)
            {
                //本地缓存（内存）里没有，直接连数据库获取
                model = GetModelbyMode(mode);
                //并把数据存入缓存
                if (model != null)
                {
                    CacheHelper.Set($"{Command}_Cache_{mode}", model);
                }
                else
                {
                    // A missing record yields a new empty FileUploadConfig that is not cached, so
                    // each later call for that mode queries the database again until a row exists.
                    model = new FileUploadConfig();
                }
            }
            return model;
        }

        /// <summary>
        /// 获取单个模型 使用缓存
        /// </summary>
        public static FileUploadConfig GetModelByCache(long id)
        {
            // Uses the same key pattern with the numeric id, so RemoveCache's prefix removal
            // clears these entries too.
            return CacheHelper.GetOrSet($"{Command}_Cache_{id}", () =>
            {
                //直接连数据库获取
                return GetModelbyId(id);
            });
        }
        #endregion


        #region 获取列表
        /// <summary>
        /// 获取列表的前[count]条数据
        /// </summary>
        /// <param name="count">条数</param>
        /// <param name="linqWhere">where条件</param>
        /// <param name="linqOrder">排序条件</param>
        /// <param name="isDesc">是否倒序</param>
        public static IList<FileUploadConfig> GetAllList(int count = 0, Expression<Func<FileUploadConfig, bool>> linqWhere = null, Expression<Func<FileUploadConfig, object>> linqOrder = null, bool isDesc = false)
        {
            // Thin pass-through to the generic data service; the other list and count overloads
            // below forward their arguments the same way.
            return Lanravia.MySystemData.MySystemDataServiceBase<FileUploadConfig>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        /// <summary>
        /// 获取列表的前[count]条数据
        /// 用linq的orderby表达式排序
        /// </summary>
        /// <param name="count">条数</param>
        /// <param name="linqWhere">where条件</param>
        /// <param name="linqOrder">条件和排序，eg： linqOrder.Add(ams => ams.DisplayIndex, false);</param>
        public static IList<FileUploadConfig> GetAllList(int count, Expression<Func<FileUploadConfig, bool>> linqWhere, Dictionary<Expression<Func<FileUploadConfig, object>>, bool> linqOrder)
        {
            return Lanravia.MySystemData.MySystemDataServiceBase<FileUploadConfig>.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// 获取分页列表
        /// </summary>
        /// <param name="pageSize">页大小</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="doCount">总条数</param>
        /// <param name="linqOrder">排序</param>
        /// <param name="isDesc">是否倒序</param>
        /// <param name="linqWhere">判断</param>
        public static IList<FileUploadConfig> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<FileUploadConfig, object>> linqOrder = null, bool isDesc = false, Expression<Func<FileUploadConfig, bool>> linqWhere = null)
        {
            // doCount is filled by the service with the total number of matching rows, not just
            // the rows on this page.
            return Lanravia.MySystemData.MySystemDataServiceBase<FileUploadConfig>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }

        /// <summary>
        /// 获取分页列表
        /// </summary>
        /// <param name="pageSize">页大小</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="doCount">总条数</param>
        /// <param name="linqOrder">linq的orderby表达式</param>
        /// <param name="linqWhere">判断</param>
        public static IList<FileUploadConfig> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<FileUploadConfig, object>>, bool> linqOrder, Expression<Func<FileUploadConfig, bool>> linqWhere = null)
        {
            return Lanravia.MySystemData.MySystemDataServiceBase<FileUploadConfig>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// 获取数量
        /// </summary>
        /// <param name="linqWhere">判断</param>
        public static long GetCount(Expression<Func<FileUploadConfig, bool>> linqWhere = null)
        {
            return Lanravia.MySystemData.MySystemDataServiceBase<FileUploadConfig>.GetCount(linqWhere);
        }
        #endregion
    }
}
