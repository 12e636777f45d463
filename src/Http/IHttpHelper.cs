using System.Text;
using System.Web;
using System.Net;
using System.Collections.Generic;
using log4net;
namespace Lanravia.Http
{
	/// <summary>
	/// HTTP协议接口
	/// </summary>
	public interface IHttpHelper
	{
        #region DELETE方式请求
        /// <summary>
        /// 采用DELETE请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        string Delete(string url, int timeOut = 10, Dictionary<string, string> header = null);
        /// <summary>
        /// 采用DELETE请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="cookie">cookie</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        string Delete(string url, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);
        /// <summary>
        /// 采用DELETE请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="encoding">编码</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        string Delete(string url, Encoding encoding, int timeOut = 10, Dictionary<string, string> header = null);
        /// <summary>
        /// 采用DELETE请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="encoding">编码</param>
        /// <param name="cookie">cookie</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        string Delete(string url, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);

        /// <summary>
        /// 采用DELETE请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        KeyValuePair<bool, string> DeleteWithStatus(string url, int timeOut = 10, Dictionary<string, string> header = null);

        /// <summary>
        /// 采用DELETE请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="cookie">cookie</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        KeyValuePair<bool, string> DeleteWithStatus(string url, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);

        /// <summary>
        /// 采用DELETE请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="encoding">编码</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        KeyValuePair<bool, string> DeleteWithStatus(string url, Encoding encoding, int timeOut = 10, Dictionary<string, string> header = null);

        /// <summary>
        /// 采用DELETE请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="encoding">编码</param>
        /// <param name="cookie">cookie</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        KeyValuePair<bool, string> DeleteWithStatus(string url, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);

        #endregion

		#region GET方式请求
		/// <summary>
		/// 采用GET请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		string Get(string url, int timeOut = 10, Dictionary<string, string> header = null);
		/// <summary>
		/// 采用GET请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="cookie">cookie</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		string Get(string url, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);
		/// <summary>
		/// 采用GET请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="encoding">编码</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		string Get(string url, Encoding encoding, int timeOut = 10, Dictionary<string, string> header = null);
		/// <summary>
		/// 采用GET请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="encoding">编码</param>
		/// <param name="cookie">cookie</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		string Get(string url, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);

		/// <summary>
		/// 采用GET请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		KeyValuePair<bool, string> GetWithStatus(string url, int timeOut = 10, Dictionary<string, string> header = null);

		/// <summary>
		/// 采用GET请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="cookie">cookie</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		KeyValuePair<bool, string> GetWithStatus(string url, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);

		/// <summary>
		/// 采用GET请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="encoding">编码</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		KeyValuePair<bool, string> GetWithStatus(string url, Encoding encoding, int timeOut = 10, Dictionary<string, string> header = null);

		/// <summary>
		/// 采用GET请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="encoding">编码</param>
		/// <param name="cookie">cookie</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		KeyValuePair<bool, string> GetWithStatus(string url, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);

		#endregion

		#region POST方式请求
		/// <summary>
		/// 采用POST请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		string Post(string url, byte[] paramList, int timeOut = 10, Dictionary<string, string> header = null);
        /// <summary>
        /// 采用POST请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="paramList">参数列表</param>
        /// <param name="cookie">cookie</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        string Post(string url, byte[] paramList, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);
		/// <summary>
		/// 采用POST请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="encoding">编码</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		string Post(string url, byte[] paramList, Encoding encoding, int timeOut = 10, Dictionary<string, string> header = null);
        /// <summary>
        /// 采用POST请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="paramList">参数列表</param>
        /// <param name="encoding">编码</param>
        /// <param name="cookie">cookie</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        string Post(string url, byte[] paramList, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);

		/// <summary>
		/// 采用POST请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		KeyValuePair<bool, string> PostWithStatus(string url, byte[] paramList, int timeOut = 10, Dictionary<string, string> header = null);
		/// <summary>
		/// 采用POST请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="cookie">cookie</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		KeyValuePair<bool, string> PostWithStatus(string url, byte[] paramList, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);
		/// <summary>
		/// 采用POST请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="encoding">编码</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		KeyValuePair<bool, string> PostWithStatus(string url, byte[] paramList, Encoding encoding, int timeOut = 10, Dictionary<string, string> header = null);
		/// <summary>
		/// 采用POST请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="encoding">编码</param>
		/// <param name="cookie">cookie</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		KeyValuePair<bool, string> PostWithStatus(string url, byte[] paramList, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);

        /// <summary>
        /// 采用POST请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="paramList">参数列表</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        string Post(string url, Dictionary<string, string> paramList, int timeOut = 10, Dictionary<string, string> header = null);
        /// <summary>
        /// 采用POST请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="paramList">参数列表</param>
        /// <param name="cookie">cookie</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        string Post(string url, Dictionary<string, string> paramList, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);
        /// <summary>
        /// 采用POST请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="paramList">参数列表</param>
        /// <param name="encoding">编码</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        string Post(string url, Dictionary<string, string> paramList, Encoding encoding, int timeOut = 10, Dictionary<string, string> header = null);
        /// <summary>
        /// 采用POST请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="paramList">参数列表</param>
        /// <param name="encoding">编码</param>
        /// <param name="cookie">cookie</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        string Post(string url, Dictionary<string, string> paramList, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);

        /// <summary>
        /// 采用POST请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="paramList">参数列表</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        KeyValuePair<bool, string> PostWithStatus(string url, Dictionary<string, string> paramList, int timeOut = 10, Dictionary<string, string> header = null);
        /// <summary>
        /// 采用POST请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="paramList">参数列表</param>
        /// <param name="cookie">cookie</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        KeyValuePair<bool, string> PostWithStatus(string url, Dictionary<string, string> paramList, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);
        /// <summary>
        /// 采用POST请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="paramList">参数列表</param>
        /// <param name="encoding">编码</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        KeyValuePair<bool, string> PostWithStatus(string url, Dictionary<string, string> paramList, Encoding encoding, int timeOut = 10, Dictionary<string, string> header = null);
        /// <summary>
        /// 采用POST请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="paramList">参数列表</param>
        /// <param name="encoding">编码</param>
        /// <param name="cookie">cookie</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        KeyValuePair<bool, string> PostWithStatus(string url, Dictionary<string, string> paramList, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);

		
		/// <summary>
		/// 采用POST请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		string Post(string url, string paramList, int timeOut = 10, Dictionary<string, string> header = null);
		/// <summary>
		/// 采用POST请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="cookie">cookie</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		string Post(string url, string paramList, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);
		/// <summary>
		/// 采用POST请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="encoding">编码</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		string Post(string url, string paramList, Encoding encoding, int timeOut = 10, Dictionary<string, string> header = null);
		/// <summary>
		/// 采用POST请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="encoding">编码</param>
		/// <param name="cookie">cookie</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		string Post(string url, string paramList, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);

		/// <summary>
		/// 采用POST请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		KeyValuePair<bool, string> PostWithStatus(string url, string paramList, int timeOut = 10, Dictionary<string, string> header = null);
		/// <summary>
		/// 采用POST请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="cookie">cookie</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		KeyValuePair<bool, string> PostWithStatus(string url, string paramList, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);
		/// <summary>
		/// 采用POST请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="encoding">编码</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		KeyValuePair<bool, string> PostWithStatus(string url, string paramList, Encoding encoding, int timeOut = 10, Dictionary<string, string> header = null);
		/// <summary>
		/// 采用POST请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="encoding">编码</param>
		/// <param name="cookie">cookie</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		KeyValuePair<bool, string> PostWithStatus(string url, string paramList, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);

		#endregion

		#region PUT方式请求
		/// <summary>
		/// 采用PUT请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		string Put(string url, byte[] paramList, int timeOut = 10, Dictionary<string, string> header = null);
		/// <summary>
		/// 采用PUT请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="cookie">cookie</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		string Put(string url, byte[] paramList, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);
		/// <summary>
		/// 采用PUT请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="encoding">编码</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		string Put(string url, byte[] paramList, Encoding encoding, int timeOut = 10, Dictionary<string, string> header = null);
		/// <summary>
		/// 采用PUT请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="encoding">编码</param>
		/// <param name="cookie">cookie</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		string Put(string url, byte[] paramList, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);

		/// <summary>
		/// 采用PUT请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		KeyValuePair<bool, string> PutWithStatus(string url, byte[] paramList, int timeOut = 10, Dictionary<string, string> header = null);
		/// <summary>
		/// 采用PUT请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="cookie">cookie</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		KeyValuePair<bool, string> PutWithStatus(string url, byte[] paramList, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);
		/// <summary>
		/// 采用PUT请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="encoding">编码</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		KeyValuePair<bool, string> PutWithStatus(string url, byte[] paramList, Encoding encoding, int timeOut = 10, Dictionary<string, string> header = null);
		/// <summary>
		/// 采用PUT请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="encoding">编码</param>
		/// <param name="cookie">cookie</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		KeyValuePair<bool, string> PutWithStatus(string url, byte[] paramList, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);

        /// <summary>
        /// 采用PUT请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="paramList">参数列表</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        string Put(string url, Dictionary<string, string> paramList, int timeOut = 10, Dictionary<string, string> header = null);
        /// <summary>
        /// 采用PUT请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="paramList">参数列表</param>
        /// <param name="cookie">cookie</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        string Put(string url, Dictionary<string, string> paramList, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);
        /// <summary>
        /// 采用PUT请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="paramList">参数列表</param>
        /// <param name="encoding">编码</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        string Put(string url, Dictionary<string, string> paramList, Encoding encoding, int timeOut = 10, Dictionary<string, string> header = null);
        /// <summary>
        /// 采用PUT请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="paramList">参数列表</param>
        /// <param name="encoding">编码</param>
        /// <param name="cookie">cookie</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        string Put(string url, Dictionary<string, string> paramList, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);

        /// <summary>
        /// 采用PUT请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="paramList">参数列表</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        KeyValuePair<bool, string> PutWithStatus(string url, Dictionary<string, string> paramList, int timeOut = 10, Dictionary<string, string> header = null);
        /// <summary>
        /// 采用PUT请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="paramList">参数列表</param>
        /// <param name="cookie">cookie</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        KeyValuePair<bool, string> PutWithStatus(string url, Dictionary<string, string> paramList, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);
        /// <summary>
        /// 采用PUT请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="paramList">参数列表</param>
        /// <param name="encoding">编码</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        KeyValuePair<bool, string> PutWithStatus(string url, Dictionary<string, string> paramList, Encoding encoding, int timeOut = 10, Dictionary<string, string> header = null);
        /// <summary>
        /// 采用PUT请求
        /// </summary>
        /// <param name="url">连接</param>
        /// <param name="paramList">参数列表</param>
        /// <param name="encoding">编码</param>
        /// <param name="cookie">cookie</param>
        /// <param name="header">头部</param>
        /// <param name="timeOut">超时</param>
        KeyValuePair<bool, string> PutWithStatus(string url, Dictionary<string, string> paramList, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);

		
		/// <summary>
		/// 采用PUT请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		string Put(string url, string paramList, int timeOut = 10, Dictionary<string, string> header = null);
		/// <summary>
		/// 采用PUT请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="cookie">cookie</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		string Put(string url, string paramList, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);
		/// <summary>
		/// 采用PUT请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="encoding">编码</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		string Put(string url, string paramList, Encoding encoding, int timeOut = 10, Dictionary<string, string> header = null);
		/// <summary>
		/// 采用PUT请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="encoding">编码</param>
		/// <param name="cookie">cookie</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		string Put(string url, string paramList, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);

		/// <summary>
		/// 采用PUT请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		KeyValuePair<bool, string> PutWithStatus(string url, string paramList, int timeOut = 10, Dictionary<string, string> header = null);
		/// <summary>
		/// 采用PUT请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="cookie">cookie</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		KeyValuePair<bool, string> PutWithStatus(string url, string paramList, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);
		/// <summary>
		/// 采用PUT请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="encoding">编码</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		KeyValuePair<bool, string> PutWithStatus(string url, string paramList, Encoding encoding, int timeOut = 10, Dictionary<string, string> header = null);
		/// <summary>
		/// 采用PUT请求
		/// </summary>
		/// <param name="url">连接</param>
		/// <param name="paramList">参数列表</param>
		/// <param name="encoding">编码</param>
		/// <param name="cookie">cookie</param>
		/// <param name="header">头部</param>
		/// <param name="timeOut">超时</param>
		KeyValuePair<bool, string> PutWithStatus(string url, string paramList, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie);
		#endregion
	}
}
