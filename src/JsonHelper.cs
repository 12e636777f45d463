/*
 * Wraps Json.NET to read a request body as text, convert between JSON strings and objects,
 * dictionaries or JObject, pretty-print JSON, and save objects as indented JSON files. The parsing
 * helpers handle failure in two ways. StringToJson<T>, CheckStringIsModel, FormatJsonString and
 * GetFromFile swallow errors, while the dictionary and JObject readers let Json.NET exceptions
 * escape. SaveToFile chains path mapping, directory creation, serialization and FormatJsonString
 * before handing the text to FileHelper.
 */
using System.Linq;
using System.Text;
using System.IO;
using System.Web;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Lanravia
{
    public class JsonHelper
    {
        /// <summary>
        /// 通过POST获取Json
        /// </summary>
        /// <param name="context"></param>
        /// <param name="encoder"></param>
        /// <returns></returns>
        public static string GetPostJsonString(HttpContext context, System.Text.Encoding encoder)
        {
            // Reads the body in 1024-byte chunks through one Decoder. The Decoder carries a
            // multi-byte character that is split across two chunks over into the next call. The
            // char buffer is sized by GetMaxCharCount, so a full chunk always fits. Reading starts
            // at the stream's current position, and the using block disposes the stream.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            using (System.IO.Stream stream = context.Request.InputStream)
            {
                int count = 0;
                byte[] buffer = new byte[1024];
                System.Text.Decoder decoder = encoder.GetDecoder();
                char[] chars = new char[encoder.GetMaxCharCount(1024)];
                while ((count = stream.Read(buffer, 0, 1024)) > 0)
                {
                    int charCount = decoder.GetChars(buffer, 0, count, chars, 0);
                    sb.Append(chars, 0, charCount);
                }
                // A final zero-length call with flush set emits whatever bytes the decoder still
                // holds, such as an incomplete trailing sequence.
                sb.Append(chars, 0, decoder.GetChars(buffer, 0, 0, chars, 0, true));
                stream.Flush();
                stream.Close();
            }
            return sb.ToString();
        }




        /// <summary>
        /// 判断字符串能否转换为正确的类型
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <returns></returns>
        public static bool CheckStringIsModel<T>(string data)
        {
            // Only whether deserialization succeeds is tested, and the object is discarded. Under
            // default settings, extra or missing properties do not cause a failure.
            try
            {
                var mode = JsonConvert.DeserializeObject<T>(data);
                return true;
            }
            catch
            {
                return false;
            }
        }



        /// <summary>
        /// Json转对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <returns></returns>
        public static T StringToJson<T>(string data)
        {
            // Blank input and malformed JSON both give default(T), so callers cannot tell them
            // apart from a JSON null.
            if (string.IsNullOrWhiteSpace(data))
            {
                return default(T);
            }

            try
            {
                return (JsonConvert.DeserializeObject<T>(data));
            }
            catch
            {
                return default(T);
            }
        }

        /// <summary>
        /// Json转对象
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static MyDictionary<string, object> JsonToMyDictionary(string data)
        {
            // Blank input gives an empty dictionary; malformed JSON throws from Json.NET.
            if (string.IsNullOrWhiteSpace(data))
            {
                return new MyDictionary<string, object>();
            }

            return (JsonConvert.DeserializeObject<MyDictionary<string, object>>(data));
        }

        /// <summary>
        /// Json转对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="V"></typeparam>
        /// <param name="data"></param>
        /// <returns></returns>
        public static MyDictionary<T, V> JsonToMyDictionary<T, V>(string data)
        {
            if (string.IsNullOrWhiteSpace(data))
            {
                return new MyDictionary<T, V>();
            }

            return (JsonConvert.DeserializeObject<MyDictionary<T, V>>(data));
        }
        /// <summary>
        /// json转对象
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static JObject StringToJson(string data)
        {
            // JObject.Parse throws when the text is not a JSON object, for example "[1]".
            if(string.IsNullOrWhiteSpace(data))
            {
                return new JObject();
            }

            return JObject.Parse(data); 
        }

        /// <summary>
        /// 对象转json
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string ToJsonString(object model)
        {
            // With Ignore, a property whose value leads back to an object already being serialized
            // is dropped instead of throwing.
            return JsonConvert.SerializeObject(model, new JsonSerializerSettings {ReferenceLoopHandling = ReferenceLoopHandling.Ignore}); 
        }



        /// <summary>
        /// 对象转json
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string ToFormatJsonString(object model)
        {
            var json= JsonConvert.SerializeObject(model, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });


            return FormatJsonString(json);
        }

        /// <summary>
        /// 匹配格式化Json
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string FormatJsonString(string str)
        {
            // Parses into a token tree and writes it back with four-space indentation, so {"a":1}
            // becomes three lines with "a" indented four spaces. Input that parses to null, such
            // as "null", is returned unchanged, and so is input that fails to parse. Blank input
            // gives "".
            string result = "";

            if (string.IsNullOrWhiteSpace(str))
            {
                result = "";
            }
            else
            {
                try
                {
                    JsonSerializer serializer = new JsonSerializer();
                    using (TextReader tr = new StringReader(str))
                    {
                        JsonTextReader jtr = new JsonTextReader(tr);
                        object obj = serializer.Deserialize(jtr);

                        if (obj == null)
                        {
                            result = str;
                        }
                        else
                        {
                            StringWriter sw = new StringWriter();
                            JsonTextWriter jw = new JsonTextWriter(sw)
                            {
                                Formatting = Formatting.Indented,
                                Indentation = 4,
                                IndentChar = ' '
                            };

                            serializer.Serialize(jw, obj);
                            result = sw.ToString();
                        }

                        tr.Close();
                    }
                }
                catch
                {
                    result = str;
                }
            }

            return result;

        }



        /// <summary>
        /// 从文件获取信息
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static T GetFromFile<T>(string filePath) where T : class
        {
            // Returns null when the mapped file does not exist, cannot be read, or its content
            // does not deserialize to T.
            T info = default(T);
            try
            {
                filePath = FileHelper.MapPath(filePath);
                if (File.Exists(filePath))
                {
                    info = StringToJson<T>((File.ReadAllText(filePath)));

                }
            }
            catch
            {
                info = default(T);
            }
            return info;

        }


        /// <summary>
        /// 保存到文件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool SaveToFile<T>(string filePath, T value) where T : class
        {
            // Any exception from mapping, directory creation, serialization or writing becomes
            // false; otherwise the result of FileHelper.CreateFile is returned.
            try
            {
                filePath = FileHelper.MapPath(filePath);
                FileHelper.EnsureParentDirectory(filePath);
                // The object is serialized by the Lanravia_ToJsonString extension and then
                // indented by FormatJsonString.
                var content = FormatJsonString(value.Lanravia_ToJsonString());


                FileHelper.IsExist(filePath, false);
                var ok = FileHelper.CreateFile(filePath, content, Encoding.UTF8, true);
                return ok;
            }
            catch
            {
                return false;
            }
        }
    }
}
