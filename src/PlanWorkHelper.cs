/*
 * Runs an action in the background a set number of times, optionally waiting before each run.
 */
using System;
using System.Threading.Tasks;

namespace Lanravia
{
    /// <summary>
    /// 计划任务帮助类：延时、重复执行
    /// </summary>
    public static class PlanWorkHelper
    {
        /// <summary>
        /// 后台延时执行
        /// </summary>
        /// <param name="action">要执行的方法</param>
        /// <param name="delay">每次执行前等待的毫秒数</param>
        /// <param name="times">执行次数</param>
        /// <param name="runNow">第一次是否不等待立即执行</param>
        public static Task Run(Action action, int delay = 0, int times = 1, bool runNow = false)
        {
            return Task.Run(async () =>
            {
                // times of zero or less means the action never runs and the task completes at
                // once.
                for (int i = 0; i < times; i++)
                {
                    // With delay 1000, times 3 and runNow true, runs happen at about 0, 1 and 2
                    // seconds; with runNow false at 1, 2 and 3.
                    if (delay > 0 && !(runNow && i == 0))
                    {
                        await Task.Delay(delay);
                    }
                    try
                    {
                        // A failing run is logged to the debug log and the loop carries on, so the
                        // task does not fault from action errors.
                        action();
                    }
                    catch (Exception ex)
                    {
                        LogHelper.DeBug("计划任务执行失败：" + ex.Message + Environment.NewLine + ex.StackTrace);
                    }
                }
            });
        }
    }
}
