/*
 * Download outcome: None is 0 and the default, then Success, Failed.
 */
namespace Lanravia.Enum
{
    public enum HasDownloadStatus
    {
        None,
        Success,
        Failed
    }
}
