/*
 * Maps site-relative paths such as "~/upload/a.png" to physical paths under the application root,
 * and wraps file and directory operations around that mapping. Nearly every public method first
 * passes its input through MapPath, which leaves already-physical paths unchanged, so the methods
 * can call one another with mapped or unmapped paths alike. Most operations catch every exception
 * and report it as false, zero, an empty string or null instead of throwing. Directory walks for
 * size, tree listing, copying, moving and clearing recurse depth-first through GetFileSystemInfos.
 * FileHelperInfo pairs each entry with its depth for the list-shaped tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;

namespace Lanravia
{
    /// <summary>
    /// 文件管理模型
    /// </summary>
    public class FileHelperInfo
    {

        /// <summary>
        /// 层级
        /// </summary>
        private int _Level;

        /// <summary>
        /// 层级
        /// </summary>
        public int Level { get { return _Level; } set { _Level = value; } }

        /// <summary>
        /// 文件及文件夹信息
        /// </summary>
        private System.IO.FileSystemInfo _File;

        /// <summary>
        /// 文件及文件夹信息
        /// </summary>
        public System.IO.FileSystemInfo File { get { return _File; } set { _File = value; } }

    }

    /// <summary>
    /// 常用类
    /// </summary>
    public class FileHelper
    {
        /// <summary>
        /// Gets the character used to separate directories in a path.
        /// </summary>
        public static string DirectorySeparatorChar { get { return System.IO.Path.DirectorySeparatorChar + ""; } }

        /// <summary>
        /// 获取当前网站物理根路径
        /// </summary>
        private static string _ContentRootPath { get { return !string.IsNullOrWhiteSpace(System.Web.HttpRuntime.AppDomainAppPath) ? System.Web.HttpRuntime.AppDomainAppPath : (AppDomain.CurrentDomain != null ? AppDomain.CurrentDomain.BaseDirectory : DirectorySeparatorChar); } }

        /// <summary>
        /// 将绝对虚拟路径映射到具体目录上
        /// </summary>
        /// <param name="path">绝对虚拟路径</param>
        public static string MapPath(string path)
        {
            // A null or blank path becomes empty, so it maps to the content root itself instead of
            // reaching IsAbsolute as null.
            if (string.IsNullOrWhiteSpace(path))
                path = "";
            // Physical paths come back untouched, which is why a path can be mapped more than
            // once. IsAbsolute means a ':' after the first character on Windows. Elsewhere it
            // means a backslash after the first character, or a prefix of the content root plus
            // '/'. So on non-Windows systems a path such as /etc/x outside the root is treated as
            // virtual and placed under the root.
            if (!IsAbsolute(path))
            {
                return System.IO.Path.Combine(_ContentRootPath, path.TrimStart('~', '/').Replace("/", DirectorySeparatorChar));
            }
            return path;
        }
        /// <summary>
        /// 将绝对虚拟路径映射到wwwroot的具体目录上
        /// </summary>
        public static string WwwrootMapPath(string path)
        {
            // Gives the same result as MapPath; no separate wwwroot folder is added to the path.
            return MapPath(path);
        }

        /// <summary>
        /// 将两个url组合
        /// </summary>
        /// <param name="path1">url1</param>
        /// <param name="path2">url2</param>
        public static string Combine(string path1, string path2)
        {
            // Path.Combine returns path2 alone when path2 is rooted, discarding path1.
            return System.IO.Path.Combine(path1, path2);
        }
        /// <summary>
        /// 判断是否为本地硬盘绝对路径
        /// </summary>
        /// <param name="path">当前路径</param>
        public static bool IsAbsolute(string path)
        {
            // 非 Windows：已映射的路径以站点根目录开头
            if (System.IO.Path.VolumeSeparatorChar != ':')
                return path.IndexOf('\\') > 0 || path.StartsWith(_ContentRootPath.TrimEnd('/') + "/");
            else
                return path.IndexOf(System.IO.Path.VolumeSeparatorChar) > 0;
        }

        /// <summary>
        /// 判断是否为虚拟路径且文件或目录是否存在
        /// </summary>
        /// <param name="path">当前路径(绝对虚拟路径或绝对本地硬盘路径)</param>
        /// <param name="isDirectory">是否为目录(防止文件和目录同名的情况)</param>
        public static bool IsExist(string path, bool isDirectory = false)
        {
            // isDirectory picks the check. File.Exists is false for a directory and
            // Directory.Exists is false for a file, so a file and a directory with the same name
            // are told apart.
            if (!isDirectory)
                return File.Exists(MapPath(path));
            else
                return Directory.Exists(MapPath(path));
        }
        /// <summary>
        /// 判断目录是否是空目录
        /// </summary>
        /// <param name="path">绝对虚拟路径</param>
        public static bool IsEmptyDirectory(string path)
        {
            // Nothing here catches, so a missing directory makes GetFiles throw to the caller. The
            // second MapPath call acts on the same input and gives the same path.
            return Directory.GetFiles(MapPath(path)).Length == 0 && Directory.GetDirectories(MapPath(path)).Length == 0;
        }

        /// <summary>
        /// 获取文件所在目录
        /// </summary>
        /// <param name="path">绝对虚拟路径</param>
        public static string GetDirectoryName(string path)
        {
            // Returns the physical parent folder; for example "~/a/b.txt" gives the root followed
            // by "a".
            return System.IO.Path.GetDirectoryName(MapPath(path));
        }

        /// <summary>
        /// 确保父目录存在
        /// </summary>
        /// <param name="path">绝对虚拟路径</param>
        public static void EnsureParentDirectory(string path)
        {
            string parentDirectory = GetDirectoryName(path);
            // Directory.CreateDirectory also builds any missing ancestors, so one call covers a
            // deep path.
            if (!Directory.Exists(parentDirectory))
            {
                Directory.CreateDirectory(parentDirectory);
            }
        }

        /// <summary>
        /// 获取所在文件名
        /// </summary>
        /// <param name="path">绝对虚拟路径</param>
        public static string GetFileName(string path)
        {
            return System.IO.Path.GetFileName(MapPath(path));
        }
        /// <summary>
        /// 获取所在文件名（排除后缀名）
        /// </summary>
        /// <param name="path">绝对虚拟路径</param>
        public static string GetFileNameWithOutExtension(string path)
        {
            // Only the last extension is removed, so "a.tar.gz" gives "a.tar".
            return System.IO.Path.GetFileNameWithoutExtension(MapPath(path));
        }
        /// <summary>
        /// 获取文件后缀名（带点）
        /// </summary>
        /// <param name="path">绝对虚拟路径</param>
        public static string GetFileExtension(string path)
        {
            // Null is treated as an empty path, which falls through to the last branch and returns
            // an empty extension.
            if (path == null)
                path = "";
            //去?号后
            if (path.IndexOf('?') > -1)
                path = path.Remove(path.IndexOf('?'));

            // The query string has already been cut at the first '?'. Site paths starting with '/'
            // and physical paths go through Path.GetExtension; any other string takes the text
            // from its last '.' onward. Example: "img/a.tar.gz?v=1" becomes "img/a.tar.gz", which
            // has no leading '/' and no drive colon, so the result is ".gz".
            if (path.StartsWith("/") || IsAbsolute(path))
            {
                return System.IO.Path.GetExtension(MapPath(path));
            }
            else
            {
                if (path.IndexOf('.') > -1)
                    return path.Substring(path.LastIndexOf('.'));
                else
                    return "";
            }
        }

        /// <summary>
        /// 获得文件大小
        /// </summary>
        /// <param name="bytes">文件大小</param>
        /// <returns></returns>
        public static string GetSizeDisplayName(long bytes)
        {
            // The thresholds are powers of 1024 (1073741824 = 1024^3, 1048576 = 1024^2). The
            // largest unit that fits is used, rounded to two decimals, with the decimal separator
            // of the current culture. Example: 1048576 gives "1MB" and 1536 gives "1.5KB".
            // Anything under 1024, negatives included, is shown as Bytes.
            if (bytes >= 1073741824)
            {
                return string.Format("{0}GB", decimal.Round((decimal)bytes / 1073741824, 2));
            }
            if (bytes >= 1048576)
            {
                return string.Format("{0}MB", decimal.Round((decimal)bytes / 1048576, 2));
            }
            if (bytes >= 1024)
            {
                return string.Format("{0}KB", decimal.Round((decimal)bytes / 1024, 2));
            }
            return string.Format("{0}Bytes", bytes);
        }

        /// <summary>
        /// 获取目录文件大小
        /// </summary>
        /// <param name="dirPath">目录地址</param>
        /// <returns>文件大小</returns>
        public static long GetDirectoryLength(string dirPath)
        {
            long fileSize = 0;
            // As in the other methods here, a failure while mapping is swallowed and the raw path
            // is used as given.
            try
            {
                dirPath = MapPath(dirPath);
            }
            catch { }
            try
            {
                // A missing directory counts as 0 bytes rather than an error.
                if (!Directory.Exists(dirPath))
                    fileSize = 0;
                else
                {
                    DirectoryInfo di = new DirectoryInfo(dirPath);
                    // Only this folder's own files are summed here; subfolders are added by the
                    // recursion below.
                    foreach (FileInfo fi in di.GetFiles())
                        fileSize += fi.Length;
                    DirectoryInfo[] dis = di.GetDirectories();
                    // Each recursive call has its own catch, so an unreadable subfolder adds 0
                    // while its siblings are still counted.
                    if (dis.Length > 0)
                        for (int i = 0; i < dis.Length; i++)
                            fileSize += GetDirectoryLength(dis[i].FullName);
                }
            }
            catch
            {
                // An exception at this level, such as failing to list this folder, discards the
                // sum gathered so far and reports 0.
                fileSize = 0;
            }
            return fileSize;
        }

        /// <summary>
        /// 获取文件大小
        /// </summary>
        /// <param name="dirPath">文件地址</param>
        /// <returns>文件大小</returns>
        public static long GetFileLength(string dirPath)
        {
            long fileSize = 0;
            try
            {
                dirPath = MapPath(dirPath);
            }
            catch { }
            try
            {
                // FileInfo can be built for a file that does not exist, but reading Length then
                // throws, and the catch turns that into 0.
                FileInfo fi = new FileInfo(dirPath);
                fileSize = fi.Length;
            }
            catch
            {
                fileSize = 0;
            }
            return fileSize;
        }

        /// <summary>
        /// 文件夹文件信息
        /// </summary>
        /// <param name="filePath">文件路径</param>
        public static FileInfo GetFileAttibe(string filePath)
        {
            try
            {
                filePath = MapPath(filePath);
            }
            catch { }
            try
            {
                // A FileInfo is returned even for a missing file, so callers check Exists. Null
                // comes back only when the constructor throws, for example on an invalid path.
                return new System.IO.FileInfo(filePath);
            }
            catch { return null; }
        }

        /// <summary>
        /// 获取文件单条信息列字符串
        /// </summary>
        /// <param name="theDir">DirectoryInfo</param>
        /// <param name="nLevel">层级</param>
        /// <param name="Rn">字符串</param>
        public static string FileTreeString(System.IO.DirectoryInfo theDir, int nLevel = 0, string Rn = "")
        {
            // Entries are visited in the order GetFileSystemInfos returns them. Each folder's
            // subtree is written right after the folder's own line, by passing the accumulated Rn
            // into the recursive call and taking it back.
            System.IO.FileSystemInfo[] smBuf = theDir.GetFileSystemInfos();
            if (smBuf != null)
            {
                foreach (System.IO.FileSystemInfo fiTemp in smBuf)
                {
                    if (fiTemp is System.IO.FileInfo)
                    {
                        // At depth 0 a file gets an extra "│&nbsp;" bar before its branch and a
                        // folder does not; at depth n both get n bars. Example at depth 2:
                        // "│&nbsp;│&nbsp;├&nbsp;a.txt <br />".
                        if (nLevel == 0)
                        {
                            Rn += "│&nbsp;├&nbsp;";
                        }
                        else
                        {
                            string level = "";
                            for (int i = 1; i <= nLevel; i++)
                            {
                                level += "│&nbsp;";
                            }
                            Rn += level + "├&nbsp;";
                        }
                        Rn += fiTemp.Name.ToString() + " <br />";
                    }
                    else
                    {
                        if (nLevel == 0)
                        {
                            Rn += "├&nbsp;";
                        }
                        else
                        {
                            string level = "";
                            for (int i = 1; i <= nLevel; i++)
                            {
                                level += "│&nbsp;";
                            }
                            Rn += level + "├&nbsp;";
                        }
                        // Folder names are bold so they stand out from files at the same depth.
                        Rn += "<b>" + fiTemp.Name.ToString() + "</b><br />";
                        Rn = FileTreeString(fiTemp as System.IO.DirectoryInfo, nLevel + 1, Rn);
                    }
                }
            }
            return Rn;
        }
        /// <summary>
        /// 获取目录及文件单条信息
        /// </summary>
        /// <param name="Path">DirectoryInfo</param>
        public static string FileTreeString(string Path)
        {
            string Rn = "";
            try
            {
                Path = MapPath(Path);
            }
            catch
            {

            }
            try
            {
                // This overload of the walk has no catch of its own, so any exception anywhere in
                // it ends up here. That includes a missing root or an unreadable subfolder. The
                // whole tree is then dropped and an empty string is returned.
                Rn = FileTreeString(new System.IO.DirectoryInfo(Path), 0, Rn);
            }
            catch
            {
                Rn = "";
            }
            return Rn;
        }

        /// <summary>
        /// 获取文件单条信息列表
        /// </summary>
        /// <param name="theDir">DirectoryInfo</param>
        /// <param name="nLevel">层级</param>
        /// <param name="listfile">结果</param>
        public static IList<FileHelperInfo> FileTreeList(System.IO.DirectoryInfo theDir, int nLevel = 0, IList<FileHelperInfo> listfile = null)
        {
            // Callers normally pass null. One list is then created and threaded through every
            // recursive call, so all levels end up in one flat list.
            if (listfile == null)
                listfile = new List<FileHelperInfo>();
            System.IO.FileSystemInfo[] smBuf = theDir.GetFileSystemInfos();
            if (smBuf != null)
            {
                foreach (System.IO.FileSystemInfo fiTemp in smBuf)
                {
                    if (fiTemp is System.IO.FileInfo)
                    {
                        var file = new FileHelperInfo();
                        file.File = fiTemp;
                        file.Level = nLevel;
                        listfile.Add(file);
                    }
                    else
                    {
                        var dir = new FileHelperInfo();
                        dir.File = fiTemp;
                        dir.Level = nLevel;
                        listfile.Add(dir);
                        // A folder is added before its contents, so the list is in pre-order and a
                        // folder's children follow it with Level one higher.
                        listfile = FileTreeList(fiTemp as System.IO.DirectoryInfo, nLevel + 1, listfile);
                    }
                }
            }
            return listfile;
        }
        /// <summary>
        /// 获取目录及文件单条信息列表
        /// </summary>
        /// <param name="Path">DirectoryInfo</param>
        public static IList<FileHelperInfo> FileTreeList(string Path)
        {
            IList<FileHelperInfo> listfile = null;
            try
            {
                Path = MapPath(Path);
            }
            catch
            {

            }
            try
            {
                listfile = FileTreeList(new System.IO.DirectoryInfo(Path), 0, listfile);
            }
            catch
            {
                // Unlike the string version, a failure gives null rather than an empty list, so
                // callers must check for null.
                listfile = null;
            }
            return listfile;
        }

        /// <summary>
        /// 创建目录
        /// </summary>
        /// <param name="FolderPath">绝对虚拟路径</param>
        public static bool CreateFolder(string FolderPath)
        {
            // Returns true when the folder already exists. CreateDirectory also creates any
            // missing parent folders.
            bool Result = true;
            //判断目录是否存在
            try
            {
                FolderPath = MapPath(FolderPath);
            }
            catch
            {

            }
            try
            {
                if (!Directory.Exists(FolderPath))
                {
                    Directory.CreateDirectory(FolderPath);
                }
            }
            catch
            {
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// 写入数据
        /// </summary>
        /// <param name="FilePath">文件路径绝对虚拟路径地址</param>
        /// <param name="data">写入数据</param>
        /// <param name="encoding">编码</param>
        /// <param name="IsCover">是否覆盖</param>
        public static bool CreateFile(string FilePath, string data, Encoding encoding, bool IsCover = true)
        {
            bool Result = true;
            try
            {
                FilePath = MapPath(FilePath);
            }
            catch
            {

            }
            try
            {
                // FilePath is already physical here, so the MapPath inside GetDirectoryName
                // returns it as it is.
                var MapFilePath = GetDirectoryName(FilePath);
                if (!Directory.Exists(MapFilePath))
                {
                    CreateFolder(MapFilePath);
                }
                // With IsCover true the file's content is replaced. With false the data is
                // appended, and the file is created if missing. Any failure to write, including a
                // parent folder that could not be created, returns false.
                if (IsCover)
                    File.WriteAllText(FilePath, data, encoding);
                else
                    File.AppendAllText(FilePath, data, encoding);
            }
            catch
            {
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// 追加输入（必须不能覆盖）
        /// </summary>
        /// <param name="FilePath">文件路径绝对虚拟路径地址</param>
        /// <param name="data">写入数据</param>
        /// <param name="encoding">编码</param>
        public static bool Append(string FilePath, string data, Encoding encoding)
        {
            return CreateFile(FilePath, data, encoding, false);
        }



        /// <summary>
        /// 创建路径
        /// </summary>
        /// <param name="path">虚拟绝对路径</param>
        /// <param name="isDirectory">是否为目录</param>
        public static bool CreatePath(string path, bool isDirectory = false)
        {
            bool Result = true;
            try
            {
                // A file or folder that already exists is left alone and reports true.
                if (!IsExist(path, isDirectory))
                {
                    if (isDirectory)
                    {
                        Result = CreateFolder(MapPath(path));
                    }
                    else
                    {
                        // Appending an empty string creates the file without touching any content
                        // it may already have.
                        Result = CreateFile(MapPath(path), "", Encoding.UTF8, false);
                    }
                }
            }
            catch
            {
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="Path">绝对虚拟路径</param>
        public static bool DeleteFile(string Path)
        {
            bool Result = true;
            try
            {
                Path = MapPath(Path);
            }
            catch
            {

            }
            try
            {
                // A missing file is not an error; the method returns true.
                if (IsExist(Path))
                {
                    File.Delete(Path);
                }
            }
            catch
            {
                Result = false;
            }
            return Result;
        }
        /// <summary>
        /// 删除目录
        /// </summary>
        /// <param name="FolderPathName">绝对虚拟路径目录</param>
        /// <param name="isDelChild">是否删除下属内容</param>
        public static bool DeleteFolder(string FolderPathName, bool isDelChild = true)
        {
            bool Result = true;
            try
            {
                FolderPathName = MapPath(FolderPathName);
            }
            catch
            {

            }
            try
            {
                if (Directory.Exists(FolderPathName))
                {
                    // With isDelChild false, Directory.Delete throws on a folder that is not
                    // empty, and that becomes false.
                    Directory.Delete(FolderPathName, isDelChild);
                }
            }
            catch
            {
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// 删除路径
        /// </summary>
        /// <param name="path">虚拟绝对路径</param>
        /// <param name="isDirectory">是否为目录</param>
        public static bool DeletePath(string path, bool isDirectory = false)
        {
            bool Result = true;
            try
            {
                if (IsExist(path, isDirectory))
                {
                    if (isDirectory)
                    {
                        // This Directory.Delete is not recursive, so only an empty folder can be
                        // removed; anything else returns false.
                        Directory.Delete(MapPath(path));
                    }
                    else
                    {
                        File.Delete(MapPath(path));
                    }
                }
            }
            catch
            {
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// 清空目录
        /// </summary>
        /// <param name="FolderPathName">绝对虚拟路径目录</param>
        /// <param name="isDeleteSelf">是否删除目录本身</param>
        public static bool ClearDirectory(string FolderPathName, bool isDeleteSelf = false)
        {
            bool Result = true;
            try
            {
                FolderPathName = MapPath(FolderPathName);
            }
            catch
            {

            }
            try
            {
                DirectoryInfo DirInfo = new DirectoryInfo(FolderPathName);
                // A missing folder is left alone and reports true.
                if (DirInfo.Exists)
                {
                    FileSystemInfo[] fileinfo = DirInfo.GetFileSystemInfos();
                    if (fileinfo != null)
                    {
                        foreach (FileSystemInfo fileSystem in fileinfo)
                        {
                            if (fileSystem is System.IO.FileInfo)
                            {
                                fileSystem.Delete();
                            }
                            else
                            {
                                // Subfolders are removed recursively with all their content.
                                System.IO.Directory.Delete(fileSystem.FullName, true);
                            }
                        }
                    }
                    if (isDeleteSelf)
                    {
                        // The folder is empty by now, so the non-recursive delete can remove it;
                        // its own result is not used here.
                        DeleteFolder(FolderPathName, false);
                    }
                }
            }
            catch
            {
                Result = false;
            }
            return Result;
        }


        /// <summary>
        /// 复制文件
        /// </summary>
        /// <param name="OrignFile">复制文件，绝对虚拟路径</param>
        /// <param name="NewPath">复制新路经，绝对虚拟路径</param>
        /// <param name="isCover">是否覆盖</param>
        public static bool CopyFile(string OrignFile, string NewPath, bool isCover = true)
        {
            bool Result = true;
            try
            {
                OrignFile = MapPath(OrignFile);
            }
            catch
            {

            }
            try
            {
                NewPath = MapPath(NewPath);
            }
            catch
            {

            }
            try
            {
                // File.Copy does not create the destination folder, so that folder must already
                // exist. With isCover false, an existing destination makes the copy throw and
                // return false.
                File.Copy(OrignFile, NewPath, isCover);
            }
            catch
            {
                Result = false;
            }
            return Result;
        }


        /// <summary>
        /// 复制网络文件，绝对虚拟路径
        /// </summary>
        /// <param name="OrignFile">复制网络文件，绝对虚拟路径</param>
        /// <param name="NewPath">复制新路经，绝对虚拟路径</param>
        /// <param name="isCover">是否覆盖</param>
        public static bool DownCopyFile(string OrignFile, string NewPath, bool isCover = true, bool isDel = false)
        {
            bool Result = true;

            // A path starting with "/" is a site file: it is copied, then the source is deleted
            // when isDel is set. A failed delete is ignored and still reports success.
            if (OrignFile.StartsWith("/"))
            {
                try
                {
                    OrignFile = MapPath(OrignFile);
                    NewPath = MapPath(NewPath);
                    // GetDirectoryName of NewPath is the destination folder, and CreatePath with
                    // isDirectory true creates it if it is missing.
                    CreatePath(GetDirectoryName(NewPath), true);
                    File.Copy(OrignFile, NewPath, isCover);
                    try
                    {
                        if (isDel)
                            File.Delete(OrignFile);
                    }
                    catch
                    {
                    }
                }
                catch
                {
                    Result = false;
                }
            }
            else
            {
                using (System.Net.WebClient MyWebClient = new System.Net.WebClient())
                {
                    // Any string that does not start with '/' is handed to WebClient as a URL and
                    // downloaded completely into memory before anything is written.
                    Byte[] pageData = MyWebClient.DownloadData(OrignFile);
                    try
                    {
                        NewPath = MapPath(NewPath);
                        CreatePath(GetDirectoryName(NewPath), true);
                        using (MemoryStream memoryStream = new MemoryStream(pageData))
                        {
                            // FileMode.Create creates the file or truncates an existing one before
                            // the downloaded bytes are copied in.
                            using (System.IO.FileStream fs = new System.IO.FileStream(NewPath, System.IO.FileMode.Create))
                            {
                                memoryStream.CopyTo(fs);
                            }
                        }
                    }
                    catch
                    {
                        Result = false;
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// 复制文件夹（及文件夹下所有子文件夹和文件）
        /// </summary>
        /// <param name="srcPath">复制的原目标目录，绝对虚拟路径</param>
        /// <param name="aimPath">复制到的目标目录，绝对虚拟路径</param>
        /// <param name="isCover">是否覆盖</param>
        public static bool CopyFolder(string srcPath, string aimPath, bool isCover = true)
        {
            bool Result = true;
            try
            {
                srcPath = MapPath(srcPath);
            }
            catch
            {

            }
            try
            {
                aimPath = MapPath(aimPath);
            }
            catch
            {

            }
            try
            {
                var srcPathName = srcPath;
                // A trailing separator is trimmed so that the last segment is the folder's own
                // name.
                if (srcPathName.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    srcPathName = srcPathName.TrimEnd(System.IO.Path.DirectorySeparatorChar);
                }

                // With no separator left there is no folder name to take, so the contents are
                // copied straight into aimPath.
                if (srcPathName.IndexOf(System.IO.Path.DirectorySeparatorChar) == -1)
                {
                    Result = CopyChildFolder(srcPath, aimPath, isCover);
                }
                else
                {
                    //获取目录的名称
                    srcPathName = srcPathName.Substring(srcPathName.LastIndexOf(System.IO.Path.DirectorySeparatorChar.ToString())).Replace(System.IO.Path.DirectorySeparatorChar.ToString(), string.Empty);

                    // Everything after the last separator in srcPathName, the source folder's own
                    // name, becomes a new level under the target. Example: srcPath C:\site\img\
                    // and aimPath C:\bak give the name img and the target C:\bak\img\.
                    if (!aimPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                    {
                        aimPath = aimPath + System.IO.Path.DirectorySeparatorChar;
                    }
                    if (srcPathName != "")
                    {
                        aimPath = aimPath + srcPathName + System.IO.Path.DirectorySeparatorChar;
                    }
                    if (!System.IO.Directory.Exists(aimPath))
                    {
                        System.IO.Directory.CreateDirectory(aimPath);
                    }
                    System.IO.DirectoryInfo theDir = new System.IO.DirectoryInfo(srcPath);
                    System.IO.FileSystemInfo[] fileinfo = theDir.GetFileSystemInfos();
                    if (fileinfo != null)
                    {
                        // A failing file copy throws into the outer catch and skips the remaining
                        // entries. A failing subfolder only marks Result false, and the loop goes
                        // on.
                        foreach (System.IO.FileSystemInfo fileSysInfo in fileinfo)
                        {
                            if (fileSysInfo is System.IO.FileInfo)
                            {
                                File.Copy(fileSysInfo.FullName, aimPath + fileSysInfo.Name, isCover);
                            }
                            else
                            {
                                if (!CopyChildFolder(fileSysInfo.FullName, aimPath + fileSysInfo.Name, isCover))
                                    Result = false;
                            }
                        }
                    }
                }
            }
            catch
            {
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// 复制子文件夹
        /// </summary>
        /// <param name="srcPath">复制的原目标目录，绝对虚拟路径</param>
        /// <param name="aimPath">复制到的目标目录，绝对虚拟路径</param>
        /// <param name="isCover">是否覆盖</param>
        public static bool CopyChildFolder(string srcPath, string aimPath, bool isCover = true)
        {
            bool Result = true;
            try
            {
                srcPath = MapPath(srcPath);
            }
            catch
            {

            }
            try
            {
                aimPath = MapPath(aimPath);
            }
            catch
            {

            }
            try
            {
                // A trailing separator is added so that entry names can be appended directly.
                if (!aimPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    aimPath = aimPath + System.IO.Path.DirectorySeparatorChar;
                }
                if (!System.IO.Directory.Exists(aimPath))
                {
                    System.IO.Directory.CreateDirectory(aimPath);
                }
                // Only the contents of srcPath are copied, not the folder itself. Subfolders
                // recurse with their names appended to aimPath.
                System.IO.DirectoryInfo theDir = new System.IO.DirectoryInfo(srcPath);
                System.IO.FileSystemInfo[] fileinfo = theDir.GetFileSystemInfos();
                if (fileinfo != null)
                {
                    foreach (System.IO.FileSystemInfo fileSysInfo in fileinfo)
                    {
                        if (fileSysInfo is System.IO.FileInfo)
                        {
                            System.IO.File.Copy(fileSysInfo.FullName, aimPath + fileSysInfo.Name, isCover);
                        }
                        else
                        {
                            // A file error ends this level through the catch, while a failed
                            // subfolder only sets Result false, so the other entries are still
                            // copied.
                            if (!CopyChildFolder(fileSysInfo.FullName, aimPath + fileSysInfo.Name, isCover))
                                Result = false;
                        }
                    }
                }
            }
            catch
            {
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// 移动文件
        /// </summary>
        /// <param name="OrignFile">移动文件，绝对虚拟路径</param>
        /// <param name="NewFile">移动新路经，绝对虚拟路径</param>
        /// <param name="isCover">是否覆盖</param>
        public static bool MoveFile(string OrignFile, string NewFile, bool isCover = true)
        {
            bool Result = true;
            try
            {
                OrignFile = MapPath(OrignFile);
            }
            catch
            {

            }
            try
            {
                NewFile = MapPath(NewFile);
            }
            catch
            {

            }
            try
            {
                // Paths that differ only in letter case count as the same file, and the call is
                // then a no-op that returns true.
                if (OrignFile.ToLower() != NewFile.ToLower())
                {
                    // The destination's parent folder is created first, because CopyFile does not
                    // create it.
                    System.IO.DirectoryInfo objFileInfo = Directory.GetParent(NewFile);
                    if (!objFileInfo.Exists)
                        objFileInfo.Create();
                    if (CopyFile(OrignFile, NewFile, isCover))
                    {
                        // The source is deleted only after a successful copy. If that delete
                        // throws, the catch returns false and the copy remains in place.
                        File.Delete(OrignFile);
                    }
                    else
                    {
                        Result = false;
                    }
                }
            }
            catch
            {
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// 移动文件夹
        /// </summary>
        /// <param name="OrignPath">移动的原目标目录，绝对虚拟路径</param>
        /// <param name="NewPath">移动到的目标目录，绝对虚拟路径</param>
        /// <param name="isCover">是否覆盖</param>
        public static bool MoveFolder(string OrignPath, string NewPath, bool isCover = true)
        {
            bool Result = true;
            try
            {
                OrignPath = MapPath(OrignPath);
            }
            catch
            {

            }
            try
            {
                NewPath = MapPath(NewPath);
            }
            catch
            {

            }
            try
            {
                var srcName = OrignPath;
                if (srcName.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    srcName = srcName.TrimEnd(System.IO.Path.DirectorySeparatorChar);
                }

                // As in CopyFolder, the source folder's last segment is added under NewPath; for
                // example, moving C:\site\img into C:\bak fills C:\bak\img\.
                if (srcName.IndexOf(System.IO.Path.DirectorySeparatorChar) == -1)
                {
                    Result = MoveChildFolder(OrignPath, NewPath, isCover);
                }
                else
                {
                    //获取目录的名称
                    srcName = srcName.Substring(srcName.LastIndexOf(System.IO.Path.DirectorySeparatorChar.ToString())).Replace(System.IO.Path.DirectorySeparatorChar.ToString(), string.Empty);

                    if (!NewPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                    {
                        NewPath = NewPath + System.IO.Path.DirectorySeparatorChar;
                    }
                    if (srcName != "")
                    {
                        NewPath = NewPath + srcName + System.IO.Path.DirectorySeparatorChar;
                    }
                    if (!System.IO.Directory.Exists(NewPath))
                    {
                        Directory.CreateDirectory(NewPath);
                    }
                    // The move is a copy of the contents followed by a recursive delete of the
                    // source, both done in MoveChildFolder.
                    Result = MoveChildFolder(OrignPath, NewPath, isCover);
                }
            }
            catch
            {
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// 移动子文件夹
        /// </summary>
        /// <param name="OrignPath">移动的子目标目录，绝对虚拟路径</param>
        /// <param name="NewPath">移动到的子目标目录，绝对虚拟路径</param>
        /// <param name="isCover">是否覆盖</param>
        public static bool MoveChildFolder(string OrignPath, string NewPath, bool isCover = true)
        {
            bool Result = true;
            try
            {
                OrignPath = MapPath(OrignPath);
            }
            catch
            {

            }
            try
            {
                NewPath = MapPath(NewPath);
            }
            catch
            {

            }
            try
            {
                if (!Directory.Exists(NewPath))
                {
                    Directory.CreateDirectory(NewPath);
                }
                // CopyChildFolder returns true only when no entry at any depth failed. Only then
                // is the source tree deleted; a partial copy leaves the source in place and
                // returns false.
                if (CopyChildFolder(OrignPath, NewPath, isCover))
                {
                    DeleteFolder(OrignPath, true);
                }
                else
                {
                    Result = false;
                }
            }
            catch
            {
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// 输出文件内容
        /// </summary>
        /// <param name="FolderPath">文件夹物理路径或相对路径</param>
        /// <param name="Filename">文件名称</param>
        public static string ReadFile(string FolderPath, string Filename)
        {
            // Reads with UTF-8.
            return ReadFile(FolderPath, Filename, Encoding.UTF8);
        }
        /// <summary>
        /// 输出文件内容
        /// </summary>
        /// <param name="FolderPath">文件夹物理路径或相对路径</param>
        /// <param name="Filename">文件名称</param>
        public static string ReadFile(string FolderPath, string Filename, Encoding enc)
        {
            try
            {
                // This overload maps through the current request's Server.MapPath rather than this
                // class's MapPath. If that throws, for example when there is no current request,
                // FolderPath is used unchanged.
                FolderPath = HttpContext.Current.Server.MapPath(FolderPath);
            }
            catch
            {

            }
            try
            {
                if (!FolderPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    FolderPath = FolderPath + System.IO.Path.DirectorySeparatorChar;
                }
                // An empty file name, a missing file and a read error all return an empty string,
                // so the result cannot tell an empty file from a failure.
                if (!string.IsNullOrEmpty(Filename))
                {
                    FolderPath += Filename;
                    if (System.IO.File.Exists(FolderPath))
                        return System.IO.File.ReadAllText(FolderPath, enc);
                    else
                        return "";
                }
                else
                    return "";
            }
            catch
            {

                return "";
            }
        }

    }
}
