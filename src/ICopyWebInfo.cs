/*
 * Abstract contract for copying settings between a new and an old WebInfo.
 */
namespace Lanravia
{
    public abstract class ICopyWebInfo
    {
        public abstract void Copy(WebInfo newWebInfo, WebInfo oldWebInfo);
    }
}
