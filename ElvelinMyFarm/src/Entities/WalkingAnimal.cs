/*
 * Gives shared behavior to animals built from a body and a head sprite that walk on and off
 * screen, talk when tapped, and may carry a box or a talk bubble. Walk loops the body frames while
 * MoveAction moves the node, then stops the node's actions. FlipX flips every child sprite except
 * the bubble and negates the X of the head and of each registered add-on. The walk-in and walk-out
 * methods set facing, position and box state, walk, then show or hide the bubble; the walk-outs
 * end by removing and disposing the animal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Sounds;

using PointF = CocosSharp.CCPoint;

namespace Elvelin.MyFarm.Entities
{
    public abstract class WalkingAnimal : BaseEntity, IWalkingAnimal
    {
        protected WalkingAnimalBody Body;
        protected WalkingAnimalHead Head;
        /// <summary>
        /// These are child entities whose X position is negated when FlipX changes; subclasses add
        /// them.
        /// </summary>
        protected List<BaseEntity> AddOns;
        protected MoveAction MoveAction;
        private bool _flipX;

        /// <summary>
        /// Audio engine id of the last talk effect, kept so it can be stopped before the next talk
        /// starts.
        /// </summary>
        protected int? TalkSoundId;

        public BoxEntity Box { get; set; }

        public TalkBubble TalkBubble { get; set; } 

        public WalkingAnimal() 
        {
           MoveAction= new MoveAction(this,350);
           AddOns = new List<BaseEntity>();
        }

        public virtual bool FlipX
        {
            get
            {
                return _flipX;
            }
            set
            {
                // The talk bubble is left out, so it is neither flipped nor moved.
                var sprites = Children.Where(x => x is CocosSharp.CCSprite && !(x is TalkBubble));
                foreach(var s in sprites)
                {
                    // Positions change only when the value actually changes, so setting the same
                    // value twice does not move the head back; the sprite flip flag is applied
                    // either way.
                    if (value != _flipX)
                    {
                        // Only head children have their position negated here, for example X -190
                        // becomes 190.
                        if (s is WalkingAnimalHead)
                            s.Position = s.Position.InvertX;
                    }
                    (s as CocosSharp.CCSprite).FlipX = value;
                }
                // Each add-on is mirrored once, after the sprites.
                if (value != _flipX)
                {
                    foreach(var addOn in AddOns)
                    {
                        addOn.Position = addOn.Position.InvertX;
                    }
                }
                // The new value is stored last so the comparisons above still see the old one.
                _flipX = value;
            }
        }

        public PointF? HiddenPointRight { get; set; }

        public PointF? HiddenPointLeft
        {
            get
            {
                // Mirrors HiddenPointRight about the screen's vertical center line and keeps Y.
                // With MaxX 1000 and a right X of 1200, the left X is 500 - 700 = -200.
                if (HiddenPointRight == null)
                    return null;

                var middleX = Gs.MaxX / 2;
                var hiddenPointX = middleX - Math.Abs(HiddenPointRight.Value.X - (Gs.MaxX / 2));
                return new PointF(hiddenPointX, HiddenPointRight.Value.Y);
            }
        }

        public bool IsWalking { get; set; }
        public BaseSound TalkSound { get; set; }

        public virtual async Task Talk()
        {
            if (TalkSound == null)
                return;

            // The mouth frames run once while the sound task runs on a pool thread; both are
            // awaited before the head is stopped.
            var mouthTask = Head.RunActionAsync(Head.TalkAction.RunOnce);
            PublishClickCount();
            //play sound
            var soundTask = Task.Run(async () =>
            {
                //Stop sounnd
                if (TalkSoundId.HasValue)
                {
                    // Cuts off this animal's previous talk sound so that repeated taps do not
                    // overlap.
                    CocosSharp.CCAudioEngine.SharedEngine.StopEffect(TalkSoundId.Value);
                }
                TalkSoundId = CocosSharp.CCAudioEngine.SharedEngine.PlayEffect(TalkSound.Url, false);
                // The task lasts the sound's LengthInSec, so Talk waits that long before stopping
                // the mouth.
                await Task.Delay((int)(TalkSound.LengthInSec * 1000));
            });

            //wait for finish
            await Task.WhenAll(mouthTask, soundTask);

            RunAction(new StopAction(Head));
        }

        protected void PublishClickCount()
        {
            // Statistics failures are swallowed so that a tap never throws from here. The event
            // name is "Clicks_" plus the type name, for example Clicks_Cow.
            try {
            //Statistics
            EventAggregatorPortable.EventAggregator.Instance.PublishEvent(
                new EventAggregatorPortable.GlobalEvents.StatisticsGenerated(
                    new EventAggregatorPortable.GlobalEvents.Statistics { ClickCounter = 1, Name = "Clicks_" + this.ToString() }));
            }catch(Exception)
            {

            }
        }

        public void OnClick(PointF point)
        {
            // A carried box takes every tap, so neither the bubble nor the animal talks while the
            // box is set.
            if(Box !=null)
            {
                Box.OnClick();
                return;
            }

            //TalkBubble
            if (TalkBubble != null && TalkBubble.ContainsPoint(point))
            {
                // The bubble is given the concrete animal type, for example Cow.
                var typeToTalk = this.GetType();
                TalkBubble.Talk(typeToTalk);
                return;
            }

            // Talk's task is not awaited, so the tap handler returns at once.
            Talk();
        }

        public virtual async Task Walk(PointF location)
        {
            IsWalking = true;
            // The body frames loop during the move; afterwards the node's actions are stopped, and
            // IsWalking is true only for this span.
            Body.RunAction(Body.WalkAction.RepeatForever);
            await MoveAction.Run(location);
            this.RunAction(new StopAction(this));
            IsWalking = false;
        }

        /// <summary>
        /// Without a HiddenPointRight, the animal starts one scaled width past the right edge at
        /// its start Y and walks to StartPoint; the bubble appears only when no box is carried.
        /// </summary>
        public async void WalkinFromRight()
        {
            //set position
            this.Position = HiddenPointRight ?? new PointF(Gs.MaxX + this.ScaledContentSize.Width, this.StartPoint.Y);
            await Walk(new PointF(StartPoint.X, StartPoint.Y));

            if (TalkBubble != null && Box==null)
                await TalkBubble?.ShowUp();
        }

        public async void WalkinFromLeft()
        {
            // The animal faces the other way for the walk in from the left and faces back on
            // arrival; the box is told of each direction change.
            FlipX = true;
            if(Box !=null)
            {
                Box.WalkingFromLeft();
            }

            //set position
            this.Position = HiddenPointLeft ?? new PointF(-this.ScaledContentSize.Width, this.StartPoint.Y);
            await Walk(new PointF(StartPoint.X, StartPoint.Y));
            FlipX = false;

            if (Box != null)
            {
                Box.WalkingFromRight();
            }

            if (TalkBubble != null && Box == null)
                await TalkBubble.ShowUp();
        }

        public async void WalkoutLeft()
        {
            this.FlipX = false;
            Task talkTask = null;
            if (TalkBubble != null)
                talkTask = TalkBubble?.Hide();

            // The animal walks until fully past the left edge while the bubble hides; the hide is
            // awaited before Dismiss.
            await Walk(new PointF(-this.ScaledContentSize.Width, StartPoint.Y));
            if(talkTask!=null)
                await talkTask;

            Dismiss();
        }

        public async void WalkoutRight()
        {
            // Mirrors WalkoutLeft toward the right edge, flipping the animal and telling the box
            // first.
            this.FlipX = true;
            if (Box != null)
            {
                Box.WalkingFromLeft();
            }
            Task talkTask = null;
            if (TalkBubble != null)
                talkTask = TalkBubble?.Hide();

            await Walk(new PointF(Gs.MaxX + this.ScaledContentSize.Width, StartPoint.Y));
            if (talkTask != null)
                await talkTask;

            Dismiss();
        }

        public void Dismiss()
        {
            // After this the animal is detached and disposed, so it must not be used again.
            RemoveFromParent(true);
            Dispose();
        }

        public override string ToString()
        {
            return this.GetType().Name;
        }


        public virtual async Task ShowTalkBubble()
        {
            // The bubble shows only when there is no box or the box has been dismissed.
            if (TalkBubble != null && (Box==null || Box.IsDismissed()))
            {
                await TalkBubble.ShowUp();
            }
        }
    }
}
