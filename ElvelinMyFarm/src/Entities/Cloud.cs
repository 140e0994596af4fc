/*
 * Shows a cloud, built from a sprite sheet, that can rain, whistle and slide to or past a screen
 * bound. FallRain publishes CloudStartsRaining, then plays the rain frames 17 times while the rain
 * sound plays. While that task is pending, further FallRain calls only republish the event, and
 * Whistle returns at once. The movement methods await the shared MoveOutside action and then
 * publish CloudBoundReached or CloudMoveDone. Every public action is async void, so callers learn
 * that it has finished only through these aggregator events.
 */
using System;
using System.Threading.Tasks;

using EventAggregatorPortable;

using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Events;
using Elvelin.MyFarm.Sounds;

using PointF = CocosSharp.CCPoint;

namespace Elvelin.MyFarm.Entities
{
    public class Cloud : BaseEntitySheet
    {
        private readonly IEventAggregator _eventAggregator;
        private MoveOutside _moveOutsideAction;
        private FramesAction _rainAction;
        private Task<CocosSharp.CCActionState> _rainActionTask;
        private Task _raindSoundTask;
        private Task _whistleSoundTask;
        private float _heightWithoutRain;
        private CocosSharp.CCSpriteFrame _whistleFrame;

        public bool ItWasRaining { get; set; }

        public Cloud(IEventAggregator eventAggregator):base("Images/Cloud/cloud.plist")
        {
            _eventAggregator = eventAggregator;
            //animations
            _rainAction = new FramesAction(this, FramesSkipFirst, 0.3f);
            _moveOutsideAction = new MoveOutside(this, 10);

            AnchorPoint = CocosSharp.CCPoint.AnchorUpperRight;
            // With an upper-right anchor, X = MaxX + width puts the cloud's left edge at MaxX,
            // just past the right side of the screen, with its top at 90% of MaxY.
            StartPoint = new CocosSharp.CCPoint(Gs.MaxX +ContentSize.Width, Gs.MaxY * 0.9f);

            Position = StartPoint;

            //sounds
            Sound = new BaseSound("Sounds/rain01.wav", 10f);
            _whistleFrame = new BaseEntity("Images/Cloud/cloud4.png").SpriteFrame;

            // The height is read before any rain frame is shown, so the hit area keeps this size
            // even if later frames change the box height.
            _heightWithoutRain = this.BoundingBoxTransformedToWorld.Size.Height;
        }

        public override bool ContainsPoint(CocosSharp.CCPoint point, float factor = 1, float minSize = 100)
        {
            var bb = BoundingBoxTransformedToWorld;
            // The hit area is the top band of the current box, from MaxY down by the stored
            // height. For example, a box spanning Y 200..500 with a stored height of 180 tests Y
            // 320..500. The factor and minSize arguments are ignored.
            var hitArea = new CocosSharp.CCRect(bb.MinX, bb.MaxY - _heightWithoutRain, bb.Size.Width, _heightWithoutRain);

            return hitArea.ContainsPoint(point);
        }

        public async void FallRain()
        {
            ItWasRaining = true;
            _eventAggregator.PublishEvent(new CloudStartsRaining(this));

            // A rain run already in progress is not restarted, but the event above still fires and
            // the flag stays set.
            if (_rainActionTask != null)
                return;


            _raindSoundTask = PlaySound();

            // The sound task is started first so that sound and frames run together; the frame
            // sequence repeats 17 times.
            _rainActionTask = RunActionAsync(new CocosSharp.CCRepeat(_rainAction.RunOnce,17));
            await _rainActionTask;
            // The plain frame comes back when the frames end. Both tasks are cleared only after
            // the sound also ends, so the raining guard here and in Whistle stays active until
            // then.
            SpriteFrame = MainFrame;
            await _raindSoundTask;
            _rainActionTask = null;
            _raindSoundTask = null;
        }

        public async void Whistle()
        {
            if (_rainActionTask != null)
                return; // cloud is raining

            var whistleSound = new BaseSound("Sounds/wind01.wav",0.9f);
            _whistleSoundTask = PlaySound(whistleSound);
            SpriteFrame = _whistleFrame;

            //wait for the sound to end
            await _whistleSoundTask;
            SpriteFrame = MainFrame;
            _whistleSoundTask = null;
        }
     
        
        public async void MoveToTheBound(Direction direction)
        {
            await _moveOutsideAction.RunToTheBound(direction);
            _eventAggregator.PublishEvent(new CloudBoundReached(this));
        }

        public async void MoveOutside(Direction direction)
        {
            await _moveOutsideAction.RunOutside(direction);
            _eventAggregator.PublishEvent(new CloudMoveDone(this));
        }
    }
}
