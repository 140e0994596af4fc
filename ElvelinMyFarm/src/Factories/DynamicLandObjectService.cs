/*
 * Places a random ground object at the user's click and keeps at most three live ones. Add takes
 * an object from DynamicLandObjectBuilder, snaps the click height to one of five grass bands with
 * its own layer order, asks the game layer to add it through an AddGameLayerChild event, plays its
 * sound and starts its animation. It then prunes Objects: entries no longer attached to a parent
 * are dropped, and if more than MaxDynamicObjects remain the oldest is dismissed.
 */
using System.Collections.Generic;
using System.Linq;
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Events;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Sounds;
using CocosSharp;
using EventAggregatorPortable;

namespace Elvelin.MyFarm.Factories
{
    public class DynamicLandObjectService
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly DynamicLandObjectBuilder _dynamicLandObjectBuider;
        private const int MaxDynamicObjects = 3;

        public List<IDynamicLandObject> Objects { get; set; }

        public DynamicLandObjectService(IEventAggregator eventAggregator, DynamicLandObjectBuilder dynamicLandObjectBuilder)
        {
            _eventAggregator = eventAggregator;
            _eventAggregator.SubscribeEvent(this);

            _dynamicLandObjectBuider = dynamicLandObjectBuilder;

            Objects = new List<IDynamicLandObject>();
        }

        public void Add(CCPoint clickPoint)
        {
            var landObject = _dynamicLandObjectBuider
                .GetRandom()
                .Build();
            
            Objects.Add(landObject);

            float oldY = clickPoint.Y;
            float maxY = GlobalSettings.Instance.GrassMaxY;
            float newY = 0.1f * maxY;
            LayerOrder newLayerOrder = LayerOrder.OnGrass0;

            // Example with GrassMaxY 500: a click at Y 250 passes the 0.20 and 0.40 thresholds
            // (100, 200) but not 0.60 (300), so the object sits at 250 on OnGrass2; a click under
            // 100 stays at 50 on OnGrass0. Later checks overwrite earlier ones, so their order
            // matters.
            if (oldY >= 0.20 * maxY) { newY = 0.3f * maxY; newLayerOrder = LayerOrder.OnGrass1; }
            if (oldY >= 0.40 * maxY) { newY = 0.5f * maxY; newLayerOrder = LayerOrder.OnGrass2; }
            if (oldY >= 0.60 * maxY) { newY = 0.7f * maxY; newLayerOrder = LayerOrder.OnGrass3; }
            if (oldY >= 0.80 * maxY) { newY = 0.9f * maxY; newLayerOrder = LayerOrder.OnGrass4; }

            (landObject as BaseEntity).StartPoint = new CCPoint(clickPoint.X, newY);
            (landObject as BaseEntity).Position = (landObject as BaseEntity).StartPoint;

            _eventAggregator.PublishEvent(new AddGameLayerChild(landObject  as BaseEntity, newLayerOrder));

            var landObjectEntity = landObject as BaseEntity;
            // Objects without their own sound get a default appear sound before playback.
            if (landObjectEntity.Sound == null)
                landObjectEntity.Sound = new BaseSound("Sounds/appear02_silent.wav", 1.6f);
            landObjectEntity.PlayIfIsNotPlaying();

            landObject.StartMainAnimation();

            RemoveOldestIfTooMany();

        }

        private void RemoveOldestIfTooMany()
        {
            RemoveDismissedObjects();

            // Example: with three live objects, adding a fourth gives 4 > 3, so the first list
            // entry, the earliest added, is dismissed.
            if (Objects.Count > MaxDynamicObjects)
            {
                var oldest = Objects.First();
                RemoveObject(oldest);
            }
        }

        private void RemoveDismissedObjects()
        {
            // An entity with no Parent is treated as already gone from the scene; an entry that is
            // not a BaseEntity also yields null here and is dropped.
            Objects.RemoveAll(x => (x as BaseEntity)?.Parent == null);
        }

        private void RemoveObject(IDynamicLandObject objectToRemove)
        {
            // Dismiss is left to the object itself; the list only forgets it afterwards.
            objectToRemove.Dismiss();
            Objects.Remove(objectToRemove);
        }
    }
}
