/*
 * Keeps a list of balloon sprites and spawns them in batches when a CreateBaloonsReq event
 * arrives. Each request first drops balloons that no longer have a parent node, then places up to
 * eight new ones, two in each quarter of the MaxX by MaxY area, while the list stays under its
 * cap. Every balloon is handed to the game layer through an AddGameLayerChild event and takes the
 * next of five sprite frames in turn. A separate method plays a short sound unless that sound is
 * already playing.
 */
using System;
using Elvelin.MyFarm.Entities;
using System.Threading.Tasks;
using CocosSharp;
using EventAggregatorPortable;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Events;
using Elvelin.MyFarm.Sounds;

namespace Elvelin.MyFarm.Factories
{
	public class BaloonKidService : ISubscriber<CreateBaloonsReq>
	{
	    private readonly EventAggregator _eventAggregator;
        private readonly GlobalSettings _gs;
        public BaseSound KidSmile { get; set; }
	    public System.Collections.Generic.List<BaloonKid> Baloons = new System.Collections.Generic.List<BaloonKid>();

	    private int _colorIndex;
        private int ColorIndex
        {
            get
            {
                return _colorIndex;        
            }
            set
            {
                _colorIndex = value;
                // The post-increment in CreateSingle reads the current index before this setter
                // runs. So after frame 4 is used, the stored 5 wraps to 0 and frames 0 to 4
                // repeat.
                if (_colorIndex >= 5) _colorIndex = 0;
            }
        }

        public BaloonKidService()
		{
            _eventAggregator = EventAggregator.Instance;
            _eventAggregator.SubscribeEvent(this);
            
            _gs = GlobalSettings.Instance;
            KidSmile = new BaseSound("Sounds/kidSmile01.wav", 1);

		}

        public async Task PlayKidSmileIfNotPlaying()
        {
            // SoundService marks the sound as playing before its 0.2 second delay starts, so calls
            // made during that wait are skipped too.
            if (KidSmile.IsPlaying)
            {
                return;
            }

            var sound = new SoundService(KidSmile) { Sound = KidSmile };
            await sound.Play(.2f);
        }


        public void CreateSingle(CCPoint point)
        {
            var baloon = new BaloonKid { Position = point, StartPoint = point };
            _eventAggregator.PublishEvent(new AddGameLayerChild(baloon, LayerOrder.OnGrass0));
            baloon.SpriteFrame = baloon.SpriteSheet.Frames[ColorIndex++];
            baloon.StartMainAnimation();
            Baloons.Add(baloon);
        }

        public void CreateSet()
        {
            var quantity = 8;
            RemoveDismissedObjects();
            for (var i = 0; i < quantity; i++)
            {

                // Stops once 24 balloons are listed, so a batch may add fewer than eight.
                if (Baloons.Count > 23)
                {
                    break;
                }

                var xRandom = new Random().Next(0, 100) / 100f;
                var yRandom = new Random().Next(0, 100) / 100f;

                // Eight slots split into pairs: i 0–1 go bottom-left, 2–3 bottom-right, 4–5 upper
                // right and 6–7 upper left. The upper pairs start at 0.4 MaxY and reach up to 0.9
                // MaxY. For example, at i = 2 the test 2 <= 2 < 4 selects bottom-right.
                if (i < quantity * 0.25)
                {
                    var point00 = new CCPoint(xRandom * _gs.MaxX * 0.5f, yRandom * _gs.MaxY * 0.5f);
                    CreateSingle(point00);
                }
                else if (quantity * 0.25 <= i && i < quantity * .5)
                {
                    var point01 = new CCPoint(_gs.MaxX * 0.5f + xRandom * _gs.MaxX * 0.5f, yRandom * _gs.MaxY * 0.5f);
                    CreateSingle(point01);
                }
                else if (quantity * 0.5 <= i && i < quantity * .75)
                {
                    var point11 = new CCPoint(_gs.MaxX * 0.5f + xRandom * _gs.MaxX * 0.5f, _gs.MaxY * 0.4f + yRandom * _gs.MaxY * 0.5f);
                    CreateSingle(point11);
                }
                else if (quantity * 0.75 <= i)
                {
                    var point10 = new CCPoint(xRandom * _gs.MaxX * 0.5f, _gs.MaxY * 0.4f + yRandom * _gs.MaxY * 0.5f);
                    CreateSingle(point10);
                }
            }
        }

        public void RemoveDismissedObjects()
        {
            // Also removes null entries; a balloon detached from the layer counts as dismissed.
            Baloons.RemoveAll(x => x?.Parent == null);
        }

        public void OnEventHandler(CreateBaloonsReq e)
        {
            CreateSet();
        }
    }
}
