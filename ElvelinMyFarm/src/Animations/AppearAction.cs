/*
 * Makes an entity grow from nothing to full size. The constructor collapses its Y scale, its X
 * scale or both, depending on the direction. Run later animates both axes to a scale of 1 over the
 * stored time.
 */
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Enums;
using CocosSharp;
using System.Threading.Tasks;

namespace Elvelin.MyFarm.Animations
{
    public class AppearAction 
    {
        protected BaseEntity Parent;

        protected float TimeToTakeInSec { get; set; }

        public AppearAction(BaseEntity parent, float timeToTakeInSec, Direction? direction = null)
        {
            Parent = parent;

            if(direction == Direction.Vertical)
            {
                parent.ScaleY = 0;
            }

            if (direction == Direction.Horizontal)
            {
                parent.ScaleX = 0;
            }

            // A null direction collapses both axes. Run always targets 1 on X and Y, so an axis
            // that was not collapsed is also set to 1 if it started at another scale.
            if(direction == null)
            {
                parent.Scale = 0f;
            }

            TimeToTakeInSec = timeToTakeInSec;

        }

        public virtual Task<CCActionState> Run()
        {
            CCScaleTo action = new CCScaleTo(TimeToTakeInSec, 1f, 1f);
            return Parent.RunActionAsync(action);
        }
    }
}
