/*
 * Drives a train to one body width past Gs.MaxX at height Gs.GrassMaxY, then removes and disposes
 * it. The train is a flipped body sprite with eight wheel sprites and one randomly built fruit.
 * Move spins all eight wheels, plays the train sound, awaits the MoveAction and then the sound,
 * and finally runs a StopAction. Dismiss goes through MoveOut, which reuses the stored exit point
 * at four times the move speed. ContainsPoint passes a minSize of zero to the base hit test.
 */
using System.Threading.Tasks;
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Factories;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Sounds;
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    public class Train :BaseEntity, IDynamicObject
    {
        private CCPoint _hiddenPoint;

        private BaseEntity _body;
        private BaseEntity _wheel1;
        private BaseEntity _wheel2;
        private BaseEntity _wheel3;
        private BaseEntity _wheel4;
        private BaseEntity _wheel5;
        private BaseEntity _wheel6;
        private BaseEntity _wheel7;
        private BaseEntity _wheel8;
        /// <summary>
        /// Each OnTouchesBegan call lowers this by 2 before moving _wheel8 there. For example, the
        /// first call places that wheel at X -62, the second at -64.
        /// </summary>
        private int _x = -60;

        public LayerOrder LayerOrder { get; set; }
        public DayTime DayTimeAllowed { get; set; }
        public bool MoveDone { get; set; }
        public MoveAction MoveAction { get; set; }
        public bool IsMoving { get; set; }

        public Train()
        {
            AnchorPoint = CCPoint.AnchorLowerRight;

            _body = new BaseEntity("Images/Train/train.png")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom,
                Position = PointFactory.GetScaled(0, 10),
            };
            // FlipX mirrors only the body image. The wheel and fruit offsets stay in the node's
            // own unflipped coordinates.
            _body.FlipX = true;
            // Wheel X offsets run from 206 down to -208, all at Y 15 through
            // PointFactory.GetScaled. Wheels 3 and 4 use trainWheel2, and the other six use
            // trainWheel1.
            _wheel1 = new BaseEntity("Images/Train/trainWheel1.png")
            {
                AnchorPoint = CCPoint.AnchorMiddle,
                Position = PointFactory.GetScaled(206, 15),
            };
            _wheel2 = new BaseEntity("Images/Train/trainWheel1.png")
            {
                AnchorPoint = CCPoint.AnchorMiddle,
                Position = PointFactory.GetScaled(164, 15),
            };
            _wheel3 = new BaseEntity("Images/Train/trainWheel2.png")
            {
                AnchorPoint = CCPoint.AnchorMiddle,
                Position = PointFactory.GetScaled(108, 15),
            };
            _wheel4 = new BaseEntity("Images/Train/trainWheel2.png")
            {
                AnchorPoint = CCPoint.AnchorMiddle,
                Position = PointFactory.GetScaled(55, 15),
            };
            _wheel5 = new BaseEntity("Images/Train/trainWheel1.png")
            {
                AnchorPoint = CCPoint.AnchorMiddle,
                Position = PointFactory.GetScaled(-12, 15),
            };
            _wheel6 = new BaseEntity("Images/Train/trainWheel1.png")
            {
                AnchorPoint = CCPoint.AnchorMiddle,
                Position = PointFactory.GetScaled(-60, 15),
            };
            _wheel7 = new BaseEntity("Images/Train/trainWheel1.png")
            {
                AnchorPoint = CCPoint.AnchorMiddle,
                Position = PointFactory.GetScaled(-160, 15),
            };
            _wheel8 = new BaseEntity("Images/Train/trainWheel1.png")
            {
                AnchorPoint = CCPoint.AnchorMiddle,
                Position = PointFactory.GetScaled(-208, 15),
            };

            // A fruit from FruitsBuilder.GetRandom().Build(false) is anchored at its bottom middle
            // and set at scaled (-200, 15).
            var fruitsBuilder = new FruitsBuilder();
            var ovocie = fruitsBuilder.GetRandom().Build(false);
            ovocie.AnchorPoint = CCPoint.AnchorMiddleBottom;
            ovocie.Position = PointFactory.GetScaled(-200, 15);

            // The fruit is added first with z-order 0. The body and wheels are added later at the
            // same default z-order, so they draw over it.
            AddChild(ovocie,0);
            AddChild(_body);
            AddChild(_wheel1);
            AddChild(_wheel2);
            AddChild(_wheel3);
            AddChild(_wheel4);
            AddChild(_wheel5);
            AddChild(_wheel6);
            AddChild(_wheel7);
            AddChild(_wheel8);

            MoveAction = new MoveAction(this, 60f);
            IsMoving = true;
            DayTimeAllowed = DayTime.Day;
            LayerOrder = LayerOrder.Clouds;
            StartPoint = new CCPoint(-_body.ScaledContentSize.Width/2, Gs.GrassMaxY);
            Position = StartPoint;
            var listener = new CCEventListenerTouchAllAtOnce();
            Sound = new BaseSound("Sounds/train02.wav", 1.7f);
        }

        /// <summary>
        /// Runs a StopAction on the train, then moves _wheel8 two units further left. This uses the
        /// raw _x rather than PointFactory.GetScaled.
        /// </summary>
        private void OnTouchesBegan(global::System.Collections.Generic.List<CCTouch> touches, CCEvent touchEvent)
        {
            var stopAction = new StopAction(this);

            RunAction(stopAction);

            _x -= 2;
            _wheel8.Position = new CCPoint(_x, 15);
        }

        /// <summary>
        /// Forwards the point and factor but forces minSize to 0 for the base hit test.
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

            // A single CCRepeatForever, a full turn every 2 seconds, is started on all eight
            // wheels. None of them are awaited because the action never completes.
            CCRepeatForever rotateWheel = new CCRepeatForever(new CCRotateBy(2.0f, 360));
            _wheel1.RunActionAsync(rotateWheel);
            _wheel2.RunActionAsync(rotateWheel);
            _wheel3.RunActionAsync(rotateWheel);
            _wheel4.RunActionAsync(rotateWheel);
            _wheel5.RunActionAsync(rotateWheel);
            _wheel6.RunActionAsync(rotateWheel);
            _wheel7.RunActionAsync(rotateWheel);
            _wheel8.RunActionAsync(rotateWheel);

            Task soundTask = PlayAndStopBefore();

            // Awaiting the move and then the sound means Move returns only after both have
            // finished.
            await MoveAction.Run(location);

            await soundTask;

            RunAction(stopAction);
        }

        public async void MoveOut()
        {
            StopAction stopAction = new StopAction(this);
            RunAction(stopAction);

            // The first dismiss raises the speed from 60 to 240. The change stays on MoveAction.
            MoveAction.Speed = MoveAction.Speed * 4;


            await Move(_hiddenPoint);

            Parent.RemoveChild(this);
            Dispose();
        }

        public async void StartMainAnimation()
        {
            // The exit point is one body width past Gs.MaxX, at the same Y as StartPoint. It is
            // stored so MoveOut can reuse it.
            _hiddenPoint = new CCPoint(Gs.MaxX + _body.ScaledContentSize.Width, Gs.GrassMaxY);
            await Move(_hiddenPoint);
            Parent.RemoveChild(this);
            Dispose();
        }
    }
}
