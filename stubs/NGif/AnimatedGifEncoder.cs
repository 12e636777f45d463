// Stands in for NGif's AnimatedGifEncoder (served by no registry): the members VerificationCodeHelper calls.
// Each frame is encoded by the GDI+ GIF encoder (System.Drawing); the frames are joined into one
// GIF89a with the NETSCAPE2.0 loop block and a graphic control extension (delay) per frame.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace NGif
{
    public class AnimatedGifEncoder
    {
        private Stream output;
        private int delay = 0;
        private int repeat = -1;
        private bool firstFrame = true;

        /// <summary>帧间隔, 毫秒</summary>
        public void SetDelay(int ms)
        {
            // Unlike NGif, the rounded hundredths are capped at 65535, the two-byte field's limit;
            // 250 ms gives 25.
            delay = Math.Min(65535, (int)Math.Round(ms / 10.0f));
        }

        /// <summary>循环次数, 0为无限循环, -1为不循环</summary>
        public void SetRepeat(int iter)
        {
            if (iter >= 0)
                repeat = iter;
        }

        public bool Start(Stream os)
        {
            output = os;
            firstFrame = true;
            return os != null;
        }

        public bool AddFrame(Image im)
        {
            if (im == null || output == null)
                return false;
            byte[] gif;
            using (var ms = new MemoryStream())
            {
                // Colors come from the GDI+ GIF encoder's palette reduction, not NGif's NeuQuant
                // quantizer, so output can differ from NGif's.
                im.Save(ms, ImageFormat.Gif);
                gif = ms.ToArray();
            }
            // 逻辑屏幕描述: 宽高(4) 标志(1) 背景色(1) 像素比(1)
            int pos = 6;
            int packed = gif[pos + 4];
            pos += 7;
            byte[] globalTable = null;
            int globalSize = packed & 7;
            if ((packed & 0x80) != 0)
            {
                globalTable = new byte[3 << (globalSize + 1)];
                Array.Copy(gif, pos, globalTable, 0, globalTable.Length);
                pos += globalTable.Length;
            }
            if (firstFrame)
            {
                // NGif writes the header in Start; here it waits for the first frame, so Finish
                // with no frames writes only the trailer.
                Write(new byte[] { (byte)'G', (byte)'I', (byte)'F', (byte)'8', (byte)'9', (byte)'a' });
                // 无全局颜色表, 每帧带局部颜色表
                Write(new byte[] { gif[6], gif[7], gif[8], gif[9], 0x70, 0, 0 });
                if (repeat >= 0)
                {
                    Write(new byte[] { 0x21, 0xFF, 0x0B });
                    Write(System.Text.Encoding.ASCII.GetBytes("NETSCAPE2.0"));
                    Write(new byte[] { 3, 1, (byte)(repeat & 0xFF), (byte)(repeat >> 8), 0 });
                }
                firstFrame = false;
            }
            // 跳过该帧自带的扩展块, 找到图像描述符
            while (gif[pos] == 0x21)
            {
                pos += 2;
                while (gif[pos] != 0)
                    pos += gif[pos] + 1;
                pos++;
            }
            if (gif[pos] != 0x2C)
                return false;
            Write(new byte[] { 0x21, 0xF9, 4, 0, (byte)(delay & 0xFF), (byte)(delay >> 8), 0, 0 });
            int imagePacked = gif[pos + 9];
            var descriptor = new byte[10];
            Array.Copy(gif, pos, descriptor, 0, 10);
            pos += 10;
            if ((imagePacked & 0x80) == 0 && globalTable != null)
            {
                descriptor[9] = (byte)((imagePacked & 0x40) | 0x80 | globalSize);
                Write(descriptor);
                Write(globalTable);
            }
            else
                Write(descriptor);
            // 局部颜色表(若有)、LZW码长及图像数据子块, 直到结束符
            int start = pos;
            if ((imagePacked & 0x80) != 0)
                pos += 3 << ((imagePacked & 7) + 1);
            pos++;
            while (gif[pos] != 0)
                pos += gif[pos] + 1;
            pos++;
            output.Write(gif, start, pos - start);
            return true;
        }

        public bool Finish()
        {
            if (output == null)
                return false;
            output.WriteByte(0x3B);
            output.Flush();
            output = null;
            return true;
        }

        private void Write(byte[] bytes)
        {
            output.Write(bytes, 0, bytes.Length);
        }
    }
}
