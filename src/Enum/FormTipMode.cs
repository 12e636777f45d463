/*
 * Five form tip display modes, FixTip being the default at 0.
 */
namespace Lanravia.Enum
{
    public enum FormTipMode
    {
        FixTip,
        AutoTip,
        SingleTip,
        AlertTip,
        FollowTip
    }
}
