/*
 * Runs a daytime bird that flies random steps until it is dismissed, then exits sideways.
 * MoveRandom repeats FlyRandomAction while FlyRandom holds. Move resets the flag, so MoveOut ends
 * the wandering after the step in progress and then flies to a point beyond the left or right
 * edge. Flap frames loop while flying, and a stop action ends them at each destination.
 */
using System;
using System.Threading.Tasks;
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Helpers;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Sounds;
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    public class Bird : BaseEntitySheet, IDynamicObject, IAutoDismiss
    {
        public LayerOrder LayerOrder { get; set; }

        public DayTime DayTimeAllowed { get; set; }

        public bool FlyDone { get; set; }

        public FramesAction FlyFramesAction { get; set; }

        /// <summary>
        /// Set true by MoveRandom and false by Move; read between random steps.
        /// </summary>
        public bool FlyRandom { get; private set; }

        public FlyRandomAction FlyRandomAction { get; set; }

        public IFlyAction FlyAction { get; set; }

        public bool IsMoving { get; set; }

        public Bird()
            : base(@"Images/Bird/bird.plist")
        {
            AnchorPoint = CCPoint.AnchorMiddle;
            FlyDone = true;
            FlyFramesAction = new FramesAction(this, null, 0.05f);
            FlyAction = new FlyAsBeeAction(this, 250, 5);
            FlyRandomAction = new FlyRandomAction(FlyAction, 5, 0.14f, 0.1f);
            IsMoving = true;
            DayTimeAllowed = DayTime.Day;
            LayerOrder = LayerOrder.OnGrass2;
            Sound = new BaseSound(@"Sounds\bird01.wav", 3);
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
        /// Dismiss does not wait for this async void method, so the bird is still flying when
        /// Dismiss returns.
        /// </summary>
        public async void MoveOut()
        {
            var stopAction = new StopAction(this);
            RunAction(stopAction);

            var sidePoint = GameHelpers.GetRandomPositionLeftRightOutside(VisibleBoundsWorldspace);
            // After arriving, the bird is removed from its parent and disposed, so it must not be
            // reused.
            await Move(sidePoint);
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
