/*
 * Defines an animated bee that hovers in random hops until it is sent somewhere. MoveRandom loops
 * random fly actions while FlyRandom is set. Move clears that flag, so the loop ends after its
 * current hop, and flies directly to a point. MoveOut sends the bee to a random point outside the
 * left or right edge, then removes and disposes it. Wing frames repeat while the bee flies.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Helpers;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Sounds;
using CocosSharp;
using System;
using System.Threading.Tasks;

namespace Elvelin.MyFarm.Entities
{
    public class Bee : BaseEntitySheet, IDynamicObject, IAutoDismiss
    {
        public LayerOrder LayerOrder { get; set; }
        public DayTime DayTimeAllowed { get; set; }

        public bool FlyDone { get; set; }
        public FramesAction FlyFramesAction { get; set; }
        public bool FlyRandom { get; private set; }
        public FlyRandomAction FlyRandomAction { get; set; }
        public IFlyAction FlyAction { get; set; }

        public bool IsMoving { get; set; }

        public Bee() : base("Images/Bee/bee.plist")
        {
            AnchorPoint = CCPoint.AnchorMiddle;
            FlyDone = true;
            // Next(80, 100) gives 80 to 99, so the scale falls between 0.28 and 0.3465; for
            // example, 90 gives 90 * 0.35 / 100 = 0.315.
            Scale = (new Random().Next(80, 100) * 0.35f) / 100;
            FlyFramesAction = new FramesAction(this, null, 0.05f);
            FlyAction = new FlyAsBeeAction(this, 250);
            // The random hops reuse FlyAction, so hovering and directed flights share one fly
            // action and its speed.
            FlyRandomAction = new FlyRandomAction(FlyAction, 5, 0.14f, 0.05f);
            IsMoving = true;
            DayTimeAllowed = DayTime.Day;
            LayerOrder = LayerOrder.OnGrass2;

            Sound = new BaseSound("Sounds/bee01.wav", 3);
        }

        public void Dismiss()
        {
            MoveOut();
        }

        public async Task Move(CCPoint location)
        {
            FlyRandom = false;

            var stopAction = new StopAction(this);

            // The wing frames repeat until the stop action below halts this sprite's actions after
            // arrival.
            RunAction(FlyFramesAction.RepeatForever);
            await FlyAction.Run(location);
            RunAction(stopAction);
        }

        public async void MoveOut()
        {
            var stopAction = new StopAction(this);
            RunAction(stopAction);

            var point = GameHelpers.GetRandomPositionLeftRightOutside(VisibleBoundsWorldspace);
            await Move(point);

            Parent.RemoveChild(this);
            Dispose();
        }

        public async void MoveRandom()
        {
            FlyRandom = true;

            var startStopAction = new StopAction(this);
            RunAction(FlyFramesAction.RepeatForever);

            // The flag is checked only between hops, so Move stops the loop at the end of the hop
            // in progress.
            while (FlyRandom)
            {
                await FlyRandomAction.Run();
            }
        }

        public void StartMainAnimation()
        {
            MoveRandom();
        }
    }
}
