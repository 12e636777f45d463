namespace Lanravia
{
    /// <summary>
    /// 接收
    /// </summary>
    /// <param name="subject"></param>
    public delegate void AcceptDelegate<TSubject>(TSubject subject);
}
