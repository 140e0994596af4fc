/*
 * Moves an entity straight to a point, either at constant speed or with exponential or bounce
 * easing; each method returns the parent's async action task, which completes at the end of the
 * move. MoveLeftRightAction and MoveOutside compute a target point and then call Run.
 */
using Elvelin.MyFarm.Entities;
using CocosSharp;
using System.Threading.Tasks;

namespace Elvelin.MyFarm.Animations
{
    public class MoveAction
    {
        protected BaseEntity Parent;
        public float Speed { get; set; }

        public MoveAction(BaseEntity parent, float speed = 250)
        {
            Speed = speed;
            Parent = parent;
        }

        public virtual Task<CCActionState> Run(CCPoint location)
        {
            // E.g. 250 units at Speed 250 and Scale 1 takes 1 s.
            var moveTo = new CCMoveTo(CCPoint.Distance(Parent.PositionWorldspace, location) / (Speed * GlobalSettings.Scale), location);
            return Parent.RunActionAsync(moveTo);
        }

        public virtual Task<CCActionState> RunExponentialOut(CCPoint location)
        {
            // The eased variants use distance divided by Speed alone as the duration; the easing
            // changes only the pace along the straight path.
            var easeAction = new CCEaseExponentialOut(new CCMoveTo(CCPoint.Distance(Parent.PositionWorldspace, location) / (Speed), location));
            return Parent.RunActionAsync(easeAction);
        }

        public virtual Task<CCActionState> RunExponentialIn(CCPoint location)
        {
            var easeAction = new CCEaseExponentialIn(new CCMoveTo(CCPoint.Distance(Parent.PositionWorldspace, location) / (Speed), location));
            return Parent.RunActionAsync(easeAction);
        }

        public virtual Task<CCActionState> RunBounceOut(CCPoint location)
        {
            var bounceOut = new CCEaseBounceOut(new CCMoveTo(CCPoint.Distance(Parent.PositionWorldspace, location) / (Speed), location));
            return Parent.RunActionAsync(bounceOut);
        }
    }
}
