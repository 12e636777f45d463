/*
 * Keeps one stored upload configuration record, serves it through a cache, defines the admin form
 * that labels and bounds its fields, and saves edits to it. GetConfigByCache, Update and
 * RemoveCache share one cache key built from Command. Update validates with the same form
 * definition that GetFormValidator builds. It inserts a record when GetModelbyAsc finds none, and
 * otherwise merges the new values into the existing one. After a successful write it calls
 * RemoveCache, which clears the cache and resets UploadHelper so the next read reloads from
 * storage.
 */
using System.Collections.Generic;
using System.Web;
using Lanravia.Enum;
using Lanravia.MySystemData;
using Lanravia;
namespace Lanravia
{
    public class UploadConfigManager
    {


        /// <summary>
        /// Prefix for the cache keys and the name given to each ResultModel. If it changes,
        /// RemoveCache no longer reaches entries stored under the old key.
        /// </summary>
        static string Command = "UploadConfig";


        /// <summary>
        /// On a cache miss it loads the record through GetModelbyAsc and caches it, but only when
        /// one exists. A null is never cached, so every call repeats the storage lookup until a
        /// record has been saved. The caller receives model.Clone&lt;UploadConfig&gt;() rather than
        /// the cached object itself.
        /// </summary>
        public static  UploadConfig GetConfigByCache()
        {
            UploadConfig model = (UploadConfig)CacheHelper.Get(Command + "_Cache_");
            if (model == null)
            {
                model = UploadConfigManager.GetModelbyAsc();
                if (model  != null)
                {
                    CacheHelper.Set(Command + "_Cache_", model);
                }
            }
            // With no stored record, a default UploadConfig is built and returned, and it is never
            // placed in the cache.
            if (model==null)
            {
                model = new UploadConfig();
            }
            return model.Clone<UploadConfig>();
        }

        /// <summary>
        /// Each item gives a display label, the bound property, the control type, a default, hint
        /// texts and a validator. Some items name the property by string and others by lambda. The
        /// two mode selects take their options from GetModeDictionary and use a Size validator with
        /// a minimum of "1", so a choice is required. Every numeric box is checked as a Number
        /// between 0 and 10240000, and the hints describe sizes in KB and counts per day or per 30
        /// days. Update reuses this list both to validate and to pick which fields are copied, so a
        /// field added here is checked and saved on edit.
        /// </summary>
        public static UIContextBase.FormValidator GetFormValidator(string groupName)
        {
           return  UIContextBase.SimpleFormValidator("上传设置", "UploadConfigManager_GetUploadUpdate")
                 .SetGroup(groupName)
                  .AddFormValidatorItem(op =>op.Creat("文件上传", "UploadMode", Lanravia.Enum.DoNetControl.ChosenSelect).SetDefaultValue(null).SetParam(UploadConfigManager.GetModeDictionary()).SetOnShow("请选择文件上传的方式", "请选择文件上传的方式", "请选择文件上传的方式").SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择文件上传的方式"))
                   ).AddFormValidatorItem(op => op.Creat("静态文件依赖", "StaticUploadMode", Lanravia.Enum.DoNetControl.ChosenSelect).SetDefaultValue(null).SetParam(UploadConfigManager.GetModeDictionary()).SetOnShow("请选择静态文件依赖的上传的方式", "请选择静态文件依赖的上传的方式", "请选择静态文件依赖的上传的方式").SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择静态文件依赖的上传的方式"))
                  ).AddFormValidatorItem(op => op.Creat<UploadConfig>("服务器上传", m => m.IsUseServerUpload,Lanravia.Enum.DoNetControl.Switch)
                    .SetDefaultValue("").SetOnShow("服务器上传|前端上传", "请选择使用服务器上传还是前端上传", ""))
                    .AddFormValidatorItem(op=> op.Creat("限速起步大小", "StartLimitDownSize", Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("单个静态文件大小超过该值时限制下载速度，单位为KB，0为不限制", "请输入起步限制下载的文件大小", "请输入起步限制下载的文件大小").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入起步限制下载的文件大小"))
                    ).AddFormValidatorItem(op => op.Creat("下载速度", "DownLoadLimitSize", Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("单个静态文件每秒限制下载的大小，单位为KB，0为不限制", "请输入每秒限制的下载大小", "请输入每秒限制的下载大小").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入每秒限制的下载大小"))
                    ).AddFormValidatorItem(op =>op.Creat("Sql脚本大小", "SqlSize", Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("单个文件限制上传的大小，单位为KB", "请输入限制的Sql脚本大小", "请输入限制的Sql脚本大小").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的Sql脚本大小"))
                    ).AddFormValidatorItem(op=>op.Creat("图片大小", "ImgSize", Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("单个文件限制上传的大小，单位为KB", "请输入限制的图片大小", "请输入限制的图片大小").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的图片大小"))
                    ).AddFormValidatorItem(op=> op.Creat("Icon大小", "IconSize", Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("单个文件限制上传的大小，单位为KB", "请输入限制的Icon大小", "请输入限制的Icon大小").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的Icon大小"))
                    ).AddFormValidatorItem(op=> op.Creat("压缩文件大小", "RarSize", Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("单个文件限制上传的大小，单位为KB", "请输入限制的压缩文件大小", "请输入限制的压缩文件大小").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的压缩文件大小"))
                    ).AddFormValidatorItem(op=> op.Creat("Flash大小", "FlashSize", Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("单个文件限制上传的大小，单位为KB", "请输入限制的Flash大小", "请输入限制的Flash大小").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的Flash大小"))
                    ).AddFormValidatorItem(op=> op.Creat("视频大小", "MediaSize", Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("单个文件限制上传的大小，单位为KB", "请输入限制的视频大小", "请输入限制的视频大小").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的视频大小"))
                    ).AddFormValidatorItem(op=> op.Creat("文件大小", "FileSize", Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("单个文件限制上传的大小，单位为KB", "请输入限制的文件大小", "请输入限制的文件大小").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的文件大小"))
                    ).AddFormValidatorItem(op=> op.Creat("字体文件大小", "FontFileSize", Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("单个字体文件限制上传的大小，单位为KB", "请输入限制的字体文件大小", "请输入限制的字体文件大小").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的字体文件大小"))
                    ).AddFormValidatorItem(op=> op.Creat("应用大小", "ApkSize", Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("单个文件限制上传的大小，单位为KB", "请输入限制的应用大小", "请输入限制的应用大小").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的应用大小"))
                    ).AddFormValidatorItem(op=> op.Creat("Jar大小", "JarSize", Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("单个文件限制上传的大小，单位为KB", "请输入限制的Jar大小", "请输入限制的Jar大小").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的Jar大小"))
                    ).AddFormValidatorItem(op=> op.Creat("Excel大小", "ExcelSize", Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("单个文件限制上传的大小，单位为KB", "请输入限制的Excel大小", "请输入限制的Excel大小").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的Excel大小"))
                    ).AddFormValidatorItem(op=> op.Creat("Word大小", "WordSize", Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("单个文件限制上传的大小，单位为KB", "请输入限制的Word大小", "请输入限制的Word大小").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的Word大小"))
                    ).AddFormValidatorItem(op=> op.Creat("其他文件大小", "OtherSize", Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("单个文件限制上传的大小，单位为KB", "请输入限制的其他文件大小", "请输入限制的其他文件大小").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的其他文件大小"))
                    ).AddFormValidatorItem(op=> op.Creat("用户头像大小", "UserPhotoSize", Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("用户单个文件限制上传的大小，单位为KB", "请输入限制的用户头像大小", "请输入限制的用户头像大小").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的用户头像大小"))
                    ).AddFormValidatorItem(op=> op.Creat("用户头像月上传", "UserPhotoMonthLimit", Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("每个IP每30日限制上传的文件个数", "请输入限制的用户头像月上传数量", "请输入限制的用户头像月上传数量").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的用户头像月上传数量"))
                    ).AddFormValidatorItem(op=> op.Creat("用户文件大小", "UserFileSize", Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("用户单个文件限制上传的大小，单位为KB", "请输入限制的用户文件大小", "请输入限制的用户文件大小").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的用户文件大小"))
                    ).AddFormValidatorItem(op=> op.Creat("用户日上传文件", "UserFileDayLimit", Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("每个ID每日限制上传的文件个数", "请输入限制的用户日上传文件数量", "请输入限制的用户日上传文件数量").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的用户日上传文件数量"))
                   ).AddFormValidatorItem(op=> op.Creat("用户月上传文件", "UserFileMonthLimit", Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("每个ID每30日限制上传的文件个数", "请输入限制的用户月上传文件数量", "请输入限制的用户月上传文件数量").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的用户月上传文件数量"))
                   ).AddFormValidatorItem(op=> op.Creat<UploadConfig>("用户日上传评价图片", m=> m.UserEvaluateImageDayLimit, Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("每个ID每日限制上传的评价图片个数", "请输入限制的用户日上传评价图片数量", "请输入限制的用户日上传评价图片数量").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的用户日上传评价图片数量"))
                   ).AddFormValidatorItem(op=> op.Creat<UploadConfig>("用户月上传评价图片", m=>m.UserEvaluateImageMonthLimit, Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("每个ID每30日限制上传的评价图片个数", "请输入限制的用户月上传评价图片数量", "请输入限制的用户月上传评价图片数量").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的用户月上传评价图片数量"))
                   ).AddFormValidatorItem(op=> op.Creat<UploadConfig>("用户日上传工单图片", m=>m.UserWorkorderImageDayLimit, Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("每个ID每日限制上传的评价工单图片个数", "请输入限制的用户日上传工单图片数量", "请输入限制的用户日上传工单图片数量").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的用户日上传工单图片数量"))
                   ).AddFormValidatorItem(op=> op.Creat<UploadConfig>("用户月上传工单图片", m=>m.UserWorkorderImageMonthLimit, Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("每个ID每30日限制上传的工单图片个数", "请输入限制的用户月上传工单图片数量", "请输入限制的用户月上传工单图片数量").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的用户月上传工单图片数量"))
                   ).AddFormValidatorItem(op=> op.Creat<UploadConfig>("用户日上传工单视频", m=>m.UserWorkorderVideoDayLimit, Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("每个ID每日限制上传的评价工单视频个数", "请输入限制的用户日上传工单视频数量", "请输入限制的用户日上传工单视频数量").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的用户日上传工单视频数量"))
                   ).AddFormValidatorItem(op=> op.Creat<UploadConfig>("用户月上传工单视频", m=>m.UserWorkorderVideoMonthLimit, Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("每个ID每30日限制上传的工单视频个数", "请输入限制的用户月上传工单视频数量", "请输入限制的用户月上传工单视频数量").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的用户月上传工单视频数量"))
                   ).AddFormValidatorItem(op=> op.Creat<UploadConfig>("用户图片大小", m=>m.UserImageSizeLimit, Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("用户单个图片限制上传的大小，单位为KB", "请输入限制的用户图片大小", "请输入限制的用户图片大小").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的用户图片大小"))
                   ).AddFormValidatorItem(op=> op.Creat<UploadConfig>("用户视频大小", m=>m.UserVideoSizeLimit, Lanravia.Enum.DoNetControl.IntBox).SetDefaultValue("").SetOnShow("用户单个视频限制上传的大小，单位为KB", "请输入限制的用户视频大小", "请输入限制的用户视频大小").SetInputValidator(new InputValidator(FormValidType.Number, "0", "10240000", "请输入正确的用户视频大小"))
                   );
        }
        /// <summary>
        /// Returns a ResultModel in every case. A null model gives HandleError, and failed
        /// validation returns the validator's result unchanged. A successful save carries the
        /// stored record, and a failed write carries null.
        /// </summary>
        public static ResultModel Update(UploadConfig model)
        {
            ResultModel res = new ResultModel(Command, 0, false); ;
            if ( model == null)
            {
                res.Set(false, (int)ErrorType.HandleError, "获取信息失败！", null, false);
            }
            else
            {
                // The result of Check replaces the initial ResultModel, so a validation failure
                // goes back to the caller as it is.
                res = UploadConfigManager.GetFormValidator("1").Check(model, false);
                if (res.success)
                {
                    // Puts Command back on the validator's result, matching the initial
                    // ResultModel.
                    res.Set(Command);

                    // Reads storage directly rather than through GetConfigByCache, so the decision
                    // between insert and update is not based on a cached or default instance.
                    var oldmodel = UploadConfigManager.GetModelbyAsc();
                    if (oldmodel == null)   //新增
                    {
                        // For a new record, the add and last-modified stamps get the same time and
                        // IP.
                        model.AddTime = TimeHelper.Now;
                        model.AddIp = IPUrlHelper.GetIP();
                        model.LastTime = model.AddTime;
                        model.LastIp = model.AddIp;
                        // Insert returns the new ID, and any value not greater than zero is
                        // handled as a failure.
                        model.ID = Lanravia.DAL.UploadConfigServices.Insert((UploadConfig)model);
                        if (model.ID > 0)
                        {
                            // The cache is cleared only after a successful write, so a failed
                            // insert leaves the cached value in place.
                            UploadConfigManager.RemoveCache();
                            res.Set(true, (int)ErrorType.IsSuccess, "操作成功！", model, false);
                        }
                        else
                        {
                            res.Set(false, (int)ErrorType.SystemError, "操作失败！", null, false);
                        }
                    }
                    else //修改
                    {
                        // Values from the submitted model are applied onto the stored record,
                        // driven by the item array of a freshly built form. Fields outside the
                        // form are therefore left as stored, and oldmodel's ID and add stamps are
                        // not set in this branch.
                        UI.SetChangeValue(oldmodel, model, UploadConfigManager.GetFormValidator("1").GetFormValidatorItemArray());
                        oldmodel.LastTime = TimeHelper.Now;
                        oldmodel.LastIp = IPUrlHelper.GetIP();
                        if (Lanravia.DAL.UploadConfigServices.Update((UploadConfig)oldmodel))
                        {
                            UploadConfigManager.RemoveCache();
                            res.Set(true, 2001, "操作成功！", oldmodel, false);
                        }
                        else
                        {
                            res.Set(false, 2002, "操作失败！", null, false);
                        }
                    }
                }

            }
            return res;
        }
        /// <summary>
        /// Both mode selects in the form draw their options from this dictionary.
        /// </summary>
        public static Dictionary<string, string> GetModeDictionary()
        {
            return UploadHelper.GetUploadList();
        }
        
        /// <summary>
        /// Removes the exact cache key and then every key beginning with Command plus an
        /// underscore. It then calls UploadHelper.ReSet so that helper's own state is rebuilt from
        /// the new configuration.
        /// </summary>
        static void RemoveCache()
        {
            CacheHelper.Remove(Command + "_Cache_");
            CacheHelper.RemoveStart(Command + "_");

            UploadHelper.ReSet();
        }
        /// <summary>
        /// Goes straight to the data service by ID and does not use the cache.
        /// </summary>
        public static UploadConfig GetModelbyId(long ID)
        {
            return Lanravia.DAL.UploadConfigServices.GetModelbyId(ID);
        }
        /// <summary>
        /// Passes the ID as the ordering key to GetAllList and returns the first element of the
        /// list. A null or empty list gives null, which callers treat as no stored configuration.
        /// </summary>
        public static UploadConfig GetModelbyAsc()
        {
            IList<UploadConfig> modelList = MySystemDataServiceBase<UploadConfig>.GetAllList(1, null, model => model.ID, false);
            if (modelList != null && modelList.Count > 0)
            {
                return modelList[0] ;
            }
            return null;
        }
    }
}
