/*
 * How a job runs: Function, HttpClientUrl or HttpWebRequestUrl, 0 to 2.
 */
namespace Lanravia.Enum
{
    public enum JobType
    {
        Function,
        HttpClientUrl,
        HttpWebRequestUrl
    }
}
