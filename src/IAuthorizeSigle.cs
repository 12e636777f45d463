namespace Lanravia
{
   /// <summary>
   /// Implementations trim sessions beyond the licensed admin or user count.
   /// </summary>
   public interface IAuthorizeSigle
    { /// <summary>
      /// 处理后台授权事件,如果有超过用户数
      /// </summary>
        void ClearAdmin();
          /// <summary>
      /// 处理用户授权事件,如果有超过用户数
      /// </summary>
        void ClearUser();
    }
}
