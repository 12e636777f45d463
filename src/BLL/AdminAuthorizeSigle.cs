/*
 * Implements IAuthorizeSigle: ClearAdmin clears the stored admin login key through
 * PermissionsAdminServices, while ClearUser has an empty body.
 */
using Lanravia.DAL;
using System.Web;
using Lanravia.Models;

namespace Lanravia.BLL
{
    /// <summary>
    /// 单点控制类，确保同时只能一个人登录
    /// </summary>
    public class AdminAuthorizeSigle : IAuthorizeSigle
    {
        public void ClearAdmin()
        {
            PermissionsAdminServices.ClearLoginKey();
        }

        public void ClearUser()
        {
        }

        
    }
}
