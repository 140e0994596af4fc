/*
 * Defines a balloon sprite that rises from the lower middle of the screen to a random point above
 * the top edge, using a balloon-style fly action. StartMainAnimation picks and stores that point,
 * awaits Move and then removes and disposes the sprite. Dismiss goes through MoveOut, which stops
 * current actions, quadruples the fly speed and heads for the same stored point.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Sounds;
using CocosSharp;
using System;
using System.Threading.Tasks;

namespace Elvelin.MyFarm.Entities
{
    public class Baloon : BaseEntity, IDynamicObject
    {
        public LayerOrder LayerOrder { get; set; }
        public DayTime DayTimeAllowed { get; set; }

        public bool FlyDone { get; set; }
        public IFlyAction FlyAction { get; set; }

        public bool IsMoving { get; set; }

        private CCPoint _hiddenPoint;

        public Baloon() : base("Images/Baloon/balloon-flying.png")
        {
            AnchorPoint = CCPoint.AnchorMiddle;
            FlyDone = true;
            FlyAction = new FlyAsBaloon(this, 5, 50);
            IsMoving = true;
            DayTimeAllowed = DayTime.Day;
            LayerOrder = LayerOrder.OnGrass1;

            // StartPoint is only stored here; Position is not set from it in this constructor.
            StartPoint = new CCPoint(Gs.MaxX / 2, Gs.MaxY / 6);

            BlendFunc = CCBlendFunc.NonPremultiplied;
        }

        public void Dismiss()
        {
            MoveOut();
        }

        public async Task Move(CCPoint location)
        {
            var stopAction = new StopAction(this);

            await FlyAction.Run(location);
            RunAction(stopAction);
        }

        public async void MoveOut()
        {
            var stopAction = new StopAction(this);
            RunAction(stopAction);

            // MoveOut uses the point stored by StartMainAnimation, so it expects that method to
            // have run first.
            FlyAction.Speed *= 4;

            await Move(_hiddenPoint);

            Parent.RemoveChild(this);
            Dispose();
        }

        public async void StartMainAnimation()
        {
            // Next(-300, 300) gives -300 to 299, so the sideways drift is -3.0 to 2.99 scaled
            // widths; for example, 150 gives 1.5 widths to the right.
            var placementRandom = new Random().Next(-300, 300) / 100f * ScaledContentSize.Width;
            // The y sits one scaled height above the top edge, so the balloon is fully hidden when
            // it arrives.
            _hiddenPoint = new CCPoint(PositionX + placementRandom, Gs.MaxY + ScaledContentSize.Height);
            await Move(_hiddenPoint);

            Parent.RemoveChild(this);
            Dispose();
        }
    }
}
