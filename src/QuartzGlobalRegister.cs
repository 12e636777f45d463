/*
 * Starts the background job schedule when the application starts and, if that fails, logs the
 * message and the stack trace as separate entries; application end does nothing.
 */
using Lanravia.BLL;
using Lanravia.DAL;
using Lanravia.Enum;
using System;

namespace Lanravia
{
    public class QuartzGlobalRegister : IGlobalRegister
    {
        public void Application_End(object sender, EventArgs e)
        {
        }

        public void Application_Start(object sender, EventArgs e)
        {
            try
            {
                //开启后台任务
                JobScheduleHelper.StartSchedule();
            }
            catch (Exception exp)
            {
                LogHelper.Write("后台任务启动失败：" + exp.Message);
                LogHelper.Write(exp.StackTrace);
            }
        }
    }
}
