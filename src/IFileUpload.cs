using Lanravia.Enum;
using System;
using System.Collections.Generic;
using System.IO;

namespace Lanravia
{
    /// <summary>  
    /// @说畁: 上传帮助类接口 
    /// </summary>
    public interface IFileUpload
    {
        #region 上传帮助类接口
        /// <summary>
        /// Base URL that relative stored paths are resolved against.
        /// </summary>
        string GetRootUrl();
        /// <summary>  
        /// @说明: 获取文件全路径 
        /// </summary>  
        /// <param name="outFilePath">*路径</param>
        /// <returns></returns>
        string GetFileUrl(string outFilePath);

        /// <summary>
        /// Must run before the other members that depend on storage configuration.
        /// </summary>
        void Init();

        /// <summary>
        /// @说明:获取请求到js中的 a,b 
        /// 元素a表示请求参数名称,元素b表示可能请求回来的返回变量
        /// </summary>
        /// <returns></returns>
       KeyValuePair<string, string> GetValueName();

        #endregion

        /// <summary>
        /// Removes one stored file; outcome is reported in the result, not thrown.
        /// </summary>
        ResultModel Delete(string filePath);

        /// <summary>
        /// @说明:获取token结果集
        /// </summary>
        /// <param name="utype">*上传类型</param>
        /// <param name="UUID">*唯一码</param>
        /// <param name="outFilePath">*路径</param>
        ResultModel<UploadHelper.UploadTokenResult> GetUploaderToken(
            UploadType utype, string UUID, string outFilePath, string oldFileName);

        /// <summary>  
        /// @说畁: 上传文件保存到指定路径,并以Json {fileKey:path} 格式返回 
        ///   
        /// @描述:jquery.uploader控件插件用到上传编辑器
        /// </summary>  
        [Obsolete("", false)]
        ResultModel JqueryUploaderUpload(UploadType utype, string outFilePath,
            string oldFileName, Stream postedStream);

        /// <summary>  
        /// @说畁: Kindeditor编辑器专用上传编译器 
        ///  
        /// @描述: 上传成功后,成功后kindeditor返回的错误必须为0,否则会发生错误 
        /// </summary>  
        ResultModel KindeditorUpload(UploadType utype, string outFilePath, Stream postedStream);

        /// <summary>  
        /// @说畁: KindEditor插件专用文件或目录列表 
        ///    
        /// <param name="rootUrl">kindeditor编辑器的根</param>
        /// @返回值: jsonObject对象  
        /// </summary>  
        /// <param name="utype">*类型编码</param>
        /// <param name="path">*请求的目录</param>
        /// <param name="order">*排序方式</param>
        ResultModel KindeditorFileList(UploadType utype, string rootUrl, string path, string order);

        /// <summary>
        /// Pages through storage: marker resumes after the previous page, limit caps results
        /// (default 1000).
        /// </summary>
        ResultModel GetFileList(long ossStorageMonitorId, string prefix, string marker, int limit = 1000);
    }
}
