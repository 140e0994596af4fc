// Stands in for CocosSharp: actions and their states, run in time by the nodes' scheduler.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CocosSharp
{
    public abstract class CCAction
    {
        protected internal virtual CCActionState StartAction(CCNode target) => new CCActionState(this, target);
    }

    public class CCActionState
    {
        internal readonly TaskCompletionSource<CCActionState> Completion = new TaskCompletionSource<CCActionState>();
        internal bool Stopped;

        public CCActionState(CCAction action, CCNode target)
        {
            Action = action;
            Target = target;
        }

        public CCAction Action { get; }
        public CCNode Target { get; }
        public virtual bool IsDone => true;

        public virtual void Step(float dt)
        {
        }

        // time runs from 0 to 1 over the action.
        public virtual void Update(float time)
        {
        }

        // Ends the state once its action is done and completes RunActionAsync.
        internal void Finish()
        {
            Stopped = true;
            Completion.TrySetResult(this);
        }
    }

    public class CCFiniteTimeAction : CCAction
    {
        protected CCFiniteTimeAction()
        {
        }

        protected CCFiniteTimeAction(float duration)
        {
            Duration = duration;
        }

        public float Duration { get; set; }

        public virtual CCFiniteTimeAction Reverse() => throw new NotSupportedException();

        protected internal override CCActionState StartAction(CCNode target) => new CCFiniteTimeActionState(this, target);
    }

    public class CCFiniteTimeActionState : CCActionState
    {
        readonly Action<float> update;

        public CCFiniteTimeActionState(CCFiniteTimeAction action, CCNode target, Action<float> update = null) : base(action, target)
        {
            Duration = action.Duration;
            this.update = update;
        }

        public float Duration { get; }
        public float Elapsed { get; protected set; }
        public override bool IsDone => Elapsed >= Duration;

        public override void Step(float dt)
        {
            // CocosSharp's first step sets Elapsed to zero and ignores dt, but this stub adds dt
            // from the first step, so an action here is one tick further along. A duration of zero
            // or less goes straight to 1, so a CCMoveTo with duration 0 lands on its end at the
            // first step.
            Elapsed += dt;
            Update(Duration <= 0 ? 1 : Math.Min(1, Elapsed / Duration));
        }

        public override void Update(float time) => update?.Invoke(time);
    }

    public class CCMoveTo : CCFiniteTimeAction
    {
        public CCMoveTo(float duration, CCPoint position) : base(duration)
        {
            PositionEnd = position;
        }

        public CCPoint PositionEnd { get; }

        protected internal override CCActionState StartAction(CCNode target)
        {
            var start = target.Position;
            var delta = PositionEnd - start;
            return new CCFiniteTimeActionState(this, target, t => target.Position = start + delta * t);
        }
    }

    public class CCScaleTo : CCFiniteTimeAction
    {
        public CCScaleTo(float duration, float scale) : this(duration, scale, scale)
        {
        }

        public CCScaleTo(float duration, float scaleX, float scaleY) : base(duration)
        {
            EndScaleX = scaleX;
            EndScaleY = scaleY;
        }

        public float EndScaleX { get; }
        public float EndScaleY { get; }

        protected internal override CCActionState StartAction(CCNode target)
        {
            float sx = target.ScaleX, sy = target.ScaleY;
            return new CCFiniteTimeActionState(this, target, t =>
            {
                target.ScaleX = sx + (EndScaleX - sx) * t;
                target.ScaleY = sy + (EndScaleY - sy) * t;
            });
        }
    }

    public class CCRotateTo : CCFiniteTimeAction
    {
        public CCRotateTo(float duration, float deltaAngle) : base(duration)
        {
            DistanceAngle = deltaAngle;
        }

        public float DistanceAngle { get; }

        protected internal override CCActionState StartAction(CCNode target)
        {
            // Turns the short way round, as the engine does.
            var start = target.Rotation % 360;
            var diff = DistanceAngle - start;
            if (diff > 180) diff -= 360;
            if (diff < -180) diff += 360;
            return new CCFiniteTimeActionState(this, target, t => target.Rotation = start + diff * t);
        }
    }

    public class CCRotateBy : CCFiniteTimeAction
    {
        public CCRotateBy(float duration, float deltaAngle) : base(duration)
        {
            AngleDelta = deltaAngle;
        }

        public float AngleDelta { get; }

        protected internal override CCActionState StartAction(CCNode target)
        {
            var start = target.Rotation;
            return new CCFiniteTimeActionState(this, target, t => target.Rotation = start + AngleDelta * t);
        }
    }

    public class CCAnimation
    {
        public CCAnimation(List<CCSpriteFrame> frames, float delayPerUnit)
        {
            Frames = frames;
            DelayPerUnit = delayPerUnit;
        }

        public List<CCSpriteFrame> Frames { get; }
        public float DelayPerUnit { get; }
    }

    // Steps the target sprite through the animation's frames.
    public class CCAnimate : CCFiniteTimeAction
    {
        public CCAnimate(CCAnimation animation) : base(animation.Frames.Count * animation.DelayPerUnit)
        {
            Animation = animation;
        }

        public CCAnimation Animation { get; }

        protected internal override CCActionState StartAction(CCNode target)
        {
            var frames = Animation.Frames;
            return new CCFiniteTimeActionState(this, target, t =>
            {
                if (frames.Count == 0 || !(target is CCSprite sprite))
                    return;
                var frame = frames[Math.Min(frames.Count - 1, (int)(t * frames.Count))];
                if (sprite.SpriteFrame != frame)
                    sprite.SpriteFrame = frame;
            });
        }
    }

    public class CCRepeat : CCFiniteTimeAction
    {
        public CCRepeat(CCFiniteTimeAction action, uint times) : base(action.Duration * times)
        {
            InnerAction = action;
            Times = times;
        }

        public CCFiniteTimeAction InnerAction { get; }
        public uint Times { get; }

        protected internal override CCActionState StartAction(CCNode target)
        {
            var inner = InnerAction.StartAction(target);
            uint done = 0;
            return new CCFiniteTimeActionState(this, target, t =>
            {
                var total = t * Times;
                while (done < Times && total >= done + 1)
                {
                    inner.Update(1);
                    if (++done < Times)
                        inner = InnerAction.StartAction(target);
                }
                if (done < Times)
                    inner.Update(total - done);
            });
        }
    }

    // Runs the given actions one after another, for ever.
    public class CCRepeatForever : CCAction
    {
        public CCRepeatForever(params CCFiniteTimeAction[] actions)
        {
            Actions = actions;
        }

        public CCFiniteTimeAction[] Actions { get; }

        protected internal override CCActionState StartAction(CCNode target) => new RepeatForeverState(this, target);

        class RepeatForeverState : CCActionState
        {
            readonly CCFiniteTimeAction[] actions;
            int index;
            CCActionState current;

            public RepeatForeverState(CCRepeatForever action, CCNode target) : base(action, target)
            {
                actions = action.Actions;
                current = actions[0].StartAction(target);
            }

            public override bool IsDone => false;

            public override void Step(float dt)
            {
                current.Step(dt);
                // Carries the overshoot into the next action; zero-length actions wait a tick.
                for (int i = 0; i < actions.Length && current.IsDone; i++)
                {
                    var over = current is CCFiniteTimeActionState f ? f.Elapsed - f.Duration : 0;
                    index = (index + 1) % actions.Length;
                    current = actions[index].StartAction(Target);
                    if (over <= 0)
                        break;
                    current.Step(over);
                }
            }
        }
    }

    public abstract class CCActionEase : CCFiniteTimeAction
    {
        protected CCActionEase(CCFiniteTimeAction action) : base(action.Duration)
        {
            InnerAction = action;
        }

        public CCFiniteTimeAction InnerAction { get; }

        protected abstract float Ease(float t);

        protected internal override CCActionState StartAction(CCNode target)
        {
            var inner = InnerAction.StartAction(target);
            return new CCFiniteTimeActionState(this, target, t => inner.Update(Ease(t)));
        }
    }

    public class CCEaseExponentialOut : CCActionEase
    {
        public CCEaseExponentialOut(CCFiniteTimeAction action) : base(action)
        {
        }

        protected override float Ease(float t) => t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
    }

    public class CCEaseExponentialIn : CCActionEase
    {
        public CCEaseExponentialIn(CCFiniteTimeAction action) : base(action)
        {
        }

        protected override float Ease(float t) => t <= 0 ? 0 : t >= 1 ? 1 : (float)Math.Pow(2, 10 * (t - 1));
    }

    public class CCEaseBounceOut : CCActionEase
    {
        public CCEaseBounceOut(CCFiniteTimeAction action) : base(action)
        {
        }

        protected override float Ease(float t)
        {
            if (t < 1 / 2.75f)
                return 7.5625f * t * t;
            if (t < 2 / 2.75f)
                return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
            if (t < 2.5f / 2.75f)
                return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
            return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
        }
    }
}
