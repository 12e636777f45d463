using System;
using System.Collections.Generic;
using System.Reflection;

namespace Lanravia
{
    /// <summary>
    /// Catalogue of font icons. GetIconList finds every public static field of type Icon in this
    /// class by reflection, so adding or removing such a field changes the icon lists and cached
    /// dictionaries with nothing else to register. Each field's Value must differ from every other
    /// field's Value, because GetIconDictionaryCache uses it as a dictionary key.
    /// </summary>
    public class IconHelper
    {
        #region Layui字体图标
        #region icon图标
        /// <summary>
        ///实例化图标
        /// </summary>
        /// <param name="value">unicode值</param>
        /// <param name="name">名称</param>
        /// <param name="title">标题</param>
        public static Icon Builder(string value, string name = "", string title = "")
        {
            // Takes value, name, title in the constructor's order. GetDefaultIcon takes the same
            // three strings as title, value, name, so mixing up the two helpers silently swaps the
            // fields.
            return new Icon(value, name, title);
        }
        #endregion
        #region 图标样式辅助
        /// <summary>
        /// 获取图标字典
        /// </summary>
        /// <param name="isReplace">是否将值中的\替换成--</param>
        public static Dictionary<string, string> GetIconDictionaryCache(bool isReplace)
        {
            // There is one cache entry per flag value, under the keys "IconHelper_True" and
            // "IconHelper_False", so the replaced and unreplaced dictionaries are built and stored
            // separately.
            var dictionary = (Dictionary<string, string>)CacheHelper.Get("IconHelper_" + isReplace.ToString());
            if (dictionary == null)
            {
                dictionary = new Dictionary<string, string>();
                var list = GetIconList();
                // With no icons the empty dictionary is returned but not cached, so every later
                // call repeats the reflection scan.
                if (list != null && list.Count > 0)
                {
                    foreach (var item in list)
                    {
                        // The key is the raw value, or with each backslash turned into "--" when
                        // isReplace is set: "\e6a7" becomes "--e6a7". The display text is the
                        // rendered tag, a non-breaking space, then the title, e.g. <i
                        // class="layui-icon icon-github" >&#xe6a7;</i>&nbsp;Github. Add throws on
                        // a repeated key, so two fields sharing a Value stop either dictionary
                        // from being built.
                        dictionary.Add((isReplace ? item.Value.Replace("\\", "--") : item.Value), item.ToString() + "&nbsp;" + item.Title);
                    }
                    // The dictionary is stored only after it is fully filled. An exception during
                    // the loop leaves nothing cached, and the next call builds it again.
                    CacheHelper.Set("IconHelper_" + isReplace.ToString(), dictionary);
                }
            }
            return dictionary;
        }
        /// <summary>
        /// 获取图标列表
        /// </summary>
        public static IList<Icon> GetIconList()
        {
            IList<Icon> list = new List<Icon>();
            // Only public static fields declared in this class are returned, and properties of
            // type Icon are not included. Reflection does not promise declaration order, so the
            // list order need not match the order of the fields below.
            FieldInfo[] fieldInfos = typeof(IconHelper).GetFields(BindingFlags.Public | BindingFlags.Static);
            if (fieldInfos != null)
            {
                foreach (FieldInfo fi in fieldInfos)
                {
                    // This is an exact type match, so a field typed as a subclass of Icon would be
                    // skipped.
                    if (fi.FieldType == typeof(Icon))
                    {
                        // Static fields need no instance for GetValue. A field left null would add
                        // a null entry, and item.Value would then throw in GetIconDictionaryCache.
                        list.Add((Icon)fi.GetValue(null));
                    }
                }
            }
            return list;
        }
        #endregion
        #region 实现定义
        /// <summary>
        /// 图标类
        /// </summary>
        public class Icon
        {
            /// <summary>
            /// 图标名称
            /// </summary>
            public string Name { get; private set; } = string.Empty;
            /// <summary>
            /// 图标标题
            /// </summary>
            public string Title { get; private set; } = string.Empty;
            /// <summary>
            /// 图标值
            /// </summary>
            public string Value { get; private set; } = string.Empty;
            /// <summary>
            /// Unicode值
            /// </summary>
            public string UnicodeValue
            {
                // Turns the stored backslash form into an HTML hexadecimal character reference:
                // "\e6a7" becomes "&#xe6a7;". A null Value gives just ";", which is why ToString
                // uses this only when Value is not blank.
                get { return (Value ?? "").Replace("\\", "&#x") + ";"; }
            }
            /// <summary>
            /// 构造方法
            /// </summary>
            /// <param name="value">图标值</param>
            /// <param name="name">图标名</param>
            /// <param name="title">图标标题</param>
            public Icon(string value, string name, string title)
            {
                Name = name;
                Title = title;
                Value = value;
            }
            /// <summary>
            /// 转换为Html标签
            /// </summary>
            public override string ToString()
            {
                return ToString("");
            }
            /// <summary>
            /// 转换为Html标签
            /// </summary>
            public string ToString(string style)
            {
                // An icon with neither a value nor a name renders as an empty string rather than
                // an empty tag.
                if (string.IsNullOrWhiteSpace(Value) && string.IsNullOrWhiteSpace(Name))
                {
                    return "";
                }
                if (!string.IsNullOrWhiteSpace(style))
                {
                    // The style text is inserted as-is inside double quotes, so it must not
                    // contain a double quote itself. Example: "color:red" becomes
                    // style="color:red" with a space on each side.
                    style = @" style=""" + style + @""" ";
                }
                else
                {
                    style = "";
                }
                // Name is dereferenced here, so a non-blank Value with a null Name throws. A name
                // that already starts with "layui-icon" is used as the whole class attribute; any
                // other name is prefixed with "layui-icon icon-".
                if (Name.StartsWith("layui-icon"))
                {
                    // With a blank Value the tag is left empty, so the glyph must come from the
                    // class alone.
                    return @"<i class=""" + Name + @""" " + style + ">" + (string.IsNullOrWhiteSpace(Value) ? "" : UnicodeValue) + @"</i>";
                }
                // Example: name "home", value "\e68e", style "color:red" gives <i
                // class="layui-icon icon-home"  style="color:red" >&#xe68e;</i>.
                return @"<i class=""layui-icon icon-" + Name + @""" " + style + ">" + (string.IsNullOrWhiteSpace(Value) ? "" : UnicodeValue) + @"</i>";
            }
        }
        #endregion

        #region 图标工具辅助方法
        /// <summary>
        /// 绑定一个图标值到本类
        /// </summary>
        public static Icon GetDefaultIcon(string title, string value, string name)
        {
            // Arguments come in as title, value, name and are passed to the constructor as value,
            // name, title. Every field below relies on this order.
            return new Icon(value, name, title);
        }
        #endregion
        #endregion
        #region Icon值定义
        /// <summary>
        /// Github
        /// </summary>
		public static Icon github = GetDefaultIcon("Github", "\\e6a7", "github");
        /// <summary>
        /// 月亮
        /// </summary>
		public static Icon moon = GetDefaultIcon("月亮", "\\e6c2", "moon");
        /// <summary>
        /// 错误
        /// </summary>
		public static Icon error = GetDefaultIcon("错误", "\\e693", "error");
        /// <summary>
        /// 成功
        /// </summary>
		public static Icon success = GetDefaultIcon("成功", "\\e697", "success");
        /// <summary>
        /// 问号
        /// </summary>
		public static Icon question = GetDefaultIcon("问号", "\\e699", "question");
        /// <summary>
        /// 锁定
        /// </summary>
		public static Icon _lock = GetDefaultIcon("锁定", "\\e69a", "lock");
        /// <summary>
        /// 显示
        /// </summary>
		public static Icon eye = GetDefaultIcon("显示", "\\e695", "eye");
        /// <summary>
        /// 隐藏
        /// </summary>
        public static Icon eye_invisible = GetDefaultIcon("隐藏", "\\e696", "eye-invisible");
        /// <summary>
        /// 清空/删除
        /// </summary>
		public static Icon clear = GetDefaultIcon("清空/删除", "\\e788", "clear");
        /// <summary>
        /// 退格
        /// </summary>
		public static Icon backspace = GetDefaultIcon("退格", "\\e694", "backspace");
        /// <summary>
        /// 禁用
        /// </summary>
		public static Icon disabled = GetDefaultIcon("禁用", "\\e6cc", "disabled");
        /// <summary>
        /// 感叹号/提示
        /// </summary>
		public static Icon tips_fill = GetDefaultIcon("感叹号/提示", "\\eb2e", "tips-fill");
        /// <summary>
        /// 测试/K线图
        /// </summary>
		public static Icon test = GetDefaultIcon("测试/K线图", "\\e692", "test");
        /// <summary>
        /// 音乐/音符
        /// </summary>
		public static Icon imusicii = GetDefaultIcon("音乐/音符", "\\e690", "music");
        /// <summary>
        /// Chrome
        /// </summary>
		public static Icon chrome = GetDefaultIcon("Chrome", "\\e68a", "chrome");
        /// <summary>
        /// Firefox
        /// </summary>
		public static Icon firefox = GetDefaultIcon("Firefox", "\\e686", "firefox");
        /// <summary>
        /// Edge
        /// </summary>
		public static Icon edge = GetDefaultIcon("Edge", "\\e68b", "edge");
        /// <summary>
        /// IE
        /// </summary>
		public static Icon ie = GetDefaultIcon("IE", "\\e7bb", "ie");
		public static Icon heart_fill = GetDefaultIcon("实心", "\\e68f", "heart-fill");
		public static Icon heart = GetDefaultIcon("空心", "\\e68c", "heart");
        /// <summary>
        /// 太阳/明亮
        /// </summary>
		public static Icon light = GetDefaultIcon("太阳/明亮", "\\e748", "light");
        /// <summary>
        /// 历史/时间
        /// </summary>
		public static Icon time = GetDefaultIcon("时间/历史", "\\e68d", "time");
        /// <summary>
        /// 蓝牙
        /// </summary>
		public static Icon bluetooth = GetDefaultIcon("蓝牙", "\\e689", "bluetooth");
        /// <summary>
        /// @艾特
        /// </summary>
		public static Icon at = GetDefaultIcon("@艾特", "\\e687", "at");
        /// <summary>
        /// 静音
        /// </summary>
		public static Icon mute = GetDefaultIcon("静音", "\\e685", "mute");
        /// <summary>
        /// 麦克风/录音
        /// </summary>
		public static Icon mike = GetDefaultIcon("录音/麦克风", "\\e6dc", "mike");
        /// <summary>
        /// 密钥/钥匙
        /// </summary>
		public static Icon key = GetDefaultIcon("密钥/钥匙", "\\e683", "key");
        /// <summary>
        /// 礼物/活动
        /// </summary>
		public static Icon gift = GetDefaultIcon("礼物/活动", "\\e627", "gift");
		public static Icon email = GetDefaultIcon("邮箱", "\\e618", "email");
        /// <summary>
        /// RSS
        /// </summary>
		public static Icon rss = GetDefaultIcon("RSS", "\\e808", "rss");
        /// <summary>
        /// WiFi
        /// </summary>
		public static Icon wifi = GetDefaultIcon("WiFi", "\\e7e0", "wifi");
        /// <summary>
        /// 退出/注销
        /// </summary>
		public static Icon logout = GetDefaultIcon("退出/注销", "\\e682", "logout");
        /// <summary>
        /// Android 安卓
        /// </summary>
		public static Icon android = GetDefaultIcon("Android 安卓", "\\e684", "android");
        /// <summary>
        /// Apple IOS 苹果
        /// </summary>
		public static Icon ios = GetDefaultIcon("Apple IOS 苹果", "\\e680", "ios");
        /// <summary>
        /// Windows
        /// </summary>
		public static Icon windows = GetDefaultIcon("Windows", "\\e67f", "windows");
        /// <summary>
        /// 穿梭框
        /// </summary>
		public static Icon transfer = GetDefaultIcon("穿梭框", "\\e691", "transfer");
        /// <summary>
        /// 客服
        /// </summary>
		public static Icon service = GetDefaultIcon("客服", "\\e626", "service");
        /// <summary>
        /// 减
        /// </summary>
		public static Icon subtraction = GetDefaultIcon("减", "\\e67e", "subtraction");
        /// <summary>
        /// 加
        /// </summary>
		public static Icon addition = GetDefaultIcon("加", "\\e624", "addition");
        /// <summary>
        /// 滑块
        /// </summary>
		public static Icon slider = GetDefaultIcon("滑块", "\\e714", "slider");
        /// <summary>
        /// 打印
        /// </summary>
		public static Icon print = GetDefaultIcon("打印", "\\e66d", "print");
        /// <summary>
        /// 导出
        /// </summary>
		public static Icon export = GetDefaultIcon("导出", "\\e67d", "export");
        /// <summary>
        /// 列
        /// </summary>
		public static Icon cols = GetDefaultIcon("列", "\\e610", "cols");
        /// <summary>
        /// 退出全屏
        /// </summary>
		public static Icon screen_restore = GetDefaultIcon("退出全屏", "\\e758", "screen-restore");
        /// <summary>
        /// 全屏
        /// </summary>
		public static Icon screen_full = GetDefaultIcon("全屏", "\\e622", "screen-full");
        /// <summary>
        /// 半星
        /// </summary>
		public static Icon rate_half = GetDefaultIcon("半星", "\\e6c9", "rate-half");
        /// <summary>
        /// 星星-空心
        /// </summary>
		public static Icon rate = GetDefaultIcon("星星-空心", "\\e67b", "rate");
        /// <summary>
        /// 星星-实心
        /// </summary>
		public static Icon rate_solid = GetDefaultIcon("星星-实心", "\\e67a", "rate-solid");
        /// <summary>
        /// 手机
        /// </summary>
		public static Icon cellphone = GetDefaultIcon("手机", "\\e678", "cellphone");
        /// <summary>
        /// 验证码
        /// </summary>
		public static Icon vercode = GetDefaultIcon("验证码", "\\e679", "vercode");
        /// <summary>
        /// 微信
        /// </summary>
		public static Icon login_wechat = GetDefaultIcon("微信", "\\e677", "login-wechat");
        /// <summary>
        /// QQ
        /// </summary>
		public static Icon login_qq = GetDefaultIcon("QQ", "\\e676", "login-qq");
        /// <summary>
        /// 微博
        /// </summary>
		public static Icon login_weibo = GetDefaultIcon("微博", "\\e675", "login-weibo");
        /// <summary>
        /// 密码
        /// </summary>
		public static Icon password = GetDefaultIcon("密码", "\\e673", "password");
        /// <summary>
        /// 用户名
        /// </summary>
		public static Icon username = GetDefaultIcon("用户名", "\\e66f", "username");
        /// <summary>
        /// 刷新-粗
        /// </summary>
		public static Icon refresh_3 = GetDefaultIcon("刷新-粗", "\\e9aa", "refresh-3");
        /// <summary>
        /// 授权
        /// </summary>
		public static Icon auz = GetDefaultIcon("授权", "\\e672", "auz");
        /// <summary>
        /// 左向右伸缩菜单，（用于切换）
        /// </summary>
		public static Icon spread_left = GetDefaultIcon("左向右伸缩菜单", "\\e66b", "spread-left");
        /// <summary>
        /// 右向左伸缩菜单，（用于切换）
        /// </summary>
		public static Icon shrink_right = GetDefaultIcon("右向左伸缩菜单", "\\e668", "shrink-right");
        /// <summary>
        /// 雪花
        /// </summary>
		public static Icon snowflake = GetDefaultIcon("雪花", "\\e6b1", "snowflake");
        /// <summary>
        /// 提示/说明
        /// </summary>
		public static Icon tips = GetDefaultIcon("提示说明", "\\e702", "tips");
        /// <summary>
        /// 便签
        /// </summary>
		public static Icon note = GetDefaultIcon("便签", "\\e66e", "note");
        /// <summary>
        /// 首页
        /// </summary>
		public static Icon home = GetDefaultIcon("主页", "\\e68e", "home");
        /// <summary>
        /// 高级
        /// </summary>
		public static Icon senior = GetDefaultIcon("高级", "\\e674", "senior");
        /// <summary>
        /// 刷新
        /// </summary>
		public static Icon refresh = GetDefaultIcon("刷新", "\\e669", "refresh");
        /// <summary>
        /// 刷新
        /// </summary>
		public static Icon refresh_1 = GetDefaultIcon("刷新", "\\e666", "refresh-1");
        /// <summary>
        /// 旗帜
        /// </summary>
		public static Icon flag = GetDefaultIcon("旗帜", "\\e66c", "flag");
        /// <summary>
        /// 主题
        /// </summary>
		public static Icon theme = GetDefaultIcon("主题", "\\e66a", "theme");
        /// <summary>
        /// 消息/通知
        /// </summary>
		public static Icon notice = GetDefaultIcon("消息-通知", "\\e667", "notice");
        /// <summary>
        /// 网站
        /// </summary>
		public static Icon website = GetDefaultIcon("网站", "\\e7ae", "website");
        /// <summary>
        /// 控制台
        /// </summary>
		public static Icon console = GetDefaultIcon("控制台", "\\e665", "console");
        /// <summary>
        /// 表情（惊讶）
        /// </summary>
		public static Icon face_surprised = GetDefaultIcon("表情-惊讶", "\\e664", "face-surprised");
        /// <summary>
        /// 设置/空心
        /// </summary>
		public static Icon set = GetDefaultIcon("设置-空心", "\\e716", "set");
        /// <summary>
        /// 模板-1
        /// </summary>
		public static Icon template_1 = GetDefaultIcon("模板", "\\e656", "template-1");
        /// <summary>
        /// 应用程序
        /// </summary>
		public static Icon app = GetDefaultIcon("应用", "\\e653", "app");
        /// <summary>
        /// 模板
        /// </summary>
		public static Icon template = GetDefaultIcon("模板", "\\e663", "template");
        /// <summary>
        /// 点赞
        /// </summary>
		public static Icon praise = GetDefaultIcon("赞", "\\e6c6", "praise");
        /// <summary>
        /// 点踩
        /// </summary>
		public static Icon tread = GetDefaultIcon("踩", "\\e6c5", "tread");
        /// <summary>
        /// 男
        /// </summary>
		public static Icon male = GetDefaultIcon("男", "\\e662", "male");
        /// <summary>
        /// 女
        /// </summary>
		public static Icon female = GetDefaultIcon("女", "\\e661", "female");
        /// <summary>
        /// 相机/空心
        /// </summary>
		public static Icon camera = GetDefaultIcon("相机-空心", "\\e660", "camera");
        /// <summary>
        /// 相机/实心
        /// </summary>
		public static Icon camera_fill = GetDefaultIcon("相机-实心", "\\e65d", "camera-fill");
        /// <summary>
        /// 菜单/水平
        /// </summary>
		public static Icon more = GetDefaultIcon("菜单-水平", "\\e65f", "more");
        /// <summary>
        /// 菜单/垂直
        /// </summary>
		public static Icon more_vertical = GetDefaultIcon("菜单-垂直", "\\e671", "more-vertical");
        /// <summary>
        /// 金额-人民币
        /// </summary>
		public static Icon rmb = GetDefaultIcon("金额-人民币", "\\e65e", "rmb");
        /// <summary>
        /// 金额-美元
        /// </summary>
		public static Icon dollar = GetDefaultIcon("金额-美元", "\\e659", "dollar");
        /// <summary>
        /// 钻石-等级
        /// </summary>
		public static Icon diamond = GetDefaultIcon("钻石-等级", "\\e735", "diamond");
        /// <summary>
        /// 火
        /// </summary>
		public static Icon fire = GetDefaultIcon("火", "\\e756", "fire");
        /// <summary>
        /// 返回
        /// </summary>
		public static Icon return_icon = GetDefaultIcon("返回", "\\e65c", "return");
        /// <summary>
        /// 位置/地图
        /// </summary>
		public static Icon location = GetDefaultIcon("位置-地图", "\\e715", "location");
        /// <summary>
        /// 办公/阅读
        /// </summary>
		public static Icon read = GetDefaultIcon("办公-阅读", "\\e705", "read");
        /// <summary>
        /// 调查
        /// </summary>
		public static Icon survey = GetDefaultIcon("调查", "\\e6b2", "survey");
        /// <summary>
        /// 表情（笑脸）
        /// </summary>
		public static Icon face_smile = GetDefaultIcon("表情-微笑", "\\e6af", "face-smile");
        /// <summary>
        /// 表情/哭泣
        /// </summary>
		public static Icon face_cry = GetDefaultIcon("表情-哭泣", "\\e69c", "face-cry");
        /// <summary>
        /// 购物/车
        /// </summary>
		public static Icon cart_simple = GetDefaultIcon("购物车", "\\e698", "cart-simple");
        /// <summary>
        /// 购物车
        /// </summary>
		public static Icon cart = GetDefaultIcon("购物车", "\\e657", "cart");
        /// <summary>
        /// 下一页
        /// </summary>
		public static Icon next = GetDefaultIcon("下一页", "\\e65b", "next");
        /// <summary>
        /// 上一页
        /// </summary>
		public static Icon prev = GetDefaultIcon("上一页", "\\e65a", "prev");
        /// <summary>
        /// 上传/空心/拖拽
        /// </summary>
		public static Icon upload_drag = GetDefaultIcon("上传-空心-拖拽", "\\e681", "upload-drag");
        /// <summary>
        /// 上传/实心
        /// </summary>
		public static Icon upload = GetDefaultIcon("上传-实心", "\\e67c", "upload");
        /// <summary>
        /// 下载/空心
        /// </summary>
		public static Icon download_circle = GetDefaultIcon("下载-圆圈", "\\e601", "download-circle");
        /// <summary>
        /// 组件
        /// </summary>
		public static Icon component = GetDefaultIcon("组件", "\\e857", "component");
        /// <summary>
        /// 文件/粗
        /// </summary>
		public static Icon file_b = GetDefaultIcon("文件-粗", "\\e655", "file-b");
        /// <summary>
        /// 个人/用户
        /// </summary>
		public static Icon user = GetDefaultIcon("用户", "\\e770", "user");
        /// <summary>
        /// 发现/实心
        /// </summary>
		public static Icon find_fill = GetDefaultIcon("发现-实心", "\\e670", "find-fill");
        /// <summary>
        /// 加载loading图片方式2
        /// </summary>
		public static Icon loading = GetDefaultIcon("loading", "\\e63d", "loading");
        /// <summary>
        /// 加载loading图片方式1
        /// </summary>
		public static Icon loading_1 = GetDefaultIcon("loading", "\\e63e", "loading-1");
        /// <summary>
        /// 添加1
        /// </summary>
		public static Icon add_1 = GetDefaultIcon("添加", "\\e654", "add-1");
        /// <summary>
        /// 播放
        /// </summary>
		public static Icon play = GetDefaultIcon("播放", "\\e652", "play");
        /// <summary>
        /// 暂停
        /// </summary>
		public static Icon pause = GetDefaultIcon("暂停", "\\e651", "pause");
        /// <summary>
        /// 音频/耳机
        /// </summary>
		public static Icon headset = GetDefaultIcon("音频-耳机", "\\e6fc", "headset");
        /// <summary>
        /// 视频
        /// </summary>
		public static Icon video = GetDefaultIcon("视频", "\\e6ed", "video");
        /// <summary>
        /// 语音/声音
        /// </summary>
		public static Icon voice = GetDefaultIcon("语音-声音", "\\e688", "voice");
        /// <summary>
        /// 消息/通知-喇叭
        /// </summary>
		public static Icon speaker = GetDefaultIcon("消息-通知-喇叭", "\\e645", "speaker");
        /// <summary>
        /// 字体/删除线
        /// </summary>
		public static Icon fonts_del = GetDefaultIcon("删除线", "\\e64f", "fonts-del");
        /// <summary>
        /// 代码
        /// </summary>
		public static Icon fonts_code = GetDefaultIcon("代码", "\\e64e", "fonts-code");
        /// <summary>
        /// HTML源码
        /// </summary>
		public static Icon fonts_html = GetDefaultIcon("HTML", "\\e64b", "fonts-html");
        /// <summary>
        /// 字体/加粗
        /// </summary>
		public static Icon fonts_strong = GetDefaultIcon("字体加粗", "\\e62b", "fonts-strong");
        /// <summary>
        /// 链接/取消
        /// </summary>
		public static Icon unlink = GetDefaultIcon("删除链接", "\\e64d", "unlink");
        /// <summary>
        /// 图片
        /// </summary>
		public static Icon picture = GetDefaultIcon("图片", "\\e64a", "picture");
        /// <summary>
        /// 链接
        /// </summary>
		public static Icon link = GetDefaultIcon("链接", "\\e64c", "link");
        /// <summary>
        /// 表情（笑脸）/粗
        /// </summary>
		public static Icon face_smile_b = GetDefaultIcon("表情-笑-粗", "\\e650", "face-smile-b");
        /// <summary>
        /// 靠左对齐
        /// </summary>
		public static Icon align_left = GetDefaultIcon("左对齐", "\\e649", "align-left");
        /// <summary>
        /// 居右对齐
        /// </summary>
		public static Icon align_right = GetDefaultIcon("右对齐", "\\e648", "align-right");
        /// <summary>
        /// 居中对齐
        /// </summary>
		public static Icon align_center = GetDefaultIcon("居中对齐", "\\e647", "align-center");
        /// <summary>
        /// 字体/下划线
        /// </summary>
		public static Icon fonts_u = GetDefaultIcon("字体-下划线", "\\e646", "fonts-u");
        /// <summary>
        /// 字体/斜体
        /// </summary>
		public static Icon fonts_i = GetDefaultIcon("字体-斜体", "\\e644", "fonts-i");
        /// <summary>
        /// Tabs 选项卡
        /// </summary>
		public static Icon tabs = GetDefaultIcon("Tabs 选项卡", "\\e62a", "tabs");
        /// <summary>
        /// 单选框/选中
        /// </summary>
		public static Icon radio = GetDefaultIcon("单选框-选中", "\\e643", "radio");
        /// <summary>
        /// 单选框/候选
        /// </summary>
		public static Icon circle = GetDefaultIcon("单选框-候选", "\\e63f", "circle");
        /// <summary>
        /// 编辑
        /// </summary>
		public static Icon edit = GetDefaultIcon("编辑", "\\e642", "edit");
        /// <summary>
        /// 分享
        /// </summary>
		public static Icon share = GetDefaultIcon("分享", "\\e641", "share");
        /// <summary>
        /// 删除
        /// </summary>
		public static Icon delete = GetDefaultIcon("删除", "\\e640", "delete");
        /// <summary>
        /// 表单
        /// </summary>
		public static Icon form = GetDefaultIcon("表单", "\\e63c", "form");
        /// <summary>
        /// 手机/细体
        /// </summary>
		public static Icon cellphone_fine = GetDefaultIcon("手机-细体", "\\e63b", "cellphone-fine");
        /// <summary>
        /// 聊天/对话/沟通
        /// </summary>
		public static Icon dialogue = GetDefaultIcon("聊天 对话 沟通", "\\e63a", "dialogue");
        /// <summary>
        /// 字体/样式清除
        /// </summary>
		public static Icon fonts_clear = GetDefaultIcon("文字格式化", "\\e639", "fonts-clear");
        /// <summary>
        /// 窗口
        /// </summary>
		public static Icon layer = GetDefaultIcon("窗口", "\\e638", "layer");
        /// <summary>
        /// 日期
        /// </summary>
		public static Icon date = GetDefaultIcon("日期", "\\e637", "date");
        /// <summary>
        /// 水/下雨
        /// </summary>
		public static Icon water = GetDefaultIcon("水 下雨", "\\e636", "water");
        /// <summary>
        /// 代码/圆圈
        /// </summary>
		public static Icon code_circle = GetDefaultIcon("代码-圆圈", "\\e635", "code-circle");
        /// <summary>
        /// 轮播/组图
        /// </summary>
		public static Icon carousel = GetDefaultIcon("轮播组图", "\\e634", "carousel");
        /// <summary>
        /// 翻页
        /// </summary>
		public static Icon prev_circle = GetDefaultIcon("翻页", "\\e633", "prev-circle");
        /// <summary>
        /// 布局
        /// </summary>
		public static Icon layouts = GetDefaultIcon("布局", "\\e632", "layouts");
        /// <summary>
        /// 工具
        /// </summary>
		public static Icon util = GetDefaultIcon("工具", "\\e631", "util");
        /// <summary>
        /// 模板/选择模板
        /// </summary>
		public static Icon templeate_1 = GetDefaultIcon("选择模板", "\\e630", "templeate-1");
        /// <summary>
        /// 上传/圆圈
        /// </summary>
		public static Icon upload_circle = GetDefaultIcon("上传-圆圈", "\\e62f", "upload-circle");
        /// <summary>
        /// 树
        /// </summary>
		public static Icon tree = GetDefaultIcon("树", "\\e62e", "tree");
        /// <summary>
        /// 表格
        /// </summary>
		public static Icon table = GetDefaultIcon("表格", "\\e62d", "table");
        /// <summary>
        /// 图表
        /// </summary>
		public static Icon chart = GetDefaultIcon("图表", "\\e62c", "chart");
        /// <summary>
        /// 图表/报表/屏幕
        /// </summary>
		public static Icon chart_screen = GetDefaultIcon("图标 报表 屏幕", "\\e629", "chart-screen");
        /// <summary>
        /// 引擎
        /// </summary>
		public static Icon engine = GetDefaultIcon("引擎", "\\e628", "engine");
        /// <summary>
        /// 下三角
        /// </summary>
		public static Icon triangle_d = GetDefaultIcon("下三角", "\\e625", "triangle-d");
        /// <summary>
        /// 右三角
        /// </summary>
		public static Icon triangle_r = GetDefaultIcon("右三角", "\\e623", "triangle-r");
        /// <summary>
        /// 文件
        /// </summary>
		public static Icon file = GetDefaultIcon("文件", "\\e621", "file");
        /// <summary>
        /// 设置/小型
        /// </summary>
		public static Icon set_sm = GetDefaultIcon("设置-小型", "\\e620", "set-sm");
        /// <summary>
        /// 减少/圆圈
        /// </summary>
		public static Icon reduce_circle = GetDefaultIcon("减少-圆圈", "\\e616", "reduce-circle");
        /// <summary>
        /// 添加/圆圈
        /// </summary>
		public static Icon add_circle = GetDefaultIcon("添加-圆圈", "\\e61f", "add-circle");
        /// <summary>
        /// 404
        /// </summary>
		public static Icon _404 = GetDefaultIcon("404", "\\e61c", "404");
        /// <summary>
        /// 关于
        /// </summary>
		public static Icon about = GetDefaultIcon("关于", "\\e60b", "about");
        /// <summary>
        /// 箭头/向上
        /// </summary>
		public static Icon up = GetDefaultIcon("箭头 向上", "\\e619", "up");
        /// <summary>
        /// 箭头/向下
        /// </summary>
		public static Icon down = GetDefaultIcon("箭头 向下", "\\e61a", "down");
        /// <summary>
        /// 箭头/向左
        /// </summary>
		public static Icon left = GetDefaultIcon("箭头 向左", "\\e603", "left");
        /// <summary>
        /// 箭头/向右
        /// </summary>
		public static Icon right = GetDefaultIcon("箭头 向右", "\\e602", "right");
        /// <summary>
        /// 圆点
        /// </summary>
		public static Icon circle_dot = GetDefaultIcon("圆点", "\\e617", "circle-dot");
        /// <summary>
        /// 搜索
        /// </summary>
		public static Icon search = GetDefaultIcon("搜索", "\\e615", "search");
        /// <summary>
        /// 设置/实心
        /// </summary>
		public static Icon set_fill = GetDefaultIcon("设置-实心", "\\e614", "set-fill");
        /// <summary>
        /// 群组
        /// </summary>
		public static Icon group = GetDefaultIcon("群组", "\\e613", "group");
        /// <summary>
        /// 好友
        /// </summary>
		public static Icon friends = GetDefaultIcon("好友", "\\e612", "friends");
        /// <summary>
        /// 回复/评论/实心
        /// </summary>
		public static Icon reply_fill = GetDefaultIcon("回复 评论 实心", "\\e611", "reply-fill");
        /// <summary>
        /// 菜单/隐身/实心
        /// </summary>
		public static Icon menu_fill = GetDefaultIcon("菜单 隐身 实心", "\\e60f", "menu-fill");
        /// <summary>
        /// 记录/日志
        /// </summary>
		public static Icon log = GetDefaultIcon("记录", "\\e60e", "log");
        /// <summary>
        /// 图片-细体
        /// </summary>
		public static Icon picture_fine = GetDefaultIcon("图片-细体", "\\e60d", "picture-fine");
        /// <summary>
        /// 表情（笑脸）/细体
        /// </summary>
		public static Icon face_smile_fine = GetDefaultIcon("表情-笑-细体", "\\e60c", "face-smile-fine");
        /// <summary>
        /// 列表
        /// </summary>
		public static Icon list = GetDefaultIcon("列表", "\\e60a", "list");
        /// <summary>
        /// 发布/纸飞机
        /// </summary>
		public static Icon release = GetDefaultIcon("发布 纸飞机", "\\e609", "release");
        /// <summary>
        /// OK/对
        /// </summary>
		public static Icon ok = GetDefaultIcon("对 OK", "\\e605", "ok");
        /// <summary>
        /// 帮助
        /// </summary>
		public static Icon help = GetDefaultIcon("帮助", "\\e607", "help");
        /// <summary>
        /// 客服/聊天
        /// </summary>
		public static Icon chat = GetDefaultIcon("客服", "\\e606", "chat");
        /// <summary>
        /// 置顶
        /// </summary>
		public static Icon top = GetDefaultIcon("top 置顶", "\\e604", "top");
        /// <summary>
        /// 收藏/空心
        /// </summary>
		public static Icon star = GetDefaultIcon("收藏-空心", "\\e600", "star");
        /// <summary>
        /// 收藏/实心
        /// </summary>
		public static Icon star_fill = GetDefaultIcon("收藏-实心", "\\e658", "star-fill");
        /// <summary>
        /// 关闭/实心
        /// </summary>
		public static Icon close_fill = GetDefaultIcon("关闭-实心", "\\1007", "close-fill");
        /// <summary>
        /// 关闭/空心
        /// </summary>
		public static Icon close = GetDefaultIcon("关闭-空心", "\\1006", "close");
        /// <summary>
        /// 正确
        /// </summary>
		public static Icon ok_circle = GetDefaultIcon("正确", "\\1005", "ok-circle");
        /// <summary>
        /// 添加/圆圈/细体
        /// </summary>
		public static Icon add_circle_fine = GetDefaultIcon("添加-圆圈-细体", "\\e608", "add-circle-fine");
        #endregion

    }
}
