/*
 * String-level XML helpers built on XmlSerializer and XmlDocument. Serialize writes an object as
 * UTF-8 XML without namespace declarations. The two deserializers differ only in whether the
 * reader starts at the root element or at the document node, and both return default(T) on any
 * failure, which is null for reference types. Read returns the root's text content, or an empty
 * string.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Lanravia
{
    public class XmlHelper
    {
        /// <summary>
        /// 将对象xml序列化，对象的所有属性必须是公共且可写入的
        /// </summary>
        /// <param name="o">对象</param>
        /// <returns>Xml字符串</returns>
        public static string Serialize(object o)
        {
            // The runtime type is used, so a derived object is written with its own members; a
            // null o throws here.
            var serializer = new XmlSerializer(o.GetType());
            using (var ms = new MemoryStream())
            {
                using (var OriginalWriter = new XmlTextWriter(ms, Encoding.UTF8))
                {
                    var namespaces = new XmlSerializerNamespaces();
                    // Adding an empty prefix and namespace stops the serializer from writing its
                    // default xsi and xsd declarations.
                    namespaces.Add("", "");
                    serializer.Serialize(OriginalWriter, o, namespaces);
                    OriginalWriter.Close();
                }

                // The bytes are read after the writer is closed, so all buffered output is in the
                // stream; ToArray still works on a closed MemoryStream.
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }
        /// <summary>
        /// xml反序列化
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="s">Xml字符串</param>
        /// <returns>对象</returns>
        public static T Deserialize<T>(string s)
        {
            XmlDocument xmlD = new XmlDocument();
            try
            {
                xmlD.LoadXml(s);
                using (var rd = new XmlNodeReader(xmlD.DocumentElement))
                {
                    var serializer = new XmlSerializer(typeof(T));
                    return (T)serializer.Deserialize(rd);
                }
            }
            catch
            {
                return default(T);
            }
            
        }

        /// <summary>
        /// xml反序列化
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="s">Xml字符串</param>
        /// <returns>对象</returns>
        public static T DeserializeRoot<T>(string s)
        {
            XmlDocument xmlD = new XmlDocument();
            try
            {
                xmlD.LoadXml(s);
                // Unlike Deserialize, the reader starts at the document node rather than at the
                // root element.
                using (var rd = new XmlNodeReader(xmlD))
                {
                    var serializer = new XmlSerializer(typeof(T));
                    return (T)serializer.Deserialize(rd);
                }
            }
            catch
            {
                return default(T);
            }

        }

        /// <summary>
        /// 读取内容返回纯内容
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string Read(string s)
        {
            string text = "";
            XmlDocument xmlD = new XmlDocument();
            try
            {
                xmlD.LoadXml(s);
                // InnerText joins all descendant text without tags, so <a>x<b>y</b></a> gives xy;
                // malformed or null input gives an empty string.
                text = xmlD.DocumentElement.InnerText;
            }
            catch 
            {
                text = "";
            }
            return text;
        }
    }
}
