/*
 * Flies an entity to a point while only tilting it: the sprite flips horizontally toward the side
 * it travels to, and its rotation is measured from level flight and optionally clamped. The
 * near-instant rotation is not awaited; the returned task tracks the move.
 */
using System;
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Interfaces;
using CocosSharp;
using System.Threading.Tasks;

namespace Elvelin.MyFarm.Animations
{
    public class FlyAsBeeAction : IFlyAction
    {
        public float Speed { get; set; }
        public BaseEntity Parent { get; private set; }
        private float? _maxAngel;

        public FlyAsBeeAction(BaseEntity parent, float speed = 250, float? maxAngel = null)
        {
            Speed = speed;
            Parent = parent;
            _maxAngel = maxAngel;
        }

        public Task<CCActionState> Run(CCPoint location)
        {
            var time = CCPoint.Distance(Parent.PositionWorldspace, location) / (Speed * GlobalSettings.Scale);

            var deltaY = location.Y - Parent.PositionWorldspace.Y;
            var deltaX = location.X - Parent.PositionWorldspace.X;

            var moveTo = new CCMoveTo(time, location);
            var angel = 0f;

            // Reset first so that a leftward or purely vertical flight shows the unflipped sprite.
            Parent.FlipX = false;
            // atan2(dx, dy) measures from vertical, so the ±90 offsets make level flight 0; e.g.
            // dx = dy > 0 gives 45 - 90 = -45.
            if (deltaX > 0)
            {
                Parent.FlipX = true;
                angel = CCMathHelper.ToDegrees((float) Math.Atan2(deltaX, deltaY)) - 90;
            }
            else
            {
                angel = CCMathHelper.ToDegrees((float)Math.Atan2(deltaX, deltaY)) + 90;
                
            }

            if (_maxAngel != null)
            {
                // Clamps the tilt while keeping its sign, e.g. a maximum of 30 turns -45 into -30;
                // with no maximum any tilt is kept.
                if (Math.Abs(angel) > _maxAngel)
                {
                    var sign = (angel >= 0) ? 1 : -1;
                    angel = _maxAngel.Value*sign;
                    moveTo = new CCMoveTo(time, location);
                }
            }

            var rotateTo = new CCRotateTo(0.01f, angel);

            Parent.RunActionAsync(rotateTo);

             return Parent.RunActionAsync(moveTo);

        }
    }
}
