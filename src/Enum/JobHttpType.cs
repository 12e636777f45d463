/*
 * HTTP methods for jobs: Get, Post, Put, Delete, numbered 0 to 3.
 */
namespace Lanravia.Enum
{
    public enum JobHttpType
    {
        Get,
        Post,
        Put,
        Delete
    }
}
