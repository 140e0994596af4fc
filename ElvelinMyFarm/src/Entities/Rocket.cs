/*
 * Flies a night-time rocket built from a sprite sheet. Move loops its frame animation, awaits
 * FlyAsRocket, runs a StopAction, and then detaches and disposes the node. Dismiss goes through
 * MoveOut, which sets the flight duration to 5 and flies again. It does this only while the rocket
 * still has a parent.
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
    public class Rocket : BaseEntitySheet, IDynamicObject, IAutoDismiss
    {
        public LayerOrder LayerOrder { get; set; }
        public DayTime DayTimeAllowed { get; set; }

        public bool FlyDone { get; set; }

        public FramesAction FlyFramesAction { get; set; }

        public bool IsMoving { get; set; }

        public FlyAsRocket FlyAction { get; set; }

        public Rocket() : base("Images/Rocket/rocket.plist")
        {
            AnchorPoint = CCPoint.AnchorMiddle;
            FlyDone = true;

            FlyFramesAction = new FramesAction(this, null, 0.01f);
            FlyAction = new FlyAsRocket(this, 10, 90, 20, 0.5f);
            IsMoving = true;
            DayTimeAllowed = DayTime.Night;
            LayerOrder = LayerOrder.OnGrass2;
            Sound = new BaseSound("Sounds/rocket02.wav", 1.7f);
        }

        public void Dismiss()
        {
            if (Parent != null)
            {
                MoveOut();
            }
        }

        public async Task Move()
        {
            var stopAction = new StopAction(this);
            RunAction(FlyFramesAction.RepeatForever);
            await FlyAction.Run();
            RunAction(stopAction);

            Remove();
        }

        /// <summary>
        /// The Parent check lets Remove be reached from both the original and a dismissed flight
        /// without acting on an already detached node.
        /// </summary>
        private void Remove()
        {
            if (Parent != null)
            {
                Parent.RemoveChild(this, true);
                Dispose();
            }
        }

        public async void MoveOut()
        {
            StopAction stopAction = new StopAction(this);
            RunAction(stopAction);

            // SetDuration(5) changes the shared FlyAsRocket before the new Move starts.
            FlyAction.SetDuration(5);
            await Move();
        }

        public void StartMainAnimation()
        {
            // Move is started and not awaited, so StartMainAnimation returns while the flight is
            // still running.
            Move();
        }
    }
}
