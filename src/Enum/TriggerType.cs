/*
 * Trigger kinds: Simple, which is 0 and the default, or Cron.
 */
namespace Lanravia.Enum
{
    public enum TriggerType
    {
        Simple,
        Cron
    }
}
