/*
 * Spawns short-lived flying objects on the game layer and trims the tracked list to three after
 * each spawn. Add picks a random kind, while AddForMove picks a bubble by day or a star otherwise.
 * Both place the object, give it a default sound if it has none, play it, start its animation and
 * then trim the list. A day-time change dismisses objects not allowed in the new period.
 */
using System.Collections.Generic;
using System.Linq;

using CocosSharp;

using EventAggregatorPortable;

using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Events;
using Elvelin.MyFarm.Interfaces;

namespace Elvelin.MyFarm.Factories
{
    public class DynamicFlyingObjectService : ISubscriber<DayTimeChanged>
    {
        private readonly IEventAggregator _eventAggregator;

        private readonly DynamicFlyingObjectBuilder _dynamicFlyingObjectBuider;

        /// <summary>
        /// Kept in creation order, so the first entry is the oldest.
        /// </summary>
        public List<IDynamicObject> Objects { get; set; }

        private const int MaxDynamicObjects = 3;

        public DynamicFlyingObjectService(IEventAggregator eventAggregator, DynamicFlyingObjectBuilder dynamicFlyingObjectBuilder)
        {
            _eventAggregator = eventAggregator;
            _eventAggregator.SubscribeEvent(this);
            _dynamicFlyingObjectBuider = dynamicFlyingObjectBuilder;
            Objects = new List<IDynamicObject>();
        }

        public void Add(CCPoint startPoint)
        {
            var dynamicObject = _dynamicFlyingObjectBuider.GetRandom().WithAutoDissmiss().Build();
            _eventAggregator.PublishEvent(new AddGameLayerChild(dynamicObject as BaseEntity, dynamicObject.LayerOrder));
            Objects.Add(dynamicObject);

            var dynamicObjectEntity = dynamicObject as BaseEntity;

            dynamicObjectEntity.Position = startPoint;

            if (dynamicObjectEntity.Sound == null)
                dynamicObjectEntity.Sound = new Sounds.BaseSound("Sounds/appear03.wav", 0);
            dynamicObjectEntity.PlayIfIsNotPlaying();

            dynamicObject.StartMainAnimation();
            RemoveOldestIfTooMany();
        }

        public void AddForMove(CCPoint startPoint)
        {
            var gs = GlobalSettings.Instance;
            IDynamicObject dynamicObject;
            if (gs.DayTime == DayTime.Day)
            { 
                dynamicObject = _dynamicFlyingObjectBuider.Get(typeof(Bubble)).WithAutoDissmiss().Build();
            }
            else
            {
                dynamicObject = _dynamicFlyingObjectBuider.Get(typeof(Star)).WithAutoDissmiss().Build();
            }
            _eventAggregator.PublishEvent(new AddGameLayerChild(dynamicObject as BaseEntity, dynamicObject.LayerOrder));
            Objects.Add(dynamicObject);

            var dynamicObjectEntity = dynamicObject as BaseEntity;

            // Next(-100, 100) gives -100 to 99, which is scaled by MaxX/2000 to at most a
            // twentieth of the width. The same value shifts both x and y, so the offset runs along
            // a diagonal: with MaxX 1000 and a draw of 40, the object moves by (20, 20).
            var randomFactor = new System.Random().Next(-100, 100) * gs.MaxX / 2000f;

            dynamicObjectEntity.Position = startPoint.Offset(randomFactor, randomFactor);

            if (dynamicObjectEntity.Sound == null)
                dynamicObjectEntity.Sound = new Sounds.BaseSound("Sounds/appear02_silent.wav", 1.6f);
            dynamicObjectEntity.PlayIfIsNotPlaying();

            dynamicObject.StartMainAnimation();
            RemoveOldestIfTooMany();
        }

        private void RemoveOldestIfTooMany()
        {
            RemoveDismissedObjects();
            // Only one object is removed per call, and each add brings one object. So with three
            // live objects, a fourth makes Count 4 and the first is dismissed.
            if (Objects.Count > MaxDynamicObjects)
            {
                var dynamicObject = Objects.First();
                RemoveObject(dynamicObject);
            }
        }

        private void RemoveDismissedObjects()
        {
            // Entries that are not a BaseEntity yield null through the cast and are dropped along
            // with detached ones.
            Objects.RemoveAll(x => (x as BaseEntity)?.Parent == null);
        }

        private void RemoveObject(IDynamicObject objectToRemove)
        {
            objectToRemove.Dismiss();
            Objects.Remove(objectToRemove);
        }

        public void OnEventHandler(DayTimeChanged e)
        {
            var newDayTime = (DayTime)System.Enum.Parse(typeof(DayTime), e.Current);
            RemoveDismissedObjects();
            var objectsToRemove = Objects.Where(x => x.DayTimeAllowed != newDayTime && x.DayTimeAllowed != DayTime.DayAndNight);
            // Where is lazy over Objects and RemoveObject edits the list. Reverse buffers the
            // matches first, so the list is not changed while it is being enumerated.
            foreach (var dynamicObject in objectsToRemove.Reverse())
            {
                RemoveObject(dynamicObject);
            }
        }
    }
}
