/*
 * Base for ground objects that walk sideways until they are off screen and then remove themselves.
 * StartMainAnimation heads right, and it turns the object at once if it starts in the right half.
 * A click reverses the direction and flips the sprite. When a walk ends, Dismiss runs to the
 * current destination at run-away speed and then disposes the object.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Interfaces;
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    public abstract class BaseDynamicLandObject : BaseEntity, IDynamicLandObject, IDynamicObject
    {
        protected MoveAction MoveAction;
        protected MoveAction RunAwayAction;
        protected CCPoint RightMax;
        protected CCPoint LeftMax;
        protected CCPoint Destination;

        public DayTime DayTimeAllowed { get; set; }

        public bool IsMoving { get; set; }

        public LayerOrder LayerOrder { get; set; }

        public FramesAction WalkAction { get; set; }

        public BaseDynamicLandObject(string fileName) : base(fileName)
        {
            // Only a plist sprite sheet gets a walking frame animation; a plain image leaves
            // WalkAction null, and the null checks below then skip the animation.
            if (fileName.EndsWith("plist")) { WalkAction = new FramesAction(new BaseEntitySheet(fileName), null, 0.1f); }
            RunAwayAction = new MoveAction(this, 250);
        }

        public override void OnEnter()
        {
            // The edge points use StartPoint.Y and the scaled size, so StartPoint must be set
            // before the node enters the scene.
            RightMax = new CCPoint(Gs.MaxX + ScaledContentSize.Width, StartPoint.Y);
            LeftMax = new CCPoint(-ScaledContentSize.Width, StartPoint.Y);
            base.OnEnter();
        }

        public virtual async void Dismiss()
        {
            RunAction(new StopAction(this));
            if (WalkAction != null) { RunAction(WalkAction.RepeatForever); }
            // Dismiss runs to the current Destination at speed 250, so when Walk calls it after
            // arriving, the object is already at that point.
            await RunAwayAction.Run(Destination);

            RunAction(new StopAction(this));
            RemoveFromParent();
            Dispose();
        }

        public void StartMainAnimation()
        {
            Destination = RightMax;
            Walk(Destination);

            // An object that starts right of center is turned at once by OnClick, so it walks off
            // to the left instead.
            if (Position.X > Gs.MaxX / 2) { OnClick(); }
        }

        public async void Walk(CCPoint location)
        {
            RunAction(new StopAction(this));
            if (WalkAction != null) { RunAction(WalkAction.RepeatForever); }

            // Walk uses MoveAction, which this class does not create; a subclass must assign it
            // before walking starts.
            await MoveAction.Run(location);

            RunAction(new StopAction(this));
            Dismiss();
        }

        public virtual void OnClick()
        {
            RunAction(new StopAction(this));
            PlayIfIsNotPlaying();

            // The destination toggles between the two edges; FlipX is true while heading left.
            if (Destination == RightMax)
            {
                Destination = LeftMax;
                FlipX = true;
            }
            else
            {
                Destination = RightMax;
                FlipX = false;
            }

            Walk(Destination);
        }
    }
}
