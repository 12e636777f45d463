/*
 * Produces verification-code images: a random string picked from a chosen character pool, drawn in
 * random colours with interference lines and noise pixels into either one PNG or a multi-frame
 * animated GIF. Each Builder* entry point corrects a font size below 1, picks the string with
 * GetCodeStr and loads a font with CreateFont. It then renders through GetPngCode or GetGifCode
 * and returns the bytes, or an ActionResult built by PrintHelper.dieFile. The string comes back
 * only through the out parameter. SaveCode, GetCode and ClearCode keep it in session under a
 * caller-chosen name for the later check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Web;
using System.Web.Mvc;
using Lanravia.Enum;

namespace Lanravia
{
    /// <summary>
    ///验证码类
    /// </summary>
    public class VerificationCodeHelper
    {
        #region 创建验证码

        /// <summary>
        /// Builds the code by drawing strCount characters independently from the pool for
        /// valiCodeChar, with repeats allowed and each index coming from GetRandomIndex. A strCount
        /// of 0 or less yields an empty string. An enum value with no matching case leaves the pool
        /// empty, so GetRandomIndex returns 0 and reading code[0] throws IndexOutOfRangeException.
        /// </summary>
        private static string GetCodeStr(VerificationCodeChar valiCodeChar, int strCount = 4)
        {
            var code = "";
            switch (valiCodeChar)
            {
                case VerificationCodeChar.Number:
                    code = "1234567890";
                    break;

                case VerificationCodeChar.NumberLetter:
                    code = "1234567890ABCDEFGHIJKLMNOPQRSTUWXYZ";
                    break;

                case VerificationCodeChar.Letter:
                    code = "ABCDEFGHIJKLMNOPQRSTUWXYZ";
                    break;

                case VerificationCodeChar.Chinese:
                    code = "的一是在了不和有大这主中人上为们地个用工时要动国产以我到他会作来分生对于学下级就年阶义发成部民可出能方进同行面说种过命度革而多子后自社加小机也经力线本电高量长党得实家定深法表着水理化争现所二起政三好十战无农使性前等反体合斗路图把结第里正新开论之物从当两些还天资事队批如应形想制心样干都向变关点育重其思与间内去因件日利相由压员气业代全组数果期导平各基或月毛然问比展那它最及外没看治提五解系林者米群头意只明四道马认次文通但条较克又公孔领军流入接席位情运器并飞原油放立题质指建区验活众很教决特此常石强极土少已根共直团统式转别造切九你取西持总料连任志观调七么山程百报更见必真保热委手改管处己将修支识病象几先老光专什六型具示复安带每东增则完风回南广劳轮科北打积车计给节做务被整联步类集号列温装即毫知轴研单色坚据速防史拉世设达尔场织历花受求传口断况采精金界品判参层止边清至万确究书术状厂须离再目海交权且儿青才证低越际八试规斯近注办布门铁需走议县兵固除般引齿千胜细影济白格效置推空配刀叶率述今选养德话查差半敌始片施响收华觉备名红续均药标记难存测士身紧液派准斤角降维板许破述技消底床田势端感往神便贺村构照容非搞亚磨族火段算适讲按值美态黄易彪服早班麦削信排台声该击素张密害侯草何树肥继右属市严径螺检左页抗苏显苦英快称坏移约巴材省黑武培著河帝仅针怎植京助升王眼她抓含苗副杂普谈围食射源例致酸旧却充足短划剂宣环落首尺波承粉践府鱼随考刻靠够满夫失包住促枝局菌杆周护岩师举曲春元超负砂封换太模贫减阳扬江析亩木言球朝医校古呢稻宋听唯输滑站另卫字鼓刚写刘微略范供阿块某功套友限项余倒卷创律雨让骨远帮初皮播优占死毒圈伟季训控激找叫云互跟裂粮粒母练塞钢顶策双留误础吸阻故寸盾晚丝女散焊功株亲院冷彻弹错散商视艺灭版烈零室轻血倍缺厘泵察绝富城冲喷壤简否柱李望盘磁雄似困巩益洲脱投送奴侧润盖挥距触星松送获兴独官混纪依未突架宽冬章湿偏纹吃执阀矿寨责熟稳夺硬价努翻奇甲预职评读背协损棉侵灰虽矛厚罗泥辟告卵箱掌氧恩爱停曾溶营终纲孟钱待尽俄缩沙退陈讨奋械载胞幼哪剥迫旋征槽倒握担仍呀鲜吧卡粗介钻逐弱脚怕盐末阴丰编印蜂急拿扩伤飞露核缘游振操央伍域甚迅辉异序免纸夜乡久隶缸夹念兰映沟乙吗儒杀汽磷艰晶插埃燃欢铁补咱芽永瓦倾阵碳演威附牙芽永瓦斜灌欧献顺猪洋腐请透司危括脉宜笑若尾束壮暴企菜穗楚汉愈绿拖牛份染既秋遍锻玉夏疗尖殖井费州访吹荣铜沿替滚客召旱悟刺脑措贯藏敢令隙炉壳硫煤迎铸粘探临薄旬善福纵择礼愿伏残雷延烟句纯渐耕跑泽慢栽鲁赤繁境潮横掉锥希池败船假亮谓托伙哲怀割摆贡呈劲财仪沉炼麻罪祖息车穿货销齐鼠抽画饲龙库守筑房歌寒喜哥洗蚀废纳腹乎录镜妇恶脂庄擦险赞钟摇典柄辩竹谷卖乱虚桥奥伯赶垂途额壁网截野遗静谋弄挂课镇妄盛耐援扎虑键归符庆聚绕摩忙舞遇索顾胶羊湖钉仁音迹碎伸灯避泛亡答勇频皇柳哈揭甘诺概宪浓岛袭谁洪谢炮浇斑讯懂灵蛋闭孩释乳巨徒私银伊景坦累匀霉杜乐勒隔弯绩招绍胡呼痛峰零柴簧午跳居尚丁秦稍追梁折耗碱殊岗挖氏刃剧堆赫荷胸衡勤膜篇登驻案刊秧缓凸役剪川雪链渔啦脸户洛孢勃盟买杨宗焦赛旗滤硅炭股坐蒸凝竟陷枪黎救冒暗洞犯筒您宋弧爆谬涂味津臂障褐陆啊健尊豆拔莫抵桑坡缝警挑污冰柬嘴啥饭塑寄赵喊垫康遵牧遭幅园腔订香肉弟屋敏恢忘衣孙龄岭骗休借丹渡耳刨虎笔稀昆浪萨茶滴浅拥穴覆伦娘吨浸袖珠雌妈紫戏塔锤震岁貌洁剖牢锋疑霸闪埔猛诉刷狠忽灾闹乔唐漏闻沈熔氯荒茎男凡抢像浆旁玻亦忠唱蒙予纷捕锁尤乘乌智淡允叛畜俘摸锈扫毕璃宝芯爷鉴秘净蒋钙肩腾枯抛轨堂拌爸循诱祝励肯酒绳穷塘燥泡袋朗喂铝软渠颗惯贸粪综墙趋彼届墨碍启逆卸航雾冠丙街莱贝辐肠付吉渗瑞惊顿挤秒悬姆烂森糖圣凹陶词迟蚕亿矩";
                    break;
            }

            var returnCode = "";
            if (strCount > 0)
            {
                for (var i = 0; i < strCount; i++)
                {
                    var index = GetRandomIndex(code.Length);

                    returnCode += code[index];
                }
            }

            if (returnCode.Length > strCount)
            {
                returnCode = returnCode.Remove(strCount);
            }

            return returnCode;
        }

        /// <summary>
        /// Reads 4 bytes from a cryptographic RandomNumberGenerator as an unsigned 32-bit value and
        /// takes it modulo maxValue, giving 0 to maxValue - 1. For example, a value of 4000000013
        /// with maxValue 10 gives 3. A maxValue of 0 or less returns 0 without drawing bytes.
        /// </summary>
        private static int GetRandomIndex(int maxValue)
        {
            if (maxValue <= 0)
            {
                return 0;
            }
            var bytes = new byte[4];
            using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }
            return (int)(BitConverter.ToUInt32(bytes, 0) % (uint)maxValue);
        }

        /// <summary>
        /// 保存验证码
        /// </summary>
        public static void SaveCode(string name, string checkCode)
        {
            // The code lives only in server session under the caller's name, not in the image, so
            // the check must read it back with GetCode using the same name.
            SessionHelper.Set(name, checkCode, 1440);
        }

        /// <summary>
        /// 获取验证码
        /// </summary>
        public static string GetCode(string name)
        {
            var code = SessionHelper.Get<string>(name);

            return code;
        }

        /// <summary>
        /// 清除验证码
        /// </summary>
        public static void ClearCode(string name)
        {
            // Removes the stored entry, so that name no longer holds the old code.
            SessionHelper.Remove(name);
        }

        /// <summary>
        /// 创建指定文件路径字体对象
        /// </summary>
        /// <param name="fontFile">字体文件路径(为*.ttf文件的相对路径)</param>
        /// <param name="fontSize">字体大小</param>
        /// <param name="fontStyle">字体样式</param>
        ///<param name="graphicsUnit">文档的度量单位</param>
        ///<param name="gdiCharSet"></param>
        /// <returns>导入的字体对象</returns>
        public static Font CreateFont(string fontFile, float fontSize, FontStyle fontStyle, GraphicsUnit graphicsUnit = GraphicsUnit.Pixel, byte gdiCharSet = 0)
        {
            // A blank path or one without a dot is not treated as a file. A bare name without an
            // extension therefore also gets the fallback font rather than being looked up as a
            // family.
            if (string.IsNullOrEmpty(fontFile) || fontFile.IndexOf('.') == -1)
            {
                return new Font("宋体", fontSize, fontStyle, graphicsUnit);
            }
            try
            {
                // If mapping throws, the path is left as passed and checked on disk unchanged.
                try
                {
                    //接收的参数可能是相对路径
                    fontFile = FileHelper.MapPath(fontFile);
                }
                catch
                {
                }
                // The file is loaded into a private font collection and the Font is built from the
                // first family name in it. A missing file, or any exception while loading or
                // building, ends in the fallback font instead of an error.
                if (System.IO.File.Exists(fontFile))
                {
                    var pfc = new System.Drawing.Text.PrivateFontCollection();
                    pfc.AddFontFile(fontFile);

                    return new Font(pfc.Families[0].Name, fontSize, fontStyle, graphicsUnit, gdiCharSet);
                }
                return new Font("宋体", fontSize, fontStyle, graphicsUnit);
            }
            catch
            {
                return new Font("宋体", fontSize, fontStyle, graphicsUnit);
            }
        }

        /// <summary>  
        /// 在图像上生成噪点 
        /// </summary>  
        /// <param name="imageFrame"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public static Bitmap DisposePixel(Bitmap imageFrame, int Count)
        {
            // Sets Count random pixels to random colours in place and returns the same bitmap, so
            // callers may ignore the return value. Random.Next(255) yields 0 to 254, so no channel
            // reaches 255. Seeding from a new Guid's hash gives each call its own seed instead of
            // a clock-based one. A Count of 0 or less changes nothing.
            var rand = new Random(Guid.NewGuid().GetHashCode());
            if (Count > 0)
            {
                for (int i = 0; i < Count; i++)
                {
                    int x = rand.Next(imageFrame.Width);
                    int y = rand.Next(imageFrame.Height);
                    imageFrame.SetPixel(x, y, Color.FromArgb(rand.Next(255), rand.Next(255), rand.Next(255)));
                }
            }
            return imageFrame;
        }

        /// <summary>  
        /// 在图像上生成干扰线 
        /// </summary>  
        /// <param name="imageFrame"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public static Bitmap DisposeDrawLine(Bitmap imageFrame, int Count)
        {
            // Draws Count straight lines between two random points in random colours onto the
            // bitmap through its own Graphics, which is disposed at the end, and returns the same
            // bitmap. A Count of 0 or less draws nothing.
            var rand = new Random(Guid.NewGuid().GetHashCode());
            using (var g = Graphics.FromImage(imageFrame))
            {
                if (Count > 0)
                {
                    for (var i = 0; i < Count; i++)
                    {
                        var randomColor = Color.FromArgb(rand.Next(255), rand.Next(255), rand.Next(255));

                        g.DrawLine(new Pen(randomColor), new Point(rand.Next(imageFrame.Width), rand.Next(imageFrame.Height)), new Point(rand.Next(imageFrame.Width), rand.Next(imageFrame.Height)));
                    }
                }
            }
            return imageFrame;
        }

        /// <summary>
        /// Renders one frame: it clears to bgColor, adds one interference line per character, draws
        /// each character in its own colour rotated by -20 to 19 degrees, then adds intDispose
        /// noise pixels. Character i starts at x = i * (oneWidth + paddingWidth) + paddingWidth /
        /// 2, with integer halving, and y = paddingHeight. With oneWidth 16 and padding 2 the x
        /// positions are 1, 19, 37, 55.
        /// </summary>
        private static Bitmap GetImageBmp(string strCode, int intWidth, int intHeight, decimal oneWidth, decimal oneHeight, int paddingWidth, int paddingHeight, Font CodeFont, Color bgColor, int intDispose)
        {
            // An empty code is replaced by a single space, so the loop still draws one cell.
            if (string.IsNullOrEmpty(strCode))
            {
                strCode = " ";
            }

            var code = strCode.ToCharArray();
            //创建bitmap
            var imageFrame = new Bitmap(intWidth, intHeight);
            using (var imageGraphics = Graphics.FromImage(imageFrame))
            {
                 //清除绘图面所有内容，并用指定的背景色填充绘图面
                imageGraphics.Clear(bgColor);
                //在图像添加干扰线
                imageFrame = DisposeDrawLine(imageFrame, strCode.Length);

                var rand = new Random(Guid.NewGuid().GetHashCode());

                for (var i = 0; i < strCode.Length; i++)
                {
                    Brush bush = new SolidBrush(Color.FromArgb(rand.Next(255), rand.Next(255), rand.Next(255)));

                    var lPointF = new Point(Convert.ToInt32(i * (oneWidth + paddingWidth) + (paddingWidth / 2)), paddingHeight);
                    // Single-bit rendering draws glyphs without anti-aliasing, so each character
                    // is one solid colour on the background.
                    imageGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixel;

                    // A fresh matrix replaces the transform for every character, so rotations do
                    // not add up. The pivot is the cell's horizontal centre at half of oneHeight.
                    var matrix = new Matrix();
                    matrix.RotateAt(rand.Next(-20, 20), new PointF(Convert.ToInt32(lPointF.X + (oneWidth / 2)), Convert.ToInt32(oneHeight / 2)), MatrixOrder.Prepend);
                    imageGraphics.Transform = matrix;
                    imageGraphics.DrawString(code[i].ToString(), CodeFont, bush, lPointF);
                }
                //生成噪点
                imageFrame = DisposePixel(imageFrame, intDispose);
            }
            return imageFrame;
        }

        /// <summary>
        /// Sizes the character cells from the font's measured text, then renders imageCount
        /// separate frames with GetImageBmp and adds them to the GIF encoder that writes into ms.
        /// Each frame gets new colours, rotations, lines and noise, and the frames differ only in
        /// these random parts, which is what the animation shows.
        /// </summary>
        private static MemoryStream GetGifCode(int imageCount, int intWidth, int intHeight, string strCode, Font newFont, Color bgColor, int intDispose, int intDelay)
        {
            var lstEncoder =new NGif.AnimatedGifEncoder();
            var ms = new MemoryStream();
            //创建GIF
            lstEncoder.Start(ms);
            lstEncoder.SetDelay(intDelay);
            lstEncoder.SetRepeat(0);

            //描边宽度
            var minusWidth = 4;
            //描边高度
            var minusHeight = 2;
            //每个字符的宽度=（图片宽-描边宽度）/ 字符长度
            var oneWidth = Convert.ToDecimal(intWidth - minusWidth) / strCode.Length;
            //每个字符的高度
            var oneHeight = Convert.ToDecimal(intHeight);

            // A 1x1 bitmap only supplies a Graphics for MeasureString; the measured sizes depend
            // on the font and text, not on this bitmap.
            using (var image = new Bitmap(1, 1))
            {
                using (var g2 = Graphics.FromImage(image))
                {
                    //全部字符尺寸
                    var strCodeSize = g2.MeasureString(strCode, newFont);
                    //单字尺寸
                    var strCodeOnceSize = g2.MeasureString(strCode[0].ToString(), newFont);
                    //多个字符的实际尺寸 
                    var oneWidthA = Convert.ToDecimal(strCodeSize.Width + minusWidth) / strCode.Length;
                    var oneHeightA = Convert.ToDecimal(strCodeSize.Height);
                    //每个字符宽度,像素
                    if (oneWidth < oneWidthA)
                    {
                        //描边宽度=字符总长度/字符长度-单个字符长度
                        minusWidth = Convert.ToInt32(strCodeSize.Width / strCode.Length - strCodeOnceSize.Width);
                        if (minusWidth < 2)
                        {
                            minusWidth = 2;
                        }
                        intWidth = Convert.ToInt32(strCodeSize.Width) + minusWidth;
                        oneWidth = Convert.ToInt32(strCodeSize.Width / strCode.Length) - minusWidth;
                    }
                    else if (oneWidth == oneWidthA)
                    {
                        minusWidth = Convert.ToInt32(strCodeSize.Width / strCode.Length - strCodeOnceSize.Width);
                        if (minusWidth < 2)
                        {
                            minusWidth = 2;
                        }
                        intWidth = intWidth + minusWidth;
                        oneWidth = Convert.ToInt32(strCodeSize.Width / strCode.Length) - minusWidth;
                    }
                    else
                    {
                        minusWidth = Convert.ToInt32(intWidth / strCode.Length - strCodeOnceSize.Width);
                        if (minusWidth < 2)
                        {
                            minusWidth = 2;
                        }
                        oneWidth = Convert.ToInt32(strCodeOnceSize.Width);
                    }

                    //每个字符高度
                    if (oneHeight < oneHeightA)
                    {
                        intHeight = Convert.ToInt32(strCodeSize.Height);
                        minusHeight = 2;
                        oneHeight = Convert.ToInt32(strCodeSize.Height) - minusHeight;
                    }
                    else if (oneHeight == oneHeightA)
                    {
                        minusHeight = 2;
                        oneHeight = Convert.ToInt32(strCodeSize.Height) - minusHeight;
                    }
                    else
                    {
                        minusHeight = ((Convert.ToInt32(intHeight - strCodeOnceSize.Height) + 2) / 2);
                        oneHeight = intHeight - minusHeight;
                    }
                }
            }
            //生成图片
            for (var i = 0; i < imageCount; i++)
            {
                using (var fs = new MemoryStream())
                {
                    using (var imageFrame = GetImageBmp(strCode, intWidth, intHeight, oneWidth, oneHeight, minusWidth, minusHeight, newFont, bgColor, intDispose))
                    {
                        // Adds another intDispose noise pixels on top of those GetImageBmp already
                        // drew.
                        DisposePixel(imageFrame, intDispose);

                        //图像保存在内存里 
                        imageFrame.Save(fs, System.Drawing.Imaging.ImageFormat.Png);
                        // Each frame goes through PNG in memory and back via Image.FromStream.
                        // Rewinding first is needed, or the read would start after the written
                        // data.
                        fs.Position = 0;
                        lstEncoder.AddFrame(Image.FromStream(fs));
                    }
                }
            }

            //文件写入
            lstEncoder.Finish();

            // Returned without rewinding; callers use ToArray, which copies the whole content
            // regardless of Position.
            return ms;
        }

        /// <summary>
        /// Returns the GIF wrapped by PrintHelper.dieFile. The drawn text goes only to checkCode,
        /// and storing it, for example with SaveCode, is left to the caller.
        /// </summary>
        public static ActionResult BuilderGif(Color bgColor, out string checkCode, VerificationCodeChar valiCodeChar = VerificationCodeChar.Letter, int strCount = 4, int intWidth = 80, int intHeight = 24, string fontFamily = "", int fontSize = 14, FontStyle fontStyle = FontStyle.Regular, int intDispose = 6, int imageCount = 4, int intDelay = 1000000)
        {
            Byte[] imageBytes = BuilderGifBytes(bgColor, out checkCode, valiCodeChar, strCount, intWidth, intHeight, fontFamily, fontSize, fontStyle, intDispose, imageCount, intDelay);
            return PrintHelper.dieFile(imageBytes, "image/Gif", "application/octet-stream");
        }
        public static Byte[] BuilderGifBytes(Color bgColor, out string checkCode, VerificationCodeChar valiCodeChar = VerificationCodeChar.Letter, int strCount = 4, int intWidth = 80, int intHeight = 24, string fontFamily = "", int fontSize = 14, FontStyle fontStyle = FontStyle.Regular, int intDispose = 6, int imageCount = 4, int intDelay = 1000000)
        {
            // At least one frame is rendered and a font size below 1 becomes 12. Width and height
            // are passed on as given, and GetGifCode resizes them to fit the measured text.
            if (imageCount < 1)
            {
                imageCount = 1;
            }
            if (fontSize < 1)
            {
                fontSize = 12;
            }
            // The code is chosen before rendering, so the returned checkCode is exactly the string
            // drawn in every frame.
            checkCode = GetCodeStr(valiCodeChar, strCount);
            var newFont = CreateFont(fontFamily, fontSize, fontStyle, GraphicsUnit.Pixel, 0);
            Byte[] imageBytes = null;
            using (var ms = GetGifCode(imageCount, intWidth, intHeight, checkCode, newFont, bgColor, intDispose, intDelay))
            {
                imageBytes = ms.ToArray();
                ms.Close();
            }
            return imageBytes;
        }
        /// <summary>
        /// White-background variant; only checkCode reaches the caller, and the built result is not
        /// returned.
        /// </summary>
        public static void BuilderGif(out string checkCode, VerificationCodeChar valiCodeChar = VerificationCodeChar.Letter, int strCount = 4, int intWidth = 80, int intHeight = 24, string fontFamily = "", int fontSize = 14, FontStyle fontStyle = FontStyle.Regular, int intDispose = 6, int imageCount = 4, int intDelay = 1000000)
        {
            BuilderGif(Color.White, out checkCode, valiCodeChar, strCount, intWidth, intHeight, fontFamily, fontSize, fontStyle, intDispose, imageCount, intDelay);
        }
        public static byte[] BuilderGifBytes(out string checkCode, VerificationCodeChar valiCodeChar = VerificationCodeChar.Letter, int strCount = 4, int intWidth = 80, int intHeight = 24, string fontFamily = "", int fontSize = 14, FontStyle fontStyle = FontStyle.Regular, int intDispose = 6, int imageCount = 4, int intDelay = 1000000)
        {
            return BuilderGifBytes(Color.White, out checkCode, valiCodeChar, strCount, intWidth, intHeight, fontFamily, fontSize, fontStyle, intDispose, imageCount, intDelay);
        }

        /// <summary>
        /// Single-frame rendering without rotation or measuring: characters are spaced on a grid
        /// derived from the nominal font size. Noise pixels are then added and the bitmap is saved
        /// to ms as PNG.
        /// </summary>
        private static MemoryStream GetPngCode(int intWidth, int intHeight, string strCode, Font newFont, Color bgColor, int intDispose)
        {
            var ms = new MemoryStream();
            using (var imageFrame = new Bitmap(intWidth, intHeight))
            {
                using (var imageGraphics = Graphics.FromImage(imageFrame))
                {
                    imageGraphics.Clear(bgColor);
                    var rand = new Random(Guid.NewGuid().GetHashCode());
                    //在单色图像加入干扰线
                    DisposeDrawLine(imageFrame, strCode.Length);

                    float charSpacing = 0;//间距;
                    float positionX = 0;
                    float positionY = 0;
                    //计算出单个字的间距
                    if (strCode.Length != 0)
                    {
                        // Spacing shares out the width left after count x font size and a 10-pixel
                        // margin. Width 80, size 14 and 4 characters give (80 - 56 - 10) / 4 =
                        // 3.5, so x = i * 14 + (i + 1) * 3.5 gives 3.5, 21, 38.5 and 56. A
                        // too-narrow image makes the spacing negative and the characters overlap.
                        charSpacing = ((intWidth - newFont.Size * strCode.Length) - 10) / strCode.Length;
                    }

                    for (var i = 0; i < strCode.Length; i++)
                    {
                        //颜色真随机
                        var randomColor = Color.FromArgb(rand.Next(255), rand.Next(255), rand.Next(255));

                        // The vertical offset uses integer halving of the spare height plus 2:
                        // height 24 and a font line height of 16 give y = 6.
                        positionY = (intHeight - newFont.Height) / 2 + 2; //设置字在Y轴的位置
                        positionX = Convert.ToSingle(i) * newFont.Size + (i + 1) * charSpacing;//设置每个字在X轴位置

                        Brush b = new SolidBrush(randomColor);
                        imageGraphics.DrawString(strCode[i].ToString(), newFont, b, positionX, positionY);
                    }

                    DisposePixel(imageFrame, intDispose);

                    //最后将写入的文字保存到内存流中，以便在前台页面显示
                    imageFrame.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                }
            }

            // Left positioned at the end of the written PNG; BuilderPngBytes reads it with
            // ToArray.
            return ms;
        }

        public static ActionResult BuilderPng(Color bgColor, out string checkCode, VerificationCodeChar valiCodeChar = VerificationCodeChar.Letter, int strCount = 4, int intWidth = 80, int intHeight = 24, string fontFamily = "", int fontSize = 14, FontStyle fontStyle = FontStyle.Regular, int intDispose = 6)
        {
            Byte[] imageBytes = BuilderPngBytes(bgColor,out checkCode, valiCodeChar, strCount, intWidth, intHeight, fontFamily, fontSize, fontStyle, intDispose);
            return PrintHelper.dieFile(imageBytes, "image/Png", "application/octet-stream");
        }

        public static Byte[] BuilderPngBytes(Color bgColor, out string checkCode, VerificationCodeChar valiCodeChar = VerificationCodeChar.Letter, int strCount = 4, int intWidth = 80, int intHeight = 24, string fontFamily = "", int fontSize = 14, FontStyle fontStyle = FontStyle.Regular, int intDispose = 6)
        {
            // Only the font size is corrected here. A strCount of 0 or less gives an empty code
            // and an image with only the background and noise pixels.
            if (fontSize < 1)
            {
                fontSize = 12;
            }
            checkCode = GetCodeStr(valiCodeChar, strCount);
            var newFont = CreateFont(fontFamily, fontSize, fontStyle, GraphicsUnit.Pixel, 0);
            Byte[] imageBytes = null;
            using (var ms = GetPngCode(intWidth, intHeight, checkCode, newFont, bgColor, intDispose))
            {
                imageBytes = ms.ToArray();
                ms.Close();
            }
            return imageBytes;
        }

        /// <summary>
        /// White-background variant; only checkCode reaches the caller.
        /// </summary>
        public static void BuilderPng(out string checkCode, VerificationCodeChar valiCodeChar = VerificationCodeChar.Letter, int strCount = 4, int intWidth = 80, int intHeight = 24, string fontFamily = "", int fontSize = 14, FontStyle fontStyle = FontStyle.Regular, int intDispose = 6)
        {
            BuilderPng(Color.White, out checkCode, valiCodeChar, strCount, intWidth, intHeight, fontFamily, fontSize, fontStyle, intDispose);
        }
        public static byte[] BuilderPngBytes(out string checkCode, VerificationCodeChar valiCodeChar = VerificationCodeChar.Letter, int strCount = 4, int intWidth = 80, int intHeight = 24, string fontFamily = "", int fontSize = 14, FontStyle fontStyle = FontStyle.Regular, int intDispose = 6)
        {
            return BuilderPngBytes(Color.White, out checkCode, valiCodeChar, strCount, intWidth, intHeight, fontFamily, fontSize, fontStyle, intDispose);
        }
        #endregion
    }
}
