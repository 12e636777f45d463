/*
 * An ASP.NET VirtualPathProvider that serves .cshtml views under ~/EmbeddedViews/ from manifest
 * resources of one assembly. FileExists, GetFile and GetCacheDependency answer for those paths
 * themselves and pass every other path to the Previous provider.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Caching;
using System.Web.Hosting;

namespace Lanravia
{
    public class EmbeddedResourceVirtualPathProvider : VirtualPathProvider
    {
        private readonly Assembly _assembly;
        /// <summary>
        /// This must equal the prefix under which the assembly stores its view resources, since it
        /// replaces the EmbeddedViews segment.
        /// </summary>
        private readonly string _baseNamespace;
        private const string VIEW_EXTENSION = ".cshtml";

        public EmbeddedResourceVirtualPathProvider(Assembly assembly, string baseNamespace)
        {
            _assembly = assembly;
            _baseNamespace = baseNamespace;
        }

        /// <summary>
        /// Example: with base namespace "Lanravia.Views", "~/EmbeddedViews/Admin/Index.cshtml"
        /// becomes "EmbeddedViews.Admin.Index.cshtml", then "Lanravia.Views.Admin.Index.cshtml".
        /// </summary>
        private string GetResourceName(string virtualPath)
        {
            // 移除应用程序路径前缀，转换成资源名称格式
            string resourcePath = VirtualPathUtility.ToAppRelative(virtualPath)
                .Replace("~", "")
                .Replace("/", ".")
                .Trim('.');

            // 去掉 EmbeddedViews 前缀
            if (resourcePath.StartsWith("EmbeddedViews."))
            {
                resourcePath = resourcePath.Substring("EmbeddedViews.".Length);
            }

            return _baseNamespace + "." + resourcePath;
        }

        public override bool FileExists(string virtualPath)
        {
            if (IsEmbeddedResourcePath(virtualPath))
            {
                string resourceName = GetResourceName(virtualPath);
                // An embedded-looking path with no matching resource returns false without
                // consulting Previous. GetFile, by contrast, falls back to Previous when the
                // stream is null.
                return _assembly.GetManifestResourceInfo(resourceName) != null;
            }

            return Previous.FileExists(virtualPath);
        }

        public override VirtualFile GetFile(string virtualPath)
        {
            if (IsEmbeddedResourcePath(virtualPath))
            {
                string resourceName = GetResourceName(virtualPath);
                Stream stream = _assembly.GetManifestResourceStream(resourceName);
                if (stream != null)
                {
                    // The open resource stream is handed to the file object, and Open later
                    // returns that same stream.
                    return new EmbeddedVirtualFile(virtualPath, stream);
                }
            }

            return Previous.GetFile(virtualPath);
        }

        public override CacheDependency GetCacheDependency(string virtualPath, IEnumerable virtualPathDependencies, DateTime utcStart)
        {
            // Without a dependency, a view served from a resource is not invalidated by
            // file-system changes.
            if (IsEmbeddedResourcePath(virtualPath))
            {
                // 返回 null 表示嵌入资源不需要缓存依赖
                return null;
            }

            return Previous.GetCacheDependency(virtualPath, virtualPathDependencies, utcStart);
        }

        private bool IsEmbeddedResourcePath(string virtualPath)
        {
            string appRelativePath = VirtualPathUtility.ToAppRelative(virtualPath);
            // The checks are case-sensitive, so "~/embeddedviews/x.cshtml" or ".CSHTML" goes to
            // Previous.
            return appRelativePath.StartsWith("~/EmbeddedViews/") &&
                   appRelativePath.EndsWith(VIEW_EXTENSION);
        }

        private class EmbeddedVirtualFile : VirtualFile
        {
            private readonly Stream _stream;

            public EmbeddedVirtualFile(string virtualPath, Stream stream)
                : base(virtualPath)
            {
                _stream = stream;
            }

            /// <summary>
            /// Each call returns the stream captured at construction rather than opening a new one,
            /// so its position reflects any earlier reads.
            /// </summary>
            public override Stream Open()
            {
                return _stream;
            }
        }
    }
}
