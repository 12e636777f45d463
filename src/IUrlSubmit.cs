using System.Collections.Generic;

namespace Lanravia
{
    /// <summary>
    /// One submission mode, named by ModeName. Push, update and delete each come as a single-link
    /// overload and a list overload. Both take the same site and token, and each returns a
    /// ResultModel.
    /// </summary>
    public interface IUrlSubmit
    {
        /// <summary>
        /// 模式名称
        /// </summary>
        string ModeName { get; }

        /// <summary>
        /// 单个news提交,一般用于站点生成
        /// </summary>
        /// <param name="link"></param>
        /// <param name="site"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        ResultModel PushUrl(string link,string site,string token);

       
        /// <summary>
        /// 批量news提交，一般用于站点生成
        /// </summary>
        /// <param name="links"></param>
        /// <param name="site"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        ResultModel PushUrl(List<string> links, string site, string token);


        /// <summary>
        /// 单个更新提交,一般用于站点生成
        /// </summary>
        /// <param name="link"></param>
        /// <param name="site"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        ResultModel UpdateUrl(string link, string site, string token);

        /// <summary>
        /// 批量更新提交，一般用于站点生成
        /// </summary>
        /// <param name="links"></param>
        /// <param name="site"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        ResultModel UpdateUrl(List<string> links, string site, string token);

        /// <summary>
        /// 单个删除提交,一般用于站点生成
        /// </summary>
        /// <param name="link"></param>
        /// <param name="site"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        ResultModel DeleteUrl(string link, string site, string token);

        /// <summary>
        /// 批量删除提交，一般用于站点生成
        /// </summary>
        /// <param name="links"></param>
        /// <param name="site"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        ResultModel DeleteUrl(List<string> links, string site, string token);
    }
}
