/*
 * A night-only star with a random rotation, scale and blink speed. StartMainAnimation starts a
 * frame animation that repeats forever, and Dismiss fades the star out with a disappear action
 * before removing and disposing it.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Sounds;
using CocosSharp;
using System;

namespace Elvelin.MyFarm.Entities
{
    public class Star : BaseEntitySheet, IDynamicObject, IAutoDismiss
    {
        #region ctor

        public Star() : base("Images/Star/star.plist")
        {
            AnchorPoint = CCPoint.AnchorMiddle;
            // Next(0, 180) gives whole degrees from 0 to 179.
            Rotation = new Random().Next(0, 180);
            // Next(30, 50) / 100f gives 0.30 to 0.49.
            ScaleCustom = new Random().Next(30, 50) / 100f;
            LayerOrder = LayerOrder.RainbowAndStars;
            IsMoving = false;
            DayTimeAllowed = DayTime.Night;
            // The third argument is drawn from 0.10 to 0.39, so stars blink at different rates;
            // Butterfly passes a fixed 0.1f in the same slot.
            _blinkFramesAction = new FramesAction(this, null, new Random().Next(10, 40) / 100f);
            _disappearAction = new DisappearAction(this, 3);

            Sound = new BaseSound("Sounds/appear02_silent.wav", 0.1f);
        }

        #endregion

        #region props

        public LayerOrder LayerOrder { get; set; }

        public DayTime DayTimeAllowed { get; set; }

        public bool IsMoving { get; set; }

        DisappearAction _disappearAction;

        FramesAction _blinkFramesAction;

        #endregion

        #region public methods

        /// <summary>
        /// This is async void: the caller continues while the star fades. Parent must be non-null
        /// when the fade ends.
        /// </summary>
        public async void Dismiss()
        {
            await _disappearAction.Run();
            Parent.RemoveChild(this);
            Dispose();
        }

        public void StartMainAnimation()
        {
            RunAction(_blinkFramesAction.RepeatForever);
        }

        #endregion
    }
}
