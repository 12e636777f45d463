/*
 * Gathers the string conversions used across the app: named code pages, URL and HTML escaping, MD5
 * digests, DES encryption, HMAC-SHA1 signatures and Base64. Each method wraps one .NET API and
 * fixes its defaults, chiefly the text encoding and the hex letter case. Error handling differs
 * per method. The MD5 string helpers return "0" on failure, the file and stream hashes and
 * DesDecode return an empty string, and the Base64 helpers let framework exceptions through.
 */
using System;
using System.Linq;
using System.Web;
using System.Text;
using System.Linq.Expressions;

namespace Lanravia
{
    /// <summary>
    /// 字符串编码工具类
    /// </summary>
    public partial class EncodingHelper
    {
        /// <summary>
        /// 得到GB2312编码
        /// </summary>
        /// <returns></returns>
        public static Encoding GetGb2312()
        {
            // Encoding.GetEncoding throws ArgumentException when the platform has no encoding by
            // this name; the same holds for the two getters below.
            return Encoding.GetEncoding("GB2312");
        }

        public static Encoding GetWindows1252()
        {
            return Encoding.GetEncoding("Windows-1252");
        }

        /// <summary>
        /// 日语编码
        /// </summary>
        /// <returns></returns>
        public static Encoding GetShiftJIS()
        {
            return Encoding.GetEncoding("Shift-JIS");
        }

        #region URL 编码与解码

        /// <summary>
        /// url解码(默认编码)
        /// </summary>
        /// <param name="str">需要解码的字符串</param>
        /// <returns></returns>
        public static string UrlDecode(string str)
        {
            // WebUtility decodes as UTF-8 and turns '+' into a space; use the overload taking an
            // Encoding for other code pages.
            str = System.Net.WebUtility.UrlDecode(str);
            return str;
        }

        /// <summary>
        /// url解码
        /// </summary>
        /// <param name="str">需要解码的字符串</param>
        /// <param name="e">编码</param>
        /// <returns></returns>
        public static string UrlDecode(string str, Encoding e)
        {
            str = HttpUtility.UrlDecode(str, e);
            return str;
        }

        /// <summary>
        /// Url编码(默认编码)，（同Server.UrlEncode）
        /// </summary>
        /// <param name="str">需要编码的字符串</param>
        /// <returns></returns>
        public static string UrlEncode(string str)
        {
            // WebUtility encodes as UTF-8 and writes a space as '+', not %20.
            str = System.Net.WebUtility.UrlEncode(str);
            return str;
        }

        /// <summary>
        /// Url编码(指定编码)，（同Server.UrlEncode）
        /// </summary>
        /// <param name="str">需要编码的字符串</param>
        /// <param name="e">编码</param>
        /// <returns></returns>
        public static string UrlEncode(string str, Encoding e)
        {
            // The escaped bytes come from e, so the same text gives different escapes under UTF-8
            // and GB2312.
            str = System.Web.HttpUtility.UrlEncode(str, e);
            return str;
        }

        /// <summary>
        /// 转换成Url大写编码
        /// </summary>
        /// <param name="str">需要转换的字符串</param>
        /// <returns></returns>
        public static string UrlEncodeUpper(string str)
        {
            // Each character is encoded on its own. It is kept as is when encoding leaves it
            // unchanged; otherwise its escape is uppercased. For "a b/" this gives "a+b%2F". Null
            // or empty input returns an empty string.
            StringBuilder sb = new StringBuilder();

            if (!string.IsNullOrEmpty(str))
            {
                foreach (var item in str)
                {
                    if (EncodingHelper.UrlEncode(item.ToString()) != item.ToString())
                    {
                        sb.Append(EncodingHelper.UrlEncode(item.ToString()).ToUpper());
                    }
                    else
                    {
                        sb.Append(item);
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 简单处理编码
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string UrlHtmlDecode(string str)
        {
            // Null becomes an empty string and outer whitespace is trimmed. Only %22 and %27 are
            // turned back into quotes, so this undoes UrlHtmlEncode apart from the trim.
            str = (str ?? "").Trim();

            str = str.Replace("%22", "\"");
            str = str.Replace("%27", "'");

            return str;
        }

        /// <summary>
        /// 简单处理编码
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string UrlHtmlEncode(string str)
        {
            str = (str ?? "").Trim();

            str = str.Replace("\"", "%22");
            str = str.Replace("'", "%27");

            return str;
        }

        /// <summary>
        /// 加密用户后台登录密码
        /// </summary>
        /// <param name="pass"></param>
        /// <returns></returns>
        public static string EncodeAdminPass(string pass)
        {
            // Same result as GetMd5: the 32 uppercase hex characters of the UTF-8 MD5 digest.
            return GetMd5(pass);
        }
        #endregion

        #region MD5,数据摘要加密,不可逆
        /// <summary>
        /// 计算字符串的MD5值
        /// </summary>
        /// <param name="source"> 字符串</param>
        /// <returns>数据摘要加密值</returns>
        public static string GetMd5(string source)
        {
            string result = "";
            try
            {
                using (System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider())
                {
                    // BitConverter gives dash-separated uppercase pairs such as "AB-CD-...".
                    // Removing the dashes leaves 32 hex characters. A null source throws inside
                    // the try and yields "0".
                    result = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(source))).Replace("-", "");
                }
            }
            catch (Exception)
            {
                result = "0";
            }
            return result;
        }
        /// <summary>
        /// 计算字符串的MD5值
        /// </summary>
        /// <param name="source">待加密的字符串</param>
        /// <param name="encoding">编码格式</param>
        /// <returns>字符串的MD5值</returns>
        public static string GetMd5(string source, Encoding encoding)
        {
            string result = "";
            try
            {
                var md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                // Same as GetMd5 but with the caller's encoding; a null encoding also yields "0".
                result = BitConverter.ToString(md5.ComputeHash(encoding.GetBytes(source))).Replace("-", "");
            }
            catch (Exception)
            {
                result = "0";
            }
            return result;
        }

        /// <summary>
        /// 计算字符串的MD5值，并截取16位
        /// </summary>
        /// <param name="source">字符串</param>
        /// <returns>数据摘要加密值</returns>
        public static string GetMd5Length16(string source)
        {
            string result = "";
            try
            {
                using (System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider())
                {
                    // Takes bytes 4 to 11 of the 16-byte digest, so the result equals characters 8
                    // to 23 of the 32-character GetMd5 output.
                    result = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(source)), 4, 8).Replace("-", "");
                }
            }
            catch (Exception)
            {
                result = "0";
            }
            return result;
        }
        #endregion

        #region DES,数据加密标准,可逆

        /// <summary>
        /// DES,数据加密标准;加密
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key">祕钥，与编码有关，默认8位数字，字母，符号</param>
        /// <param name="iv"></param>
        /// <returns></returns>
        public static string DesEncode(string data, string key, string iv)
        {
            //返回结果
            string ret = "";

            using (var p_des_service_ = new System.Security.Cryptography.DESCryptoServiceProvider())
            {
                int length_ = 8;
                // The key has a fixed alphabet appended and is cut to its first 8 ASCII bytes, the
                // DES key size. So "k1" becomes "k1abcdef", a 12-character key keeps only its
                // first 8, and non-ASCII characters turn into '?'. The IV is built the same way on
                // the next line.
                byte[] key_bytes_ = System.Text.Encoding.ASCII.GetBytes(key + "abcdefghijklmnopqrstuvwxyz0123456789").Take(length_).ToArray();
                byte[] iv_bytes_ = System.Text.Encoding.ASCII.GetBytes(iv + "abcdefghijklmnopqrstuvwxyz0123456789").Take(length_).ToArray();

                using (System.IO.MemoryStream strm_ = new System.IO.MemoryStream())
                {
                    using (var crypto_stream_ = new System.Security.Cryptography.CryptoStream(
                        strm_, p_des_service_.CreateEncryptor(
                            key_bytes_, iv_bytes_),
                        System.Security.Cryptography.CryptoStreamMode.Write))
                    {
                        // StreamWriter writes UTF-8 without a byte order mark, which matches the
                        // StreamReader in DesDecode. Null data writes nothing, so only a padding
                        // block is encrypted.
                        using (var writer = new System.IO.StreamWriter(crypto_stream_))
                        {
                            writer.Write(data);
                            writer.Flush();
                            // FlushFinalBlock pads and writes the last block. The buffer must be
                            // read here, inside the using blocks, because disposing the
                            // CryptoStream also closes strm_.
                            crypto_stream_.FlushFinalBlock();
                            writer.Flush();
                            // GetBuffer returns the whole backing array, so the length limits the
                            // Base64 to the bytes actually written.
                            ret = Convert.ToBase64String(strm_.GetBuffer(), 0, (int)strm_.Length);
                        }
                    }
                }
            }

            return ret;
        }
        /// <summary>
        /// DES,数据加密标准;解密
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key">祕钥，与编码有关，默认8位数字，字母，符号</param>
        /// <param name="iv"></param>
        /// <returns></returns>
        public static string DesDecode(string data, string key, string iv)
        {
            string ret = "";
            //如果 content 不是 base64 编码的 encoding会抛出异常
            try
            {
                // string.Format with no arguments leaves Base64 text unchanged. Any failure here
                // or below, such as bad Base64 or a wrong key that breaks the padding, returns an
                // empty string.
                var enc_bytes = System.Convert.FromBase64String(string.Format(data));
                using (var p_des_service_ = new System.Security.Cryptography.DESCryptoServiceProvider())
                {
                    int length_ = 8;
                    byte[] key_bytes_ = System.Text.Encoding.ASCII.GetBytes(key + "abcdefghijklmnopqrstuvwxyz0123456789").Take(length_).ToArray();
                    byte[] iv_bytes_ = System.Text.Encoding.ASCII.GetBytes(iv + "abcdefghijklmnopqrstuvwxyz0123456789").Take(length_).ToArray();

                    using (System.IO.MemoryStream strm_ = new System.IO.MemoryStream(enc_bytes))
                    {
                        using (var crypto_stream_ = new System.Security.Cryptography.CryptoStream(
                            strm_, p_des_service_.CreateDecryptor(
                                key_bytes_, iv_bytes_),
                            System.Security.Cryptography.CryptoStreamMode.Read))
                        {
                            using (var reader = new System.IO.StreamReader(crypto_stream_))
                            {
                                ret = reader.ReadToEnd();
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                ret = "";
            }
            return ret;
        }

        /// <summary>
        /// 加密数据，加密方式DES。
        /// </summary>
        /// <remarks>des 网络密钥8位</remarks>
        public static string DesEncode(string str, string key)
        {
            // The key doubles as the IV, so both are padded from the same string.
            return DesEncode(str, key, key);
        }

        /// <summary>
        /// 解密数据，加密方式DES。
        /// </summary>
        /// <remarks>des 网络密钥8位</remarks>
        public static string DesDecode(string str, string key)
        {
            return DesDecode(str, key, key);
        }
        #endregion

        #region hmama-sha1加密

        public static string HmacSha1Sign(string text, string key)
        {
            System.Text.Encoding encoding = System.Text.Encoding.UTF8;
            byte[] textBytes = encoding.GetBytes(text);
            byte[] keyBytes = encoding.GetBytes(key);
            string result = "";
            using (System.Security.Cryptography.HMACSHA1 hmacsha1 = new System.Security.Cryptography.HMACSHA1(keyBytes))
            {
                // The CryptoStream writes into Stream.Null because only the HMAC transform's hash
                // is needed, not its output.
                using (System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(System.IO.Stream.Null,
                       hmacsha1, System.Security.Cryptography.CryptoStreamMode.Write))
                {
                    cs.Write(textBytes, 0, textBytes.Length);
                    // Close pushes the written text through the HMAC and finalizes it, which is
                    // what makes Hash available. The result is the 20-byte digest as 28 Base64
                    // characters.
                    cs.Close();
                    result = Convert.ToBase64String(hmacsha1.Hash);
                }
            }
            return result;
        }
        #endregion


        #region MD5效验码

        /// <summary>
        /// 得到文件的md5效验码
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetMD5Hash(string fileName)
        {
            try
            {
                string strResult = "";
                // FileShare.ReadWrite lets the file be hashed while other handles are writing to
                // it; any error gives an empty string.
                using (System.IO.FileStream file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                {
                    strResult = GetMD5Hash(file);
                    file.Close();
                }
                return strResult;
            }
            catch
            {
                return "";
            }
        }


        /// <summary>
        /// 得到文件流的md5效验码
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static string GetMD5Hash(System.IO.Stream file)
        {
            try
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                System.Security.Cryptography.MD5CryptoServiceProvider provider = new System.Security.Cryptography.MD5CryptoServiceProvider();
                // Hashes from the stream's current position to its end.
                byte[] buffer = provider.ComputeHash(file);
                for (int n = 0; n <= buffer.Length - 1; n++)
                {
                    // "x2" gives lowercase hex, unlike the uppercase GetMd5 helpers, so results
                    // from the two should only be compared case-insensitively.
                    builder.Append(buffer[n].ToString("x2"));
                }
                return builder.ToString();
            }
            catch
            {
                return "";
            }
        }
        #endregion

        #region base64编码

        /// <summary>
        /// 将图片文件（本地图片和远程图片）转换成base64编码
        /// </summary>
        /// <param name="Imagefilename"></param>
        /// <returns></returns>
        public static string ImageToBase64(string Imagefilename)
        {
            string base64Str = "";
            //图片是网址
            if (Imagefilename.StartsWith("http"))
            {
                // Any name starting with "http", case-sensitively, counts as remote, including
                // https. Download errors are not caught here, and the data URI always says
                // image/png whatever the real format is.
                using (System.Net.WebClient mywebclient = new System.Net.WebClient())
                {
                    byte[] bt = mywebclient.DownloadData(Imagefilename);

                    base64Str = "data:image/png;base64," + System.Convert.ToBase64String(bt);
                }
            }
            else
            {
                try
                {
                    // Local files go through MapPath. Any failure while loading or converting
                    // leaves the result empty.
                    Imagefilename = FileHelper.MapPath(Imagefilename);
                    base64Str = System.Drawing.Image.FromFile(Imagefilename).Lanravia_ToBase64();
                }
                catch
                { }

            }

            return base64Str;

        }

        /// <summary>
        /// using System.Convert
        /// </summary>
        public static string EncodeBase64Byte(byte[] data)
        {
            var base64 = System.Convert.ToBase64String(data);
            return base64;
        }

        /// <summary>
        /// Base64编码
        /// </summary>
        /// <param name="SourceString"></param>
        public static string EncodeBase64(string SourceString, Encoding Ens)
        {
            // There are no null checks, so a null string or encoding throws.
            return System.Convert.ToBase64String(Ens.GetBytes(SourceString));
        }


        /// <summary>
        /// Base64编码 using UTF8
        /// </summary>
        /// <param name="SourceString"></param>
        public static string EncodeBase64(string SourceString)
        {
            return EncodeBase64(SourceString, Encoding.UTF8);
        }

        public static byte[] DecodeBase64Byte(string SourceString)
        {
            return System.Convert.FromBase64String(SourceString);
        }

        /// <summary>
        /// Base64解码
        /// </summary>
        /// <param name="SourceString"></param>
        public static string DecodeBase64(string SourceString, Encoding Ens)
        {
            // Invalid Base64 throws FormatException; unlike DesDecode, there is no fallback.
            byte[] b = System.Convert.FromBase64String(SourceString);
            //创建编码并使用编码方式转换
            return Ens.GetString(b);
        }

        /// <summary>
        /// Base64解码 using UTF8
        /// </summary>
        /// <param name="SourceString"></param>
        public static string DecodeBase64(string SourceString)
        {
            return DecodeBase64(SourceString, Encoding.UTF8);
        }
        #endregion


        #region Html、Js编码
        public static string HtmlDecode(string str)
        {
            // Null, empty or whitespace-only input is returned unchanged, so null stays null;
            // HtmlEncode below follows the same rule.
            if (!String.IsNullOrWhiteSpace(str))
            {
                str = System.Net.WebUtility.HtmlDecode(str);
            }
            return str;
        }

        public static string HtmlEncode(string str)
        {
            if (!String.IsNullOrWhiteSpace(str))
            {
                str = System.Net.WebUtility.HtmlEncode(str);
            }
            return str;
        }


        public static string ControlEncode(string str)
        {
            if (!String.IsNullOrWhiteSpace(str))
            {
                // Only double quotes are replaced: a"b becomes a&quot;b, while &, < and > pass
                // through unchanged.
                str = str.Replace("\"", "&quot;");
            }
            return str;
        }

        /// <summary>
        /// Javascript转义
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string JsEscape(string str)
        {
            // Null throws ArgumentNullException here, whereas JsUnEscape maps null to an empty
            // string. A space becomes %20.
            return Uri.EscapeDataString(str);
        }
        /// <summary>
        /// jsEscape返回的字符串还原
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string JsUnEscape(string str)
        {
            return Uri.UnescapeDataString(str ?? "");
        }

        /// <summary>
        /// jsEscape返回的字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string GetJsUseValue(string str)
        {
            // Null becomes the bare JavaScript literal null, not a string.
            if (str == null)
            {
                return "null";
            }
            // EscapeDataString percent-encodes quotes and backslashes, so the value fits inside
            // the quoted literal and decodeURIComponent restores it in the browser: a"b becomes
            // decodeURIComponent("a%22b").
            return "decodeURIComponent(\"" + Uri.EscapeDataString(str) + "\")";
        }
        #endregion Html、Js编码
    }
}
