/*
 * Ban duration kinds; Forever is 0, so it is the default value.
 */
namespace Lanravia.Enum
{
    public enum BanType
    {

        Forever = 0,
        TimeLimit =1 
    }
}
