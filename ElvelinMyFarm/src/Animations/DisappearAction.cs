/*
 * Shrinks an entity to nothing over a set time, returning the parent's async task, which completes
 * when the shrink ends. With no direction both axes scale to zero; Vertical or Horizontal
 * collapses only that axis and keeps the other's current scale.
 */
using Elvelin.MyFarm.Enums;
using System.Threading.Tasks;
using Elvelin.MyFarm.Entities;
using CocosSharp;

namespace Elvelin.MyFarm.Animations
{
    public class DisappearAction
    {

        protected BaseEntity Parent;
        protected float TimeToTakeInSec { get; set; }
        private Direction? _direction;
       

        public DisappearAction(BaseEntity parent, float timeToTakeInSec, Direction? direction = null)
        {
            Parent = parent;
            TimeToTakeInSec = timeToTakeInSec;
            _direction = direction;
        }

        public virtual Task<CCActionState> Run()
        {

        var scaleToSmall = new CCScaleTo(TimeToTakeInSec, 0f);
             
             // Any other Direction value keeps the uniform shrink built above.
             if (_direction == Direction.Vertical)
             {
                 scaleToSmall =  new CCScaleTo(TimeToTakeInSec, Parent.ScaleX, 0f);
             }

             if (_direction == Direction.Horizontal)
             {
                 scaleToSmall = new CCScaleTo(TimeToTakeInSec, 0f, Parent.ScaleY);
             }           


            return Parent.RunActionAsync(scaleToSmall);
        }
    }
}
