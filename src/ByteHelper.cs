/*
 * Turns objects into JSON bytes and back with Newtonsoft.Json, using either the caller's text
 * encoding or Encoding.Default.
 */
using System.Text;

namespace Lanravia
{
    /// <summary>
    /// 序列化和反序列化与二进制字节流
    /// </summary>
    public class ByteHelper
    {
        public static byte[] ToJsonByte(object v)
        {
            // Encoding.Default depends on the machine, so bytes made here must be read back with
            // the same encoding, as FromJsonByte<T>(byte[]) does.
            return ByteHelper.ToJsonByte(v, System.Text.Encoding.Default);
        }

        public static byte[] ToJsonByte(object v, Encoding e)
        {
            string jsonStr = Newtonsoft.Json.JsonConvert.SerializeObject(v);
            return e.GetBytes(jsonStr);
        }

        public static T FromJsonByte<T>(byte[] Bytes)
        {
            return FromJsonByte<T>(Bytes, System.Text.Encoding.Default);
        }

        public static T FromJsonByte<T>(byte[] Bytes, Encoding e)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(e.GetString(Bytes));
        }

        /// <summary>
        /// ToByte and FromByte are plain aliases for the default-encoding JSON pair.
        /// </summary>
        public static byte[] ToByte(object v)
        {
            return ByteHelper.ToJsonByte(v);
        }

        public static T FromByte<T>(byte[] Bytes)
        {
            return ByteHelper.FromJsonByte<T>(Bytes);
        }
    }
}
