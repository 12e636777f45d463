/*
 * Watermark item kinds; Image, value 0, is the only member.
 */
namespace Lanravia.Enum
{
    public enum WaterMarkItemType
    {
        Image
    }
}
