/*
 * Reads APK metadata through ApkReader and pulls single entries out of an APK's zip archive,
 * either saving one to disk or handing back a readable stream over it. The path-based methods
 * resolve paths with FileHelper.MapPath. The stream-based ones need a seekable stream: a ZipFile
 * first reads the archive's directory, and the position is then reset to 0 so a ZipInputStream can
 * walk the entries from the start. Entry lookups lowercase only the entry name, so
 * fileResourceLocation must already be lower case to match.
 */
using System.IO;
using System.Linq;
using ApkReader;
using ICSharpCode.SharpZipLib.Zip;

namespace Lanravia
{
    public partial class ApkHelper
    {
        public static ApkInfo ReadApkFrom(string path)
        {
            // The path is mapped before the existence check, and null is returned without calling
            // ApkReader when the mapped file is absent.
            path = FileHelper.MapPath(path);
            if (!FileHelper.IsExist(path, false))
            {
                return null;
            }

            ApkReader.ApkReader reader = new ApkReader.ApkReader();
            ApkInfo info = reader.Read(path);

            return info;
        }

        public static ApkInfo ReadApkFrom(System.IO.Stream fs)
        {
            // A null stream gives null rather than reaching ApkReader.
            if (fs == null)
            {
                return null;
            }

            ApkReader.ApkReader reader = new ApkReader.ApkReader();
            ApkInfo info = reader.Read(fs);

            return info;
        }

        /// <summary>
        /// 从apk压缩包里取文件，并保存
        /// </summary>
        /// <param name="APKFilePath">apk文件</param>
        /// <param name="fileResourceLocation">图标</param>
        /// <param name="FilePathToSaveFrontName">保存图标目录</param>
        /// <returns></returns>
        public static string ExtportFileAndSave(string APKFilePath, string fileResourceLocation, string FilePathToSaveFrontName)
        {
            //防止文件重名  用-分隔的时文件路径会出问题 

            var name = "_" + NumberHelper.RndNum(1000, 9999) + "_" + fileResourceLocation.Split(System.Convert.ToChar("/")).Last();

            // The returned value is only the generated file name, not the full path. For location
            // "res/drawable/icon.png" and random number 4821 it is "_4821_icon.png", saved under
            // FilePathToSaveFrontName plus that name.
            string path = FilePathToSaveFrontName + name;

            // The archive is opened twice: s enumerates the entries, while zipFile, over a second
            // stream, supplies the matching entry's data.
            using (ZipInputStream s = new ZipInputStream(File.OpenRead(APKFilePath)))
            {
                using (FileStream fs = new FileStream(APKFilePath, FileMode.Open, FileAccess.Read))
                {
                    ZipFile zipFile = new ZipFile(fs);
                    ZipEntry fileEntry;
                    // The loop does not stop at a match, so every entry is read, and a later entry
                    // with the same lowercased name writes to the same output file again.
                    while ((fileEntry = s.GetNextEntry()) != null)
                    {
                        if (fileEntry.Name.ToLower() == fileResourceLocation)
                        {
                            //解包文件地址
                            string strDirPath = FileHelper.MapPath(path);
                            //复制压缩包文件到路径
                            FileHelper.EnsureParentDirectory(strDirPath);

                            using (Stream zipStream = zipFile.GetInputStream(fileEntry))
                            {
                                using (FileStream fsout = File.Create(strDirPath))
                                {
                                    try
                                    {
                                        zipStream.CopyTo(fsout);
                                    }
                                    catch
                                    {
                                        // A failed copy returns an empty string, but the file
                                        // already created by File.Create stays on disk.
                                        name = "";
                                    }


                                }
                            }
                        }
                    }
                }
            }
            // If no entry matches, nothing is written and the generated name is still returned.
            return name;
        }


        /// <summary>
        /// 从apk压缩包里取文件，并保存
        /// </summary>
        /// <param name="APKFile">apk文件</param>
        /// <param name="fileResourceLocation">图标</param>
        /// <param name="FilePathToSaveFrontName">保存图标目录</param>
        /// <returns></returns>
        public static string ExtportFileAndSave(System.IO.Stream APKFile, string fileResourceLocation, string FilePathToSaveFrontName)
        {
            //防止文件重名  用-分隔的时文件路径会出问题 

            var name = "_" + NumberHelper.RndNum(1000, 9999) + "_" + fileResourceLocation.Split(System.Convert.ToChar("/")).Last();

            string path = FilePathToSaveFrontName + name;

            // s keeps its default stream ownership, so disposing it at the end of this block also
            // closes APKFile.
            using (ZipInputStream s = new ZipInputStream(APKFile))
            {
                ZipFile zipFile = new ZipFile(APKFile);
                //ZipFile读目录后流停在末尾，ZipInputStream从头读
                APKFile.Position = 0;
                ZipEntry fileEntry;
                while ((fileEntry = s.GetNextEntry()) != null)
                {
                    if (fileEntry.Name.ToLower() == fileResourceLocation)
                    {
                        //解包文件地址
                        string strDirPath = FileHelper.MapPath(path);
                        //复制压缩包文件到路径
                        FileHelper.EnsureParentDirectory(strDirPath);

                        using (Stream zipStream = zipFile.GetInputStream(fileEntry))
                        {
                            using (FileStream fsout = File.Create(strDirPath))
                            {
                                try
                                {
                                    zipStream.CopyTo(fsout);
                                }
                                catch
                                {
                                    name = "";
                                }


                            }
                        }
                        //zipFile与s共用一个流，zipFile读过之后s不能再往下读
                        break;
                    }
                }
            }
            // As in the path overload, a missing entry still returns the generated name without
            // writing a file.
            return name;
        }

        /// <summary>
        /// 从apk压缩包里取文件流
        /// </summary>
        /// <param name="APKFile">apk文件</param>
        /// <param name="fileResourceLocation">图标</param>
        /// <returns></returns>
        public static System.IO.Stream ExtportFileStream(System.IO.Stream APKFile, string fileResourceLocation)
        {
            System.IO.Stream FileStream = null;
            using (ZipInputStream s = new ZipInputStream(APKFile))
            {
                //返回的文件流还要读APKFile，不随s关闭
                s.IsStreamOwner = false;
                ZipFile zipFile = new ZipFile(APKFile);
                //ZipFile读目录后流停在末尾，ZipInputStream从头读
                APKFile.Position = 0;
                ZipEntry fileEntry;
                while ((fileEntry = s.GetNextEntry()) != null)
                {
                    if (fileEntry.Name.ToLower() == fileResourceLocation)
                    {
                        // The returned stream reads entry data from APKFile through zipFile. The
                        // caller must keep APKFile open until it has finished with the returned
                        // stream, and must dispose that stream.
                        FileStream = zipFile.GetInputStream(fileEntry);
                        //zipFile与s共用一个流，zipFile读过之后s不能再往下读
                        break;
                    }
                }
            }
            // Null when no entry name matches.
            return FileStream;
        }
    }
}
