/*
 * Upload storage targets with Description labels: Local 0, QiNiu 1.
 */
using System.ComponentModel;

namespace Lanravia.Enum
{
    public enum UploadMode
    {
        [Description("本地服务器")]
     
      Local, [Description("七牛服务器")]
        QiNiu
    }
}
