/*
 * Drives a balloon sprite that floats up off screen and can be popped or sent away.
 * StartMainAnimation picks the off-screen _hiddenPoint and flies there. MoveOut flies to that same
 * point at ten times the speed, so it relies on StartMainAnimation having run first. Every path
 * ends by removing the node from its parent and disposing it, so nothing on it should be used
 * afterwards.
 */
using System;
using System.Threading.Tasks;
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Animations.Particle;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Helpers;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Sounds;
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    public class BaloonKid : BaseEntitySheet
    {
        /// <summary>
        /// Exit target above the top edge, set by StartMainAnimation and reused by MoveOut.
        /// </summary>
        private CCPoint _hiddenPoint;

        private Explosion _explosion;

        public DayTime DayTimeAllowed { get; set; }

        public LayerOrder LayerOrder { get; }

        public bool IsMoving { get; set; }

        public bool FlyDone { get; set; }

        public IFlyAction FlyAction { get; set; }

        public BaseSound ExplesionSound { get; set; }

        public BaloonKid() : base(@"Images/BaloonKid/baloonKid.plist")
        {
            AnchorPoint = CCPoint.AnchorMiddle;
            FlyDone = true;
            FlyAction = new FlyAsBaloon(this, 5, 50);
            IsMoving = true;
            DayTimeAllowed = DayTime.Day;
            LayerOrder = LayerOrder.OnGrass4;
            BlendFunc = CCBlendFunc.NonPremultiplied;

            ExplesionSound = new BaseSound(@"Sounds/baloonKidPop02.wav", 0.4f);
            _explosion = new Explosion();
        }

        public async Task Move(CCPoint location)
        {
            var stopAction = new StopAction(this);
            await FlyAction.Run(location);
            RunAction(stopAction);
        }

        public async void MoveOut()
        {
            // The frame is captured before the stop action and put back right after it, so the
            // balloon keeps the frame it was showing.
            var spriteFrame = SpriteFrame;
            var stopAction = new StopAction(this);
            RunAction(stopAction);
            SpriteFrame = spriteFrame;

            var sound = new BaseSound(@"Sounds/baloonKidPop03.wav", 3f);
            var soundTask = PlayAndStopBefore(sound, 0);
            FlyAction.Speed = FlyAction.Speed * 10;
            await Move(_hiddenPoint);
            await soundTask;
            Parent.RemoveChild(this, true);
            Dispose();
        }

        public async void StartMainAnimation()
        {
            // Next(-300, 300) yields -300..299, so the drift ranges from -3.00 to 2.99 scaled
            // widths. With a width of 40 and a draw of 150, the drift is 1.5 * 40 = 60 to the
            // right.
            var randomDirection = new Random().Next(-300, 300) / 100f * ScaledContentSize.Width;
            // Y sits one scaled height above Gs.MaxY, so the sprite is fully out of view when it
            // arrives.
            _hiddenPoint = new CCPoint(PositionX + randomDirection, Gs.MaxY + ScaledContentSize.Height);
            await Move(_hiddenPoint);
            Parent.RemoveChild(this, true);
            Dispose();
        }

        public void Explode()
        {
            Visible = false;
            PlayAndStopBefore(ExplesionSound);
            _explosion.Show(Position);
            Parent.RemoveChild(this);
            Dispose();
        }

    }
}
