/*
 * Defines a ball that enters as a moving land object just off the left edge, sits in the OnGrass2
 * layer and is allowed by day and night. StartMainAnimation runs the appear action. OnClick makes
 * the ball hop and land with a bounce while a sound plays. Dismiss drops it by 0.6 of Gs.MaxY
 * before it leaves the scene and is disposed.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Sounds;
using CocosSharp;
using System;

namespace Elvelin.MyFarm.Entities
{
    public class Ball : BaseDynamicLandObject, IDynamicLandObject
    {
        /// <summary>
        /// Stays set for the whole hop, so taps that arrive while a hop is running are ignored
        /// rather than starting a second jump from a mid-air position.
        /// </summary>
        private bool _clicked;

        public Ball() : base("Images/Ball/ball.png")
        {
            this.AnchorPoint = CCPoint.AnchorMiddleBottom;
            StartPoint = new CCPoint(0 - this.ScaledContentSize.Width, Gs.GrassMaxY / 3);
            // Next's upper bound is exclusive, so the scale lies between 0.70 and 0.99.
            ScaleCustom = new Random().Next(70, 100) / 100f;
            this.Position = StartPoint;
            DayTimeAllowed = DayTime.DayAndNight;
            LayerOrder = LayerOrder.OnGrass2;
            IsMoving = true;
            Sound = new BaseSound("Sounds/appear07.wav", 1.7f);
        }

        public DayTime DayTimeAllowed
        { get; set; }

        public bool IsMoving
        { get; set; }
        public LayerOrder LayerOrder
        { get; set; }

        public async void Dismiss()
        {
            CCPoint endPoint = this.Position.Offset(0, -Gs.MaxY * 0.6f);
            var action = new MoveAction(this, 700);
            await action.Run(endPoint);
            this.RemoveFromParent(true);
            this.Dispose();
        }

        public async void OnClick()
        {
            if (_clicked)
                return;

            _clicked = true;
            Sound = new BaseSound("Sounds/appear04.wav", 1);
            var soundTask = PlayIfIsNotPlaying(Sound);

            // The hop height is the unscaled content width. The start position is kept so the
            // bounce lands on the exact spot the hop began from.
            CCPoint endPoint = this.Position.Offset(0, this.ContentSize.Width);
            CCPoint locationLow = this.Position;

            await new MoveAction(this, 300).RunExponentialIn(endPoint);
            await new MoveAction(this, 100).RunBounceOut(locationLow);


            await soundTask;
            _clicked = false;
        }

        public async void StartMainAnimation()
        {
            var action = new AppearAction(this, 0.5f);
            await action.Run();
        }
    }
}
