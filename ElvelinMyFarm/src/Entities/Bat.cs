/*
 * Runs a night bat that wanders at random until it is asked to leave. MoveRandom repeats
 * FlyRandomAction while FlyRandom is true. Move clears that flag, so any directed flight,
 * including MoveOut through Dismiss, ends the wandering once the random step in progress
 * completes. Wing frames repeat during a flight, and a stop action halts them on arrival.
 */
using System;
using System.Threading.Tasks;
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Helpers;
using Elvelin.MyFarm.Interfaces;
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    public class Bat : BaseEntitySheet, IDynamicObject, IAutoDismiss
    {
        public LayerOrder LayerOrder { get; set; }

        public DayTime DayTimeAllowed { get; set; }

        public bool FlyDone { get; set; }

        public FramesAction FlyFramesAction { get; set; }

        /// <summary>
        /// Loop condition for MoveRandom; it is checked after each random step, and only Move sets
        /// it false.
        /// </summary>
        public bool FlyRandom { get; private set; }

        public FlyRandomAction FlyRandomAction { get; set; }

        public IFlyAction FlyAction { get; set; }

        public bool IsMoving { get; set; }

        public Bat()
            : base(@"Images/Bat/bat.plist")
        {
            AnchorPoint = CCPoint.AnchorMiddle;
            FlyDone = true;
            FlyFramesAction = new FramesAction(this, null, 0.05f);
            FlyAction = new FlyAsBeeAction(this, 250);
            FlyRandomAction = new FlyRandomAction(FlyAction, 5, 0.14f, 0.05f);
            IsMoving = true;
            DayTimeAllowed = DayTime.Night;
            LayerOrder = LayerOrder.OnGrass2;
        }

        public void Dismiss()
        {
            MoveOut();
        }

        public async Task Move(CCPoint location)
        {
            FlyRandom = false;
            var stopAction = new StopAction(this);
            RunAction(FlyFramesAction.RepeatForever);
            await FlyAction.Run(location);
            RunAction(stopAction);
        }

        /// <summary>
        /// Async void, so Dismiss returns before the bat has left. The node is removed from its
        /// parent and disposed once it reaches a random point above the visible bounds.
        /// </summary>
        public async void MoveOut()
        {
            var stopAction = new StopAction(this);
            RunAction(stopAction);

            var topPoint = GameHelpers.GetRandomPositionTopOutside(VisibleBoundsWorldspace);
            await Move(topPoint);
            Parent.RemoveChild(this, true);
            Dispose();
        }

        public async void MoveRandom()
        {
            FlyRandom = true;
            var stopAction = new StopAction(this);
            RunAction(FlyFramesAction.RepeatForever);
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
