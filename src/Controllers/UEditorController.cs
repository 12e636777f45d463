/*
 * Serves the back end of the UEditor rich-text editor. One route returns the stored template list
 * as a JavaScript assignment. The other takes an action name and, always through UploadHelper
 * except for config, returns a UEditorConfig snapshot, uploads an image, scrawl, video or file,
 * lists stored images or files, or fetches a remote image. Each upload action goes one of two
 * ways: if the request carries a non-empty JSON "files" list, an upload token is requested;
 * otherwise the posted file is stored directly. ConstructHttpPostedFile wraps decoded scrawl bytes
 * in an HttpPostedFile through reflection so that a scrawl takes the same path as a form upload,
 * and GetAllowExts turns extension strings into the dotted arrays the config exposes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Lanravia.Models;
using Newtonsoft.Json;
using Lanravia.BLL;
using System.Web.Http;
using Lanravia.Enum;
using System.IO;
using Newtonsoft.Json.Serialization;

namespace Lanravia.Controllers
{
    /// <summary>
    /// UEditor控件后台处理
    /// </summary>
    public class UEditorController:MyApiController
    {
        #region 读取UEditor模板设置
        /// <summary>
        /// GET and POST on a .js route let the template dialog load this response as an ordinary
        /// script file.
        /// </summary>
        [HttpPost]
        [HttpGet]
        [Route("Scripts/Js/UEditor/dialogs/template/config.js")]
        /// <summary>
        /// UEditor模板插件后台处理
        /// </summary>
        [ApiAdminValidate("", IsHasPermissions = false)]
        [ActionName("检查UEditor配置")]
        public IHttpActionResult TemplateConfig()
        {
            // Template records come from KindTemplateManager with Status and sortTime selectors; a
            // null list gives an empty templates array rather than an error.
            var list = KindTemplateManager.GetAllList(0, p => p.Status, p => p.sortTime, true);
            List<UEditorTemplateConfigModel> templates = new List<UEditorTemplateConfigModel>();

            if (list != null)
            {
                foreach (var r in list)
                {
                    // preHtml is an iframe pointing at a per-record preview page, so record ID 12
                    // previews .../kindtemplate/Template_12.html; title and html are copied
                    // straight from the record.
                    templates.Add(new UEditorTemplateConfigModel()
                    {
                        preHtml = "<iframe frameborder=\"0\" style=\"width:100%;height:100%;background-color:#FFF;\" src=\"/Scripts/js/kindeditor/plugins/template/html/kindtemplate/Template_" + r.ID + ".html\"></iframe>",
                        title = r.Title,
                        html = r.Html
                    });
                }
            }
            // The reply is raw script text, "var templates =[...];", with status 200 and no
            // ResultModel wrapper, which is what a script tag expects.
            return new System.Web.Http.Results.ResponseMessageResult(new System.Net.Http.HttpResponseMessage(System.Net.HttpStatusCode.OK)
            {
                Content = new System.Net.Http.StringContent("var templates =" + templates.Lanravia_ToJsonString() + ";")
            });
        }
        #endregion
        #region 写入编辑器上传处理
        /// <summary>
        /// Carries the same ActionName as TemplateConfig; the two are told apart by their routes.
        /// </summary>
        [HttpPost]
        [HttpGet]
        [ApiAdminValidate("", IsHasPermissions = false)]
        [Route("Scripts/js/UEditor/config")]
        /// <summary>
        /// UEditor处理控制器
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        [ActionName("检查UEditor配置")]
        public ResultModel UEditor(string action)
        {
            // This default result survives only for "config" and unknown actions; every other case
            // replaces it.
            ResultModel result = new ResultModel("UEditor");
            // lang defaults to 0 and is used both in token requests and in the final Set.
            long lang = PostHelper.GetLong("lang", 0);
            string files = PostHelper.Get("files");
            // fileModel stays null when "files" is blank, which sends every upload case down the
            // direct-store branch.
            IList<UploadHelper.TokenFromUploadFile> fileModel = null;
            if (!string.IsNullOrWhiteSpace(files))
            {
                fileModel = JsonHelper.StringToJson<IList<UploadHelper.TokenFromUploadFile>>(files);
            }
            // The case strings must match the *ActionName fields of UEditorConfig, because the
            // editor sends back whatever action name the config gave it.
            switch (action)
            {
                case "config":
                    // A new config is built per request, so its field initializers re-read the
                    // upload settings, size limits and extensions each time.
                    UEditorConfig config = new UEditorConfig();
                    result.Set(true, 0, "参数获取成功！", config, false);
                    break;
                case "uploadimage":
                    // HttpFileCollection returns null for a missing "upfile" part; that null is
                    // handed to KindeditorUpload unchanged.
                    var imghttpPostedFile = HttpContext.Current.Request.Files["upfile"];
                    // A non-empty descriptor list takes priority, and any posted file is then
                    // ignored.
                    if (fileModel != null && fileModel.Any())
                    {
                        result = UploadHelper.GetUploadToken(new UploadHelper.GetUploadTokenModel()
                        {
                            lang = lang,
                            uploadtype = UploadType.image,
                            files = fileModel
                        });
                    }
                    else
                    {
                        result = UploadHelper.KindeditorUpload(UploadType.image, imghttpPostedFile);
                    }
                    break;
                case "uploadscrawl":
                    // A scrawl arrives as base64 text in the form field "upfile", not as a file
                    // part. It is decoded before the branch is chosen, so invalid base64 throws
                    // FormatException even on the token path, while an empty field gives a
                    // zero-byte scrawl.png.
                    var scrawlhttpPostedFile = ConstructHttpPostedFile(Convert.FromBase64String(PostHelper.Get("upfile", "")), "scrawl.png", "image/png");
                    if (fileModel != null && fileModel.Any())
                    {
                        result = UploadHelper.GetUploadToken(new UploadHelper.GetUploadTokenModel()
                        {
                            lang = lang,
                            uploadtype = UploadType.image,
                            files = fileModel
                        });
                    }
                    else
                    {
                        result = UploadHelper.KindeditorUpload(UploadType.image, scrawlhttpPostedFile);
                    }
                    break;
                case "uploadvideo":
                    // Video uses UploadType.media, the same type behind videoMaxSize and
                    // videoAllowFiles.
                    var vedioFile = HttpContext.Current.Request.Files["upfile"];
                    if (fileModel != null && fileModel.Any())
                    {
                        result = UploadHelper.GetUploadToken(new UploadHelper.GetUploadTokenModel()
                        {
                            lang = lang,
                            uploadtype = UploadType.media,
                            files = fileModel
                        });
                    }
                    else
                    {
                        result = UploadHelper.KindeditorUpload(UploadType.media, vedioFile);
                    }
                    break;
                case "uploadfile":
                    // Generic files use UploadType.file, which matches fileMaxSize and
                    // fileAllowFiles.
                    var httpPostedFile = HttpContext.Current.Request.Files["upfile"];
                    if (fileModel != null && fileModel.Any())
                    {
                        result = UploadHelper.GetUploadToken(new UploadHelper.GetUploadTokenModel()
                        {
                            lang = lang,
                            uploadtype = UploadType.file,
                            files = fileModel
                        });
                    }
                    else
                    {
                        result = UploadHelper.KindeditorUpload(UploadType.file, httpPostedFile);
                    }

                    break;
                case "listimage":
                    // Listing reads path and order from the query string through GetHelper, not
                    // from the post body.
                    result = UploadHelper.KindeditorFileList(UploadType.image,
                        GetHelper.Get("path"),
                        GetHelper.Get("order"));
                    break;
                case "listfile":
                    result = UploadHelper.KindeditorFileList(UploadType.file,
                        GetHelper.Get("path"),
                        GetHelper.Get("order"));
                    break;
                case "catchimage":
                    // There is no file object here; the source URLs come from the "source" field,
                    // which is the same name as catcherFieldName.
                    result = UploadHelper.KindeditorUpload(UploadType.imageremote, null, PostHelper.Get("source", ""));
                    break;
                default:
                    // A null or unrecognised action returns code 1010.
                    result.Set(false, 1010, "参数丢失！");
                    break;
            }
            // Every case leaves through Set(lang), so the language is applied to the result in one
            // place.
            return result.Set(lang);
        }

        #region HttpPostedFile构造

        /// <summary>
        /// HttpPostedFile构造方法
        /// </summary>
        /// <param name="data">文件数据</param> 
        /// <param name="filename">文件名</param>
        /// <param name="contentType">文件类型</param>
        /// <returns></returns>
        public static HttpPostedFile ConstructHttpPostedFile(byte[] data, String filename, String contentType)
        {
            // The assembly is reached through the public HttpPostedFileBase so that the internal
            // System.Web types can be looked up by name.
            var assembly = typeof(System.Web.HttpPostedFileBase).Assembly;

            // Assembly.GetType returns null when a name is absent, and that null selects the
            // fallback branch below.
            var httpRawUploadedContent = assembly.GetType("System.Web.HttpRawUploadedContent");
            var inputStream = assembly.GetType("System.Web.HttpInputStream");
            // Mono 的 System.Web 没有这两个类型，它的 HttpPostedFile 构造为 (name, contentType, stream, offset, length)
            if (httpRawUploadedContent == null)
            {
                // In this branch the stream covers the whole array, from offset 0 to data.Length.
                return (HttpPostedFile)typeof(HttpPostedFile).GetConstructor(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new Type[] { typeof(string), typeof(string), typeof(Stream), typeof(long), typeof(long) }, null).Invoke(new Object[] { filename, contentType, new MemoryStream(data), 0L, (long)data.Length });
            }

            // This is the two-int constructor of the raw content buffer; both arguments are given
            // data.Length below.
            var rawUploadedContentConstructor = httpRawUploadedContent.GetConstructor(
               System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance,
               null,
               new Type[] { typeof(int), typeof(int) },
               null);

            // AddBytes copies bytes into the buffer, and DoneAddingBytes closes it; both must run
            // before any stream is built over the buffer.
            var addBytes = httpRawUploadedContent.GetMethod(
               "AddBytes",
               System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

            var doneAddingBytes = httpRawUploadedContent.GetMethod(
               "DoneAddingBytes",
               System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

            // HttpInputStream takes the buffer plus an offset and a length.
            var inputStreamConstructor = inputStream.GetConstructor(
               System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance,
               null,
               new Type[] { httpRawUploadedContent, typeof(int), typeof(int) },
               null);

            // For a 1024-byte scrawl, both ints are 1024.
            var rawUploadedContent = rawUploadedContentConstructor.Invoke(new Object[] { data.Length, data.Length });
            // The whole array is added in one call, starting at offset 0.
            addBytes.Invoke(rawUploadedContent, new Object[] { data, 0, data.Length });
            doneAddingBytes.Invoke(rawUploadedContent, null);

            // The stream spans offset 0 to data.Length, so the file exposes exactly the decoded
            // bytes.
            var stream = (Stream)inputStreamConstructor.Invoke(new Object[] { rawUploadedContent, 0, data.Length });

            var paramTypes = new Type[] { typeof(string), typeof(string), inputStream };

            var ctorParams = new Object[] { filename, contentType, stream };

            // HttpPostedFile has a non-public (string, string, HttpInputStream) constructor; if
            // GetConstructor finds no match it returns null, and the Invoke call then throws.
            var ctor = typeof(HttpPostedFile).GetConstructor(
               System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance,
               null,
               paramTypes,
               null);


            return (HttpPostedFile)ctor.Invoke(ctorParams);

        }

        #endregion
        #region 获取允许的文件后缀

        /// <summary>
        /// Splits on ';', '*', '.' and ',' and keeps only non-blank pieces, so "*.jpg;*.png"
        /// becomes [".jpg", ".png"]. A null input throws.
        /// </summary>
        public static string[] GetAllowExts(string str)
        {
            List<string> allowExt = new List<string>();
            // The separators produce empty pieces between "*" and "."; the blank check below drops
            // them.
            string[] exts = str.Split(';', '*', '.', ',');
            foreach (var r in exts)
            {
                if (!string.IsNullOrWhiteSpace(r))
                {
                    // Each piece is trimmed and then given a leading dot, so " gif " becomes
                    // ".gif".
                    allowExt.Add("." + r.Trim());
                }
            }
            return allowExt.ToArray();
        }
        #endregion
        #endregion

        #region 模板配置输出

        /// <summary>
        /// Lowercase property names for the objects serialized into the script's templates array.
        /// </summary>
        public class UEditorTemplateConfigModel
        {
            public string title { get; set; }
            public string preHtml { get; set; }
            public string html { get; set; }
        }
        #endregion

        #region UEditor配置
        /// <summary>
        /// UEditor配置类
        /// </summary>
        public class UEditorConfig
        {
            /// <summary>
            /// Compression is off, so imageCompressBorder is sent but has no effect while this
            /// stays false.
            /// </summary>
            public bool imageCompressEnable = false;
            /// <summary>
            /// 是否使用后端上传
            /// </summary>
            public bool serverUploadEnable = UploadConfigManager.GetConfigByCache().IsUseServerUpload;


            /* 上传图片配置项 */
            public string imageActionName = "uploadimage"; /* 执行上传图片的action名称 */
            public string imageFieldName = "upfile"; /* 提交的图片表单名称 */
            /// <summary>
            /// Each size limit comes from UploadHelper for its own UploadType and is in bytes.
            /// </summary>
            public long imageMaxSize = UploadHelper.GetMaxSize(UploadType.image); /* 上传大小限制，单位B */
            /// <summary>
            /// Allowed extensions go through GetAllowExts, which gives them the dotted form.
            /// </summary>
            public string[] imageAllowFiles = GetAllowExts(UploadHelper.GetUploadExts(UploadType.image)); /* 上传图片格式显示 */
            public int imageCompressBorder = 1600; /* 图片压缩最长边限制 */
            public string imageInsertAlign = "center"; /* 插入的图片浮动方式 */
            public string imageUrlPrefix = ""; /* 图片访问路径前缀 */
            /// <summary>
            /// The {…} placeholders are listed in the comments that follow this line.
            /// </summary>
            public string imagePathFormat = "UpLoadFiles/image/{yyyy}{mm}{dd}/{yyyy}{mm}{dd}{hh}{ii}{ss}_{rand:4}"; /* 上传保存路径,可以自定义保存路径和文件名格式 */
            /* {filename} 会替换成原文件名,配置这项需要注意中文乱码问题 */
            /* {rand:6} 会替换成随机数,后面的数字是随机数的位数 */
            /* {time} 会替换成时间戳 */
            /* {yyyy} 会替换成四位年份 */
            /* {yy} 会替换成两位年份 */
            /* {mm} 会替换成两位月份 */
            /* {dd} 会替换成两位日期 */
            /* {hh} 会替换成两位小时 */
            /* {ii} 会替换成两位分钟 */
            /* {ss} 会替换成两位秒 */
            /* 非法字符 \ : * ? " < > | */
            /* 具请体看线上文档: fex.baidu.com/ueditor/#use-format_upload_filename */

            /* 涂鸦图片上传配置项 */
            public string scrawlActionName = "uploadscrawl"; /* 执行上传涂鸦的action名称 */
            public string scrawlFieldName = "upfile"; /* 提交的图片表单名称 */
            public string scrawlPathFormat = "UpLoadFiles/image/{yyyy}{mm}{dd}/{yyyy}{mm}{dd}{hh}{ii}{ss}_{rand:4}"; /* 上传保存路径,可以自定义保存路径和文件名格式 */
            /// <summary>
            /// A scrawl shares the image size limit because it is stored as an image.
            /// </summary>
            public long scrawlMaxSize = UploadHelper.GetMaxSize(UploadType.image); /* 上传大小限制，单位B */
            public string scrawlUrlPrefix = ""; /* 图片访问路径前缀 */
            public string scrawlInsertAlign = "center";

            /* 截图工具上传 */
            public string snapscreenActionName = "uploadimage"; /* 执行上传截图的action名称 */
            /// <summary>
            /// Screenshots use the "uploadimage" action name, so they go through the image case.
            /// </summary>
            public string snapscreenPathFormat = "UpLoadFiles/image/{yyyy}{mm}{dd}/{yyyy}{mm}{dd}{hh}{ii}{ss}_{rand:4}"; /* 上传保存路径,可以自定义保存路径和文件名格式 */
            public string snapscreenUrlPrefix = ""; /* 图片访问路径前缀 */
            public string snapscreenInsertAlign = "center"; /* 插入的图片浮动方式 */

            /* 抓取远程图片配置 */
            public string[] catcherLocalDomain = { "", "127.0.0.1", "localhost", UploadHelper.FileUpload.GetRootUrl() };
            /// <summary>
            /// This must equal the "catchimage" case string.
            /// </summary>
            public string catcherActionName = "catchimage"; /* 执行抓取远程图片的action名称 */
            public string catcherFieldName = "source"; /* 提交的图片列表表单名称 */
            public string catcherPathFormat = "UpLoadFiles/image/{yyyy}{mm}{dd}/{yyyy}{mm}{dd}{hh}{ii}{ss}_{rand:4}"; /* 上传保存路径,可以自定义保存路径和文件名格式 */
            public string catcherUrlPrefix = ""; /* 图片访问路径前缀 */
            public long catcherMaxSize = UploadHelper.GetMaxSize(UploadType.image); /* 上传大小限制，单位B */
            /// <summary>
            /// Fetched remote images are held to the image extension list.
            /// </summary>
            public string[] catcherAllowFiles = GetAllowExts(UploadHelper.GetUploadExts(UploadType.image)); /* 抓取图片格式显示 */

            /* 上传视频配置 */
            public string videoActionName = "uploadvideo"; /* 执行上传视频的action名称 */
            public string videoFieldName = "upfile"; /* 提交的视频表单名称 */
            /// <summary>
            /// Videos go under UpLoadFiles/media, matching the media upload type.
            /// </summary>
            public string videoPathFormat = "UpLoadFiles/media/{yyyy}{mm}{dd}/{yyyy}{mm}{dd}{hh}{ii}{ss}_{rand:4}"; /* 上传保存路径,可以自定义保存路径和文件名格式 */
            public string videoUrlPrefix = ""; /* 视频访问路径前缀 */
            public long videoMaxSize = UploadHelper.GetMaxSize(UploadType.media); /* 上传大小限制，单位B */
            public string[] videoAllowFiles = GetAllowExts(UploadHelper.GetUploadExts(UploadType.media));/* 上传视频格式显示 */

            /* 上传文件配置 */
            public string fileActionName = "uploadfile"; /* 执行上传文件的action名称 */
            public string fileFieldName = "upfile"; /* 提交的文件表单名称 */
            /// <summary>
            /// Files go under UpLoadFiles/file.
            /// </summary>
            public string filePathFormat = "UpLoadFiles/file/{yyyy}{mm}{dd}/{yyyy}{mm}{dd}{hh}{ii}{ss}_{rand:4}"; /* 上传保存路径,可以自定义保存路径和文件名格式 */
            public string fileUrlPrefix = ""; /* 文件访问路径前缀 */
            public long fileMaxSize = UploadHelper.GetMaxSize(UploadType.file); /* 上传大小限制，单位B */
            public string[] fileAllowFiles = GetAllowExts(UploadHelper.GetUploadExts(UploadType.file));/* 上传文件格式显示 */

            /* 列出指定目录下的图片 */
            public string imageManagerActionName = "listimage"; /* 执行图片管理的action名称 */
            /// <summary>
            /// The image manager lists UpLoadFiles/image, 20 entries per request.
            /// </summary>
            public string imageManagerListPath = "UpLoadFiles/image"; /* 指定要列出图片的目录 */
            public int imageManagerListSize = 20; /* 每次列出文件数量 */
            public string imageManagerUrlPrefix = ""; /* 图片访问路径前缀 */
            /// <summary>
            /// Unlike the other image settings, images inserted from the manager use "none" rather
            /// than "center".
            /// </summary>
            public string imageManagerInsertAlign = "none"; /* 插入的图片浮动方式 */
            public string[] imageManagerAllowFiles = GetAllowExts(UploadHelper.GetUploadExts(UploadType.image)); /* 列出的文件类型 */

            /* 列出指定目录下的文件 */
            public string fileManagerActionName = "listfile"; /* 执行文件管理的action名称 */
            /// <summary>
            /// The file manager lists UpLoadFiles/file, 20 entries per request, filtered by the
            /// file extension list.
            /// </summary>
            public string fileManagerListPath = "UpLoadFiles/file"; /* 指定要列出文件的目录 */
            public string fileManagerUrlPrefix = ""; /* 文件访问路径前缀 */
            public int fileManagerListSize = 20; /* 每次列出文件数量 */
            public string[] fileManagerAllowFiles = GetAllowExts(UploadHelper.GetUploadExts(UploadType.file)); /* 列出的文件类型 */
        }


        #endregion

    }
}
