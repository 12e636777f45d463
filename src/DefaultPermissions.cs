/*
 * Declares a plain data holder with a title, a title value, a URL and a display flag. The strings
 * default to empty and the flag to false.
 */
namespace Lanravia
{
    #region   权限默认测试菜单
    /// <summary>
    /// Every property simply reads or writes its backing field, with no checks.
    /// </summary>
    public class DefaultPermissions
    {
        private string _Title = string.Empty;
        private string _TitleValue = string.Empty;
        private string _Url = string.Empty;
        private bool _IsDisplay = false;
        #region   属性    public string Title
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
        #endregion
        #region   属性    public string TitleValue
        public string TitleValue
        {
            get { return _TitleValue; }
            set { _TitleValue = value; }
        }
        #endregion

        #region   属性    public string Url
        public string Url
        {
            get { return _Url; }
            set { _Url = value; }
        }
        #endregion
        #region   属性    public bool IsDisplay
        public bool IsDisplay
        {
            get { return _IsDisplay; }
            set { _IsDisplay = value; }
        }
        #endregion
    }
    #endregion
}
