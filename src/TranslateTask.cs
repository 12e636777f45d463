/*
 * Scheduled job that machine-translates pending language pack entries in batches. It clamps the
 * configured QPS to 1–100 and uses it as the batch size, then loads entries flagged as needing
 * translation whose LastTime has already passed. Each entry is translated using its
 * TranslateLanguage and the default language of its command, and the whole batch is saved in one
 * UpdateList call before a summary is returned. LastTime also works as a retry gate: a failed
 * entry is pushed five minutes ahead, so later runs skip it until then.
 */
using Lanravia.BLL;
using Lanravia.DAL;
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace Lanravia
{  
    public class TranslateTask : IMySubmitJob
    {
        /// <summary>
        /// 任务执行逻辑用JSON方便展示
        /// </summary>
        public class ExecuteData
        {
            
        }

        /// <summary>
        /// 执行内容
        /// </summary>
        /// <param name="json">
        /// 参数       
        /// </param>
        /// <returns></returns>
        public KeyValuePair<bool, string> Execute(string json = null)
        {
            // Example: QPS 0 becomes 1, 250 becomes 100, and 30 stays 30.
            int qps = TranslateConfigManager.GetConfigByCache().QPS;
            if (qps < 1)
            {
                qps = 1; 
            }
            else if (qps > 100)
            {
                qps = 100; 
            }
            var result = new KeyValuePair<bool, string>(false, "初始化操作");
            if (TranslateConfigManager.GetConfigByCache().Status)
            {
                DateTime now = TimeHelper.Now;
                IList<LangPackCollect> list = LangPackCollectManager.GetAllList(qps, li => li.isNeedTranslate && li.LastTime < now, new Dictionary<System.Linq.Expressions.Expression<Func<LangPackCollect, object>>, bool>{ { li=> li.LastTime,false } });
                if (list != null && list.Count > 0)
                {
                    int successCount = 0;
                    int errorCount = 0;
                    List<string> errorMessages = new List<string>();
                    var commands = LangCommandManager.GetDictionary()?.Values;
                    foreach (LangPackCollect li in list)
                    {
                        // An entry whose LangCommandId matches no command gets default language 0.
                        long defaultLanguage = commands.FirstOrDefault(x=>x.ID==li.LangCommandId)?.DefaultLanguage??0;
                        // When the target equals the default language there is nothing to
                        // translate: the entry is marked done and counted as a success, with
                        // TranslateValue unchanged.
                        if (defaultLanguage== li.TranslateLanguage)
                        {
                            li.isNeedTranslate = false;
                            successCount++;
                        }
                        else
                        {
                            KeyValuePair<bool, string> transRes = li.IsHtml ? TranslateHelper.TranslateHtml(li.DefaultValue, li.TranslateLanguage, defaultLanguage) : TranslateHelper.Translate(li.DefaultValue, li.TranslateLanguage, defaultLanguage);
                            if (transRes.Key)
                            {
                                li.LastTime = DateTime.Now;
                                // A successful call that returns blank text stores the default
                                // value but keeps isNeedTranslate true, so a later run whose now
                                // is past this LastTime picks the entry up again.
                                if (string.IsNullOrWhiteSpace(transRes.Value))
                                {
                                    li.TranslateValue = li.DefaultValue ?? "";
                                    li.isNeedTranslate = true;
                                }
                                else
                                {
                                    li.TranslateValue = transRes.Value ?? "";
                                    li.isNeedTranslate = false;
                                }
                                successCount++;
                            }
                            else
                            {
                                // The filter LastTime < now keeps this entry out of runs for the
                                // next five minutes, and isNeedTranslate stays true for the retry.
                                li.LastTime = TimeHelper.Now.AddMinutes(5);
                                errorCount++;
                                errorMessages.Add($"信息ID[{li.ID}]" + transRes.Value);
                            }
                        }
                    }
                    // The batch is saved as a whole; if that save fails, the counts are dropped
                    // and the result is only 更新失败.
                    if (LangPackCollectServices.UpdateList(list))
                    {
                        // Example: 0 successes and 2 errors give false with the error messages; 3
                        // and 2 give true with both counts and the messages; no errors give true
                        // with the count.
                        if (successCount < 1 && errorCount > 0) result = new KeyValuePair<bool, string>(false, $"{errorCount}条更新失败:" + string.Join(",", errorMessages));
                        else if (errorCount > 0) result = new KeyValuePair<bool, string>(true, "成功更新" + successCount + "条信息" + (errorCount > 0 ? "," + errorCount + "条更新失败:" + string.Join(",", errorMessages) : ""));
                        else result = new KeyValuePair<bool, string>(true, $"成功更新{successCount}条信息");
                    }
                    else
                    {
                        result = new KeyValuePair<bool, string>(false, "更新失败");
                    }
                }
                else
                {
                    // An empty batch and disabled translation both report success.
                    result = new KeyValuePair<bool, string>(true, "无可执行内容");
                }
            }
            else
            {
                result = new KeyValuePair<bool, string>(true, "未开启翻译功能");
            }
            return result;
        }
    }
}
