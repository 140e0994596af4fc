/*
 * Message carrying a global time; its subscribers here ignore the value and add ten per delivery.
 */
namespace Elvelin.MyFarm.Events
{
    public class ScheduledTime
    {
        public long GlobalTime { get; private set; }

        public ScheduledTime(long globalTime)
        {
            GlobalTime = globalTime;
        }
    }
}
