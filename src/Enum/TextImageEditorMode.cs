/*
 * Editor item kinds: Text 0, Image 1, Title 2.
 */
namespace Lanravia.Enum
{
    public enum TextImageEditorMode
    {
        Text=0,
        Image=1,
        Title=2
    }
}
