/*
 * A cow drawn from a sprite sheet, with a repeating frame animation that callers start and stop,
 * and with taps on it reported through OnClick. The touch listener is registered in the
 * constructor, so taps are checked from the moment the node exists.
 */
using System;
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Interfaces;
using CocosSharp;
using System.Collections.Generic;

namespace Elvelin.MyFarm.Entities
{
    public class CowFront : BaseEntitySheet
    {
        #region ctor

        public CowFront()
                : base("Images/Cow/cowFront.plist")
        {
            MainAnimAction = new FramesAction(this, null, 0.5f);

            AnchorPoint = CCPoint.AnchorMiddleBottom;

            _touchListener = new CCEventListenerTouchAllAtOnce();
            _touchListener.OnTouchesEnded = OnTouchesEnded;
            AddEventListener(_touchListener, this);
        }

        #endregion

        #region props

        public FramesAction MainAnimAction { get; private set; }

        #endregion

        #region methods

        CCEventListenerTouchAllAtOnce _touchListener;
        /// <summary>
        /// This is a public delegate field; while it is null, taps that hit the cow do nothing.
        /// </summary>
        public Action<CCPoint> OnClick;

        void OnTouchesEnded(List<CCTouch> touches, CCEvent touchEvent)
        {
            // Only the first touch of the batch is tested, copied into a new point.
            var point = new CCPoint(touches[0].Location.X, touches[0].Location.Y);

            // The same factor and minimum size are used by WalkingAnimalsGroup's hit test
            // defaults.
            if (ContainsPoint(point, 1.0f, 100f))
            {
                OnClick?.Invoke(point);
            }
        }

        public void RunAnimation()
        {
            RunAction(MainAnimAction.RepeatForever);
        }

        public void StopAnimation()
        {
            // A new stop action is built on every call.
            var stopAction = new StopAction(this);
            RunAction(stopAction);
        }

        #endregion
    }
}
