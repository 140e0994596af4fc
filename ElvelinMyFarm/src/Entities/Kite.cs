/*
 * Sends a kite sprite flying to a point above the top, then removes it from its parent and
 * disposes it. Move starts a disappear action without awaiting it, awaits the fly action, and then
 * runs a StopAction. Dismiss takes the same path through MoveOut at four times the fly speed.
 */
using System.Threading.Tasks;
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Interfaces;
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    public class Kite : BaseEntity, IDynamicObject
    {
        /// <summary>
        /// Set by StartMainAnimation, and MoveOut flies to it. StartMainAnimation has to run first
        /// for this to hold the off-screen target.
        /// </summary>
        private CCPoint _hiddenPoint;

        public LayerOrder LayerOrder { get; set; }
        public DayTime DayTimeAllowed { get; set; }
        public bool FlyDone { get; set; }
        public IFlyAction FlyAction { get; set; }
        public bool IsMoving { get; set; }

        public Kite() : base("Images/Kite/kite.png")
        {
            AnchorPoint = CCPoint.AnchorMiddle;
            FlyDone = true;
            
            FlyAction = new FlyAsBaloon(this, 8, 80);
            IsMoving = true;
            DayTimeAllowed = DayTime.Day;
            LayerOrder = LayerOrder.OnGrass3;
            StartPoint = new CCPoint(Gs.MaxX/2, (Gs.MaxY/6));
            BlendFunc = CCBlendFunc.NonPremultiplied;
        }

        public void Dismiss()
        {
            MoveOut();
        }

        public async Task Move(CCPoint location)
        {
            StopAction stopAction = new StopAction(this);
            var disappearAction = new DisappearAction(this, 20);
            disappearAction.Run();
            await FlyAction.Run(location);
            RunAction(stopAction);
        }


        public async void MoveOut()
        {
            StopAction stopAction = new StopAction(this);
            RunAction(stopAction);

            // Quadruples the speed on the shared FlyAction object, so the dismiss exit is faster.
            // The change stays on that object.
            FlyAction.Speed = FlyAction.Speed * 4;

            await Move(_hiddenPoint);

            Parent.RemoveChild(this);
            Dispose();
        }

        public async void StartMainAnimation()
        {
            var rand = new global::System.Random();
            // Random.Next(300, 600) yields 300 to 599, so the offset is 3.00 to 5.99 kite widths.
            // For example, 450 with a width of 40 shifts the target 180 to the right. Y sits one
            // kite height above Gs.MaxY.
            var plX = rand.Next(300, 600) / 100f * ScaledContentSize.Width;
            _hiddenPoint = new CCPoint((PositionX + plX), Gs.MaxY + ScaledContentSize.Height);
            await Move(_hiddenPoint);
            Parent.RemoveChild(this);
            Dispose();
        }
    }
}
