/*
 * Moves an entity to a target point at a fixed on-screen speed while it swings back and forth like
 * a balloon. Only the move decides when the returned task finishes.
 */
using System.Threading.Tasks;
using Elvelin.MyFarm.Entities;
using CocosSharp;
using Elvelin.MyFarm.Interfaces;

namespace Elvelin.MyFarm.Animations
{
    public class FlyAsBaloon : IFlyAction
    {
        public float MaxDegrees { get; set; }

        public float Speed { get; set; }

        public BaseEntity Parent { get; private set; }

        public FlyAsBaloon(BaseEntity parent, float maxDegrees, float speed = 250)
        {
            MaxDegrees = maxDegrees;
            Speed = speed;
            Parent = parent;
        }

        public Task<CCActionState> Run(CCPoint location)
        {
            // Duration is distance divided by scaled speed. For example, 500 units at speed 250
            // with scale 1 takes 2 seconds, so long and short trips move at the same rate.
            CCMoveTo moveTo = new CCMoveTo(CCPoint.Distance(Parent.PositionWorldspace, location) / (Speed * GlobalSettings.Scale), location);

            CCRotateTo rotateToPlus = new CCRotateTo(2f, -MaxDegrees);
            CCRotateTo rotateToMinus = new CCRotateTo(2f, MaxDegrees);
            // Swings between -MaxDegrees and +MaxDegrees, taking 2 seconds for each leg, with no
            // end.
            CCRepeatForever repeat = new CCRepeatForever(rotateToMinus, rotateToPlus);
            // The swing's task is not kept or awaited. Only the move task is returned.
            Parent.RunActionAsync(repeat);

            return Parent.RunActionAsync(moveTo);
        }
    }
}
