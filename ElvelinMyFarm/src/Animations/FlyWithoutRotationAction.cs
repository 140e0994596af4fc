/*
 * Moves an entity straight to a point with no rotation or flip, taking distance divided by Speed
 * times GlobalSettings.Scale seconds; the returned task completes when the move ends.
 */
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Interfaces;
using CocosSharp;
using System.Threading.Tasks;

namespace Elvelin.MyFarm.Animations
{
    public class FlyWithoutRotationAction : IFlyAction
    {
        public float Speed { get; set; }
        public BaseEntity Parent { get; private set; }

        public FlyWithoutRotationAction(BaseEntity parent, float speed = 250)
        {
            Speed = speed;
            Parent = parent;
        }

        public Task<CCActionState> Run(CCPoint location)
        {
            var moveTo = new CCMoveTo(CCPoint.Distance(Parent.PositionWorldspace, location) / (Speed * GlobalSettings.Scale), location);

            return Parent.RunActionAsync(moveTo);
        }
    }
}
