/*
 * Drives a police car, made of a body sprite and two wheel sprites, to a point one body width past
 * Gs.MaxX at height Gs.GrassMaxY. It then removes the car from its parent and disposes it. Move
 * spins both wheels, plays the car sound, awaits the MoveAction and then the sound, and finally
 * runs a StopAction. Dismiss reaches the same end through MoveOut at four times the move speed.
 */
using System.Threading.Tasks;
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Sounds;
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    public class PoliceCar : BaseEntity, IDynamicObject
    {
        /// <summary>
        /// Assigned in StartMainAnimation and reused by MoveOut as the exit target.
        /// </summary>
        private CCPoint _hiddenPoint;

        private BaseEntity _body;
        private BaseEntity _wheel1;
        private BaseEntity _wheel2;

        private SoundService _soundService;

        public LayerOrder LayerOrder { get; set; }
        public DayTime DayTimeAllowed { get; set; }
        public bool MoveDone { get; set; }
        public MoveAction MoveAction { get; set; }
        public bool IsMoving { get; set; }

        public PoliceCar()
        {
            AnchorPoint = CCPoint.AnchorLowerRight;

            _body = new BaseEntity("Images/PoliceCar/policeCar.png")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom,
                Position = PointFactory.GetScaled(0, 10),
            };
            _wheel1 = new BaseEntity("Images/PoliceCar/policeCarWheel.png")
            {
                AnchorPoint = CCPoint.AnchorMiddle,
                Position = PointFactory.GetScaled(-90, 25),
            };
            _wheel2 = new BaseEntity("Images/PoliceCar/policeCarWheel.png")
            {
                AnchorPoint = CCPoint.AnchorMiddle,
                Position = PointFactory.GetScaled(90, 25),
            };
            
            Sound = new BaseSound("Sounds/policeCar01.wav", 2);

            AddChild(_body);
            AddChild(_wheel1);
            AddChild(_wheel2);

            MoveAction = new MoveAction(this, 60f);
            IsMoving = true;
            DayTimeAllowed = DayTime.Day;
            LayerOrder = LayerOrder.Clouds;
            // Starts at minus half the body width, at height Gs.GrassMaxY. The exit point uses the
            // same Y, so the car moves only horizontally.
            StartPoint = new CCPoint(-_body.ScaledContentSize.Width/2, Gs.GrassMaxY);
            Position = StartPoint;
        }

        /// <summary>
        /// Forwards the point and factor but replaces minSize with 0, whatever the caller passes.
        /// </summary>
        public override bool ContainsPoint(CCPoint point, float factor = 1, float minSize = 100)
        {
            return base.ContainsPoint(point, factor, 0);
        }

        public void Dismiss()
        {
            MoveOut();
        }

        public async Task Move(CCPoint location)
        {
            StopAction stopAction = new StopAction(this);

            // One CCRepeatForever, a 360-degree turn every 2 seconds, is started on both wheels.
            // It is not awaited because it never completes.
            CCRepeatForever rotateWheel = new CCRepeatForever(new CCRotateBy(2.0f, 360));
            _wheel1.RunActionAsync(rotateWheel);
            _wheel2.RunActionAsync(rotateWheel);

            Task soundTask = PlayAndStopBefore();

            // Awaiting the move first and the sound second means Move returns only after both the
            // drive and the sound task finish.
            await MoveAction.Run(location);

            await soundTask;

            RunAction(stopAction);
        }

        public async void MoveOut()
        {
            StopAction stopAction = new StopAction(this);
            RunAction(stopAction);

            // Multiplies the shared MoveAction speed by 4; for example, the constructor's 60
            // becomes 240. This happens before driving to _hiddenPoint.
            MoveAction.Speed = MoveAction.Speed * 4;


            await Move(_hiddenPoint);

            Parent.RemoveChild(this);
            Dispose();
        }

        public async void StartMainAnimation()
        {
            _hiddenPoint = new CCPoint(Gs.MaxX + _body.ScaledContentSize.Width, Gs.GrassMaxY);
            await Move(_hiddenPoint);
            Parent.RemoveChild(this);
            Dispose();
        }
    }
}
