/*
 * Flies an entity straight to a point at constant speed while turning it, over 0.2 s, to face the
 * target; the returned task follows only the move, not the rotation.
 */
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Interfaces;
using CocosSharp;
using System;
using System.Threading.Tasks;

namespace Elvelin.MyFarm.Animations
{
    public class FlyAction : IFlyAction
    {
        public float Speed { get; set; }
        public BaseEntity Parent { get; private set; }

        public FlyAction(BaseEntity parent, float speed = 250)
        {
            Speed = speed;
            Parent = parent;
        }

        public Task<CCActionState> Run(CCPoint location)
        {
            // Duration is distance over scaled speed: 500 units at Speed 250 and Scale 1 takes 2
            // s.
            var moveTo = new CCMoveTo(CCPoint.Distance(Parent.PositionWorldspace, location) / (Speed * GlobalSettings.Scale), location);
            var deltaY = location.Y - Parent.PositionWorldspace.Y;
            var deltaX = location.X - Parent.PositionWorldspace.X;

            // 0 means facing up: a target straight to the right gives atan2 of 0, so 90.
            var angel = (-1) * CCMathHelper.ToDegrees((float) Math.Atan2(deltaY, deltaX)) + 90;
            var rotateTo = new CCRotateTo(0.2f, angel);

            Parent.RunActionAsync(rotateTo);
            return Parent.RunActionAsync(moveTo);
        }
    }
}
