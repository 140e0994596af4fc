/*
 * Message carrying an inactivity count; WalkingAnimalsService changes animal whenever the count is
 * a multiple of three.
 */
namespace Elvelin.MyFarm.Events
{
    public class ScheduledInactivity
    {
        public int InactivityTime { get; private set; }

        public ScheduledInactivity(int inactivityTime)
        {
            InactivityTime = inactivityTime;
        }
    }
}
