/*
 * Time-of-day values; DayAndNight covers objects allowed at either time.
 */
namespace Elvelin.MyFarm.Enums
{
    public enum DayTime
    {
        Day,
        Night,
        DayAndNight
    }
}
