/*
 * Defines a tractor that drives once along the grass line, from half a body width left of the
 * screen to one body width past the right edge. It carries a random walking-animal group, a
 * flipped body and four wheels. Move spins the wheels, plays the sound and runs the move action,
 * then stops once both finish. StartMainAnimation stores the exit point and awaits Move. Dismiss
 * goes through MoveOut, which quadruples speed toward that point. Both end by removing and
 * disposing the tractor.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Factories;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Sounds;
using CocosSharp;
using System.Threading.Tasks;

namespace Elvelin.MyFarm.Entities
{
    public class Tractor : BaseEntity, IDynamicObject
    {
        public LayerOrder LayerOrder { get; set; }
        public DayTime DayTimeAllowed { get; set; }

        public bool MoveDone { get; set; }
        public MoveAction MoveAction { get; set; }

        public bool IsMoving { get; set; }

        private CCPoint _hiddenPoint;
        private BaseEntity _body;
        private BaseEntity _wheel1;
        private BaseEntity _wheel2;
        private BaseEntity _wheel3;
        private BaseEntity _wheel4;
        private SoundService _soundService;

        public Tractor()
        {
            AnchorPoint = CCPoint.AnchorLowerRight;

            // The builder's result is added only when it is a BaseEntity; it is shrunk to 0.42 and
            // placed on the trailer area.
            var animals = new WalkingAnimalsBuilder().GetRandom().Build();
            if (animals is BaseEntity)
            {
                (animals as BaseEntity).ScaleCustom = 0.42f;
                (animals as BaseEntity).Position = PointFactory.GetScaled(-110, 45);

                // Ducks, chicken groups and the big chicken sit 40 points higher than other
                // animals.
                if (animals is DucksGroup
                    || animals is ChickensGroup
                    || animals is ChickenBig) { (animals as BaseEntity).Position = (animals as BaseEntity).Position.Offset(0, 40); }
                AddChild(animals as CCNode);
            }

            _body = new BaseEntity("Images/Tractor/tractor.png") { AnchorPoint = CCPoint.AnchorMiddleBottom, Position = PointFactory.GetScaled(0, 10) };
            _body.FlipX = true;
            _wheel1 = new BaseEntity("Images/Tractor/tractorWheel.png") { AnchorPoint = CCPoint.AnchorMiddle, Position = PointFactory.GetScaled(39, 25) };
            _wheel2 = new BaseEntity("Images/Tractor/tractorWheelSmall.png") { AnchorPoint = CCPoint.AnchorMiddle, Position = PointFactory.GetScaled(196, 15) };
            _wheel3 = new BaseEntity("Images/Tractor/tractorWheelSmall.png") { AnchorPoint = CCPoint.AnchorMiddle, Position = PointFactory.GetScaled(-83, 15) };
            _wheel4 = new BaseEntity("Images/Tractor/tractorWheelSmall.png") { AnchorPoint = CCPoint.AnchorMiddle, Position = PointFactory.GetScaled(-175, 15) };

            Sound = new BaseSound("Sounds/tractor01.wav", 6);

            // All parts share z-order 0 and draw in the order added, after the animals added
            // above.
            AddChild(_body, 0);
            AddChild(_wheel1, 0);
            AddChild(_wheel2, 0);
            AddChild(_wheel3, 0);
            AddChild(_wheel4, 0);

            // Speed 60 makes the tractor slower than the other movers here, such as the plane at
            // 200.
            MoveAction = new MoveAction(this, 60);

            IsMoving = true;
            DayTimeAllowed = DayTime.Day;
            LayerOrder = LayerOrder.Clouds;

            // Start and exit points both use the body width, so the tractor is hidden at both ends
            // of the drive.
            StartPoint = new CCPoint(-_body.ScaledContentSize.Width / 2, Gs.GrassMaxY);
            this.Position = StartPoint;

            BlendFunc = CCBlendFunc.NonPremultiplied;
        }

        /// <summary>
        /// A minimum size of 0 means the hit area is never enlarged to a minimum; only the given
        /// factor applies, to the parts and the carried animals.
        /// </summary>
        public override bool ContainsPoint(CCPoint point, float factor = 1, float minSize = 100)
        {
            return base.ContainsPoint(point, factor, minSize: 0);
        }

        public void Dismiss()
        {
            MoveOut();
        }

        public async Task Move(CCPoint location)
        {
            var stopAction = new StopAction(this);

            // One repeat-forever rotation, 360 degrees every 2 seconds, is started on all four
            // wheels; the tasks are not awaited, so the move starts at once.
            var wheelRepeatActionForever = new CCRepeatForever(new CCRotateBy(2, 360));
            _wheel1.RunActionAsync(wheelRepeatActionForever);
            _wheel2.RunActionAsync(wheelRepeatActionForever);
            _wheel3.RunActionAsync(wheelRepeatActionForever);
            _wheel4.RunActionAsync(wheelRepeatActionForever);
            var soundTask = PlayAndStopBefore();

            await MoveAction.Run(location);

            await soundTask;

            RunAction(stopAction);
        }

        public async void MoveOut()
        {
            var stopAction = new StopAction(this);
            RunAction(stopAction);

            // MoveOut uses the point set by StartMainAnimation; before that call it is still the
            // default point.
            MoveAction.Speed *= 4;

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
