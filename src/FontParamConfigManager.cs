/*
 * Keeps a single font configuration record, validates and saves it, and regenerates a CSS file
 * from it. Update validates with GetFormValidator, then either inserts the first record or updates
 * the lowest-ID one, then calls RemoveCache. RemoveCache clears the cached config and rewrites
 * font.css. WriteFontCss reads through GetConfigByCache, so the file is always built from freshly
 * loaded data after a save.
 */
using Lanravia.Enum;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

namespace Lanravia
{
	/// <summary>
	/// 字体配置-管理类
	/// </summary>
	public class FontParamConfigManager
	{
        /// <summary>
        /// Prefix for the single cache key "FontParamConfig_Cache_", which RemoveCache clears by
        /// prefix.
        /// </summary>
        private static string Command = "FontParamConfig";



        /// <summary>
        /// 获取 字体配置 使用缓存
        /// </summary>
        public static FontParamConfig GetConfigByCache()
        {
            // The key has an empty suffix because only one configuration exists.
            FontParamConfig param = (FontParamConfig)CacheHelper.Get($"{Command}_Cache_");
            if (param == null)
            {
                param = GetModelbyAsc();

                if (param != null)
                {
                    CacheHelper.Set($"{Command}_Cache_", param);
                }
            }
            // With no stored row, a default with empty font and body family is returned. It is not
            // cached, so the database is queried on every call until a row is saved.
            if (param == null)
            {
                param = new FontParamConfig() { FontName = "", BodyFontFamily = "", };


            }
            return param.Clone<FontParamConfig>();
        }




        #region 添加/修改
        /// <summary>
        /// 获取表单验证器
        /// </summary>
        public static UIContextBase.FormValidator GetFormValidator(string groupName)
        {
            // Each field is bound through a lambda to a FontParamConfig property. The same item
            // array drives which values Update copies onto the stored row.
            return UIContextBase.SimpleFormValidator("字体配置", $"{Command}Manager_GetFormValidator")
                  .SetGroup(groupName)

                  .AddFormValidatorItem(op =>
                  {
                      // Font name is optional (0 to 50 characters). WriteFontCss skips the whole
                      // @font-face block when it is blank.
                      op.Creat<FontParamConfig>("字体名", o => o.FontName, DoNetControl.TextBox)
                        .SetDefaultValue("")
                        .SetOnShow("请输入在css中定义的字体名，为空则不使用该字体", "请输入在css中定义的字体名，为空则不使用该字体", "")
                        .SetInputValidator(new InputValidator(FormValidType.Size, "0", "50", "字体名" + "请输入50字符以内"));
                  })

                  .AddFormValidatorItem(op =>
                  {
                      // The file fields are upload controls whose stored value is a path of up to
                      // 200 characters, each optional.
                      op.Creat<FontParamConfig>("WOFF文件", o => o.FontWOFFPath, DoNetControl.UploaderWoffFile)
                        .SetDefaultValue("")
                        .SetOnShow("请上传" + "WOFF文件", "请上传" + "WOFF文件", "", null)
                        .SetInputValidator(new InputValidator(FormValidType.Size, "0", "200", "WOFF文件" + "请输入0-200字符"));
                  })

                  .AddFormValidatorItem(op =>
                  {
                      op.Creat<FontParamConfig>("WOFF2文件", o => o.FontWOFF2Path, DoNetControl.UploaderWoff2File)
                        .SetDefaultValue("")
                        .SetOnShow("请上传" + "WOFF2文件", "请上传" + "WOFF2文件", "", null)
                        .SetInputValidator(new InputValidator(FormValidType.Size, "0", "200", "WOFF2文件" + "请输入0-200字符"));
                  })

                  .AddFormValidatorItem(op =>
                  {
                      op.Creat<FontParamConfig>("SVG文件", o => o.FontSVGPath, DoNetControl.UploaderSvgFile)
                        .SetDefaultValue("")
                        .SetOnShow("请上传" + "SVG文件", "请上传" + "SVG文件", "", null)
                        .SetInputValidator(new InputValidator(FormValidType.Size, "0", "200", "SVG文件" + "请输入0-200字符"));
                  })

                  .AddFormValidatorItem(op =>
                  {
                      op.Creat<FontParamConfig>("TTF文件", o => o.FontTTFPath, DoNetControl.UploaderTtfFile)
                        .SetDefaultValue("")
                        .SetOnShow("请上传" + "TTF文件", "请上传" + "TTF文件", "", null)
                        .SetInputValidator(new InputValidator(FormValidType.Size, "0", "200", "TTF文件" + "请输入0-200字符"));
                  })
                  .AddFormValidatorItem(op =>
                  {
                      op.Creat<FontParamConfig>("EOT文件", o => o.FontEOTPath, DoNetControl.UploaderEotFile)
                        .SetDefaultValue("")
                        .SetOnShow("请上传" + "EOT文件", "请上传" + "EOT文件", "", null)
                        .SetInputValidator(new InputValidator(FormValidType.Size, "0", "200", "EOT文件" + "请输入0-200字符"));
                  })
                   .AddFormValidatorItem(op =>
                   {
                       // BodyFontFamily allows up to 2000 characters and is written verbatim into
                       // the body rule of font.css.
                       op.Creat<FontParamConfig>("Body字体设置", o => o.BodyFontFamily, DoNetControl.TextBox)
                           .SetDefaultValue("")
                           .SetOnShow("请输入Body字体设置", "请输入Body字体设置", "")
                           .SetInputValidator(new InputValidator(FormValidType.Size, "0", "2000", "Body字体设置请输入2000个以内的字符"));
                   })
                ;
        }

        /// <summary>
        /// 添加/修改
        /// </summary>
        public static ResultModel Update(FontParamConfig model)
        {
            // Starts as a failure result, so a null model returns code 1000 before validation.
            var rm = new ResultModel(Command, 0, false);
            if (model == null)
            {
                rm.Set(false, 1000, $"获取信息失败！");
                return rm;
            }

            rm = GetFormValidator("1").Check(model, false);
            if (rm.success)
            {
                rm.Set(Command);

                // The row to update is always the first by ID, not the one named by model.ID,
                // which keeps the configuration to one record.
                var model_old = GetModelbyAsc();
                if (model_old == null)
                {
                    model.AddTime = TimeHelper.Now;
                    model.AddIp = IPUrlHelper.GetIP();
                    model.LastTime = model.AddTime;
                    model.LastIp = model.AddIp;

                    // Insert returns the new ID, and a value of 0 or less counts as failure with
                    // code 1003.
                    model.ID = Lanravia.DAL.FontParamConfigServices.Insert(model);
                    if (model.ID > 0)
                    {
                        RemoveCache();
                        rm.Set(true, 1002, $"操作成功！", model);
                    }
                    else
                    {
                        rm.Set(false, 1003, $"操作失败！");
                    }
                }
                else
                {
                    UI.SetChangeValue(model_old, model, GetFormValidator("1").GetFormValidatorItemArray());
                    // Only the last-change fields are restamped, so the record's AddTime and AddIp
                    // keep their original values.
                    model_old.LastTime = TimeHelper.Now;
                    model_old.LastIp = IPUrlHelper.GetIP();
                    if (Lanravia.DAL.FontParamConfigServices.Update(model_old))
                    {
                        RemoveCache();
                        rm.Set(true, 2001, $"操作成功！", model_old);
                    }
                    else
                    {
                        rm.Set(false, 2002, $"操作失败！");
                    }
                }
            }
            return rm;
        }

        /// <summary>
        /// 清除缓存
        /// </summary>
        /// <returns></returns>
        private static void RemoveCache()
        {

            // The cache must be cleared before WriteFontCss runs. That method reads through
            // GetConfigByCache, and a stale entry would write the old settings into the CSS file.
            CacheHelper.RemoveStart($"{Command}_");
            WriteFontCss();
        }

        /// <summary>
        /// 写入 字体样式
        /// </summary>
        /// <returns></returns>
        private static void WriteFontCss()
        {
            FontParamConfig param = GetConfigByCache();
            // Maps the site-relative path to a disk path and makes sure its folder exists, so the
            // first write does not fail on a missing directory.
            string path = FileHelper.MapPath("/content/fonts/font.css");
            FileHelper.EnsureParentDirectory(path);

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendLine("@charset \"utf-8\";");
            // With a blank FontName no @font-face rule is written, but the body rule below still
            // is.
            if (!string.IsNullOrWhiteSpace(param.FontName))
            {
                sb.Append(@"@font-face {")
                .Append(@"font-family: '" + param.FontName + @"';")
                .Append(@"font-display: swap;");

                string strsrc = "";
                if (!string.IsNullOrWhiteSpace(param.FontEOTPath))
                {
                    // The EOT file gets its own src declaration first and is also listed with the
                    // "?#iefix" suffix in the combined src. Under CSS cascade rules, a browser
                    // that understands the later src declaration uses that one.
                    sb.Append(@"src: url('" + param.FontEOTPath + @"');");
                    strsrc += @"url('" + param.FontEOTPath + @"?#iefix') format('embedded-opentype'),";
                }
                if (!string.IsNullOrWhiteSpace(param.FontWOFF2Path))
                {
                    // Formats are appended in a fixed order of woff2, woff, truetype, then svg,
                    // each ending with a comma.
                    strsrc += @"url('" + param.FontWOFF2Path + @"') format('woff2'),";
                }
                if (!string.IsNullOrWhiteSpace(param.FontWOFFPath))
                {
                    strsrc += @"url('" + param.FontWOFFPath + @"') format('woff'),";
                }
                if (!string.IsNullOrWhiteSpace(param.FontTTFPath))
                {
                    strsrc += @"url('" + param.FontTTFPath + @"') format('truetype'),";
                }
                if (!string.IsNullOrWhiteSpace(param.FontSVGPath))
                {
                    strsrc += @"url('" + param.FontSVGPath + @"#webfont') format('svg'),";
                }
                if (!string.IsNullOrWhiteSpace(strsrc))
                {
                    // Drops the trailing comma. For example, with only WOFF2 and TTF set, the
                    // result is src:url('a.woff2') format('woff2'),url('b.ttf')
                    // format('truetype');
                    strsrc = strsrc.Trim().Trim(',');
                    sb.Append(@"src:" + strsrc + @";");
                }
                sb.Append(@"}");
            }
            sb.Append(@"body{font-family: " + param.BodyFontFamily + @";}");
            // Overwrites the whole file in UTF-8 on every call, so the file always matches the
            // latest saved configuration.
            System.IO.File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
        }
        #endregion


        #region 获取单个模型
        /// <summary>
        /// 获取单个模型
        /// </summary>
        public static FontParamConfig GetModelbyId(long ID)
        {
            return Lanravia.DAL.FontParamConfigServices.GetModelbyId(ID);
        }

        /// <summary>
        /// 获取单个模型 asc排序
        /// </summary>
        public static FontParamConfig GetModelbyAsc()
        {
            // Takes one row ordered by ID with no filter.
            var li = Lanravia.MySystemData.MySystemDataServiceBase<FontParamConfig>.GetAllList(1, null, (model) => model.ID);
            if (li != null && li.Count > 0)
            {
                return li[0];
            }
            return null;
        }
        #endregion
    }
}
