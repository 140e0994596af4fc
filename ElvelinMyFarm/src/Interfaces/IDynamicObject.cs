/*
 * Contract for an object's drawing order, allowed time of day and moving flag, plus starting its
 * main animation and dismissing it.
 */
using Elvelin.MyFarm.Enums;

namespace Elvelin.MyFarm.Interfaces
{
    public interface IDynamicObject
    {
        LayerOrder LayerOrder { get; set; }
        DayTime DayTimeAllowed { get; set; }
        bool IsMoving { get; set; }
        void StartMainAnimation();
        void Dismiss();
    }
}
