/*
 * Defines the nodes of the admin side menu. PermissionsMenuItem is one flat entry as loaded for a
 * role. PermissionsParentMenuItem is a top-level entry carrying its children, built by
 * AdminHelper.ChangeMenu from a flat list.
 */
namespace Lanravia
{
    #region   左侧菜单
    /// <summary>
    /// A single menu entry. ParentId 0 marks it as top level, and any other value names its
    /// parent's ID. Strings default to empty, IDs to 0 and IsOpenNew to false.
    /// </summary>
    public class PermissionsMenuItem
    {
        private string _Title = string.Empty;
        private long _ID = 0;
        private long _ParentId = 0;
        private string _IconCode = string.Empty;
        private string _Url = string.Empty;
        private bool _IsOpenNew = false;
        #region   属性    public long ID
        public long ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        #endregion
        #region   属性    public long ParentId
        public long ParentId
        {
            get { return _ParentId; }
            set { _ParentId = value; }
        }
        #endregion
        #region   属性    public string Title
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
        #endregion

        #region   属性    public string IconCode
        public string IconCode
        {
            get { return _IconCode; }
            set { _IconCode = value; }
        }
        #endregion

        #region   属性    public string Url
        public string Url
        {
            get { return _Url; }
            set { _Url = value; }
        }
        #endregion
        #region   属性    public bool IsOpenNew
        public bool IsOpenNew
        {
            get { return _IsOpenNew; }
            set { _IsOpenNew = value; }
        }

        #endregion

    }
    #endregion


    #region   左侧菜单
    /// <summary>
    /// Has the same fields as PermissionsMenuItem plus Childs. ChangeMenu copies a top-level
    /// entry's values into it field by field.
    /// </summary>
    public class PermissionsParentMenuItem
    {
        private string _Title = string.Empty;
        private long _ID = 0;
        private long _ParentId = 0;
        private string _IconCode = string.Empty;
        private string _Url = string.Empty;
        private bool _IsOpenNew = false;
        /// <summary>
        /// Null until ChangeMenu appends the first child, so code that reads it must handle null
        /// for a parent with no children.
        /// </summary>
        private System.Collections.Generic.IList<PermissionsMenuItem> _Childs;
        #region   属性    public long ID
        public long ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        #endregion
        #region   属性    public long ParentId
        public long ParentId
        {
            get { return _ParentId; }
            set { _ParentId = value; }
        }
        #endregion
        #region   属性    public string Title
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
        #endregion

        #region   属性    public string IconCode
        public string IconCode
        {
            get { return _IconCode; }
            set { _IconCode = value; }
        }
        #endregion

        #region   属性    public string Url
        public string Url
        {
            get { return _Url; }
            set { _Url = value; }
        }
        #endregion
        #region   属性    public bool IsOpenNew
        public bool IsOpenNew
        {
            get { return _IsOpenNew; }
            set { _IsOpenNew = value; }
        }
        #endregion

        #region   属性    public System.Collections.Generic.IList<PermissionsMenuItem> Childs
        /// <summary>
        /// Holds the flat child entries in the order they appeared in the source list.
        /// </summary>
        public System.Collections.Generic.IList<PermissionsMenuItem> Childs
        {
            get { return _Childs; }
            set { _Childs = value; }
        }
        #endregion
    }
    #endregion
}
