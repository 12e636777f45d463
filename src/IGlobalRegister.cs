using System;

namespace Lanravia
{
    /// <summary>  
    /// @说畁: Global注册 
    /// </summary>
    public interface IGlobalRegister
    {

        /// <summary>
        /// Runs once at application start; pair any acquired resources with cleanup in
        /// Application_End.
        /// </summary>
        void Application_Start(object sender, EventArgs e);
        /// <summary>  
        /// @说畁: Application结束 
        /// </summary>  
        /// <param name="sender">*发送者</param>  
        /// <param name="e">*回话</param> 
        void Application_End(object sender, EventArgs e);

    }
}
