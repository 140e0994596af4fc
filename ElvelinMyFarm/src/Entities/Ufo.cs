/*
 * Moves a night-time UFO. StartMainAnimation starts MoveRandom, which loops the frame animation
 * and repeatedly awaits FlyRandomAction while FlyRandom is true. Move clears FlyRandom, so calling
 * Dismiss ends the wandering loop. MoveOut flies to a point from
 * GameHelpers.GetRandomPositionLeftRightOutside, then detaches and disposes the node.
 */
using System.Threading.Tasks;
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Helpers;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Sounds;
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    public class Ufo : BaseEntitySheet, IDynamicObject, IAutoDismiss
    {
        public LayerOrder LayerOrder { get; set; }
        public DayTime DayTimeAllowed { get; set; }
        public bool FlyDone { get; set; }
        public FramesAction FlyFramesAction { get; set; }
        /// <summary>
        /// Flag shared by MoveRandom's loop and Move: only MoveRandom sets it true, and Move sets
        /// it false.
        /// </summary>
        public bool FlyRandom { get; private set; }
        public FlyRandomAction FlyRandomAction { get; set; }
        public IFlyAction FlyAction { get; set; }
        public bool IsMoving { get; set; }

        public Ufo() : base("Images/Ufo/ufo.plist")
        {
            AnchorPoint = CCPoint.AnchorMiddle;
            FlyDone = true;

            FlyFramesAction = new FramesAction(this);
            FlyAction = new FlyWithoutRotationAction(this, 170);
            // FlyRandomAction wraps the same FlyAction instance that Move uses.
            FlyRandomAction = new FlyRandomAction(FlyAction);
            IsMoving = true;
            DayTimeAllowed = DayTime.Night;
            LayerOrder = LayerOrder.OnGrass2;
            Sound = new BaseSound("Sounds/ufo01.wav", 1.7f);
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

        public async void MoveOut()
        {
            StopAction stopAction = new StopAction(this);
            RunAction(stopAction);

            var location = GameHelpers.GetRandomPositionLeftRightOutside(VisibleBoundsWorldspace);

            await Move(location);

            Parent.RemoveChild(this);
            Dispose();
        }

        public async void MoveRandom()
        {
            FlyRandom = true;
            var stopAction = new StopAction(this);
            RunAction(FlyFramesAction.RepeatForever);
            // The flag is checked only between steps, so a step already in progress runs to its
            // end after Move clears it.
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
