/*
 * Spawns a bubble by day or a star otherwise near a touch point and tracks them in Objects.
 * AddForMove asks the game layer to add the entity, offsets it randomly from the touch, plays its
 * sound only when the last sound started here has finished, starts its animation and then prunes
 * the list. On DayTimeChanged, detached entries are dropped and those whose DayTimeAllowed fits
 * neither the new time nor DayAndNight are dismissed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Entities.Features;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Events;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Sounds;
using CocosSharp;
using EventAggregatorPortable;

namespace Elvelin.MyFarm.Factories
{
    public class TouchMoveObjectService: ISubscriber<DayTimeChanged>
    {
        private readonly IEventAggregator _eventAggregator;
        private const int MaxDynamicObjects = 0;
        private BaseSound _lastSound;

        public List<BaseEntity> Objects { get; set; }

        public TouchMoveObjectService(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _eventAggregator.SubscribeEvent(this);

            Objects = new List<BaseEntity>();
        }

        public void AddForMove(CCPoint startPoint)
        {
            var set = GlobalSettings.Instance;
            BaseEntity bubbleOrStar;

            if (set.DayTime == DayTime.Day)
                bubbleOrStar = new Bubble();
            else
                bubbleOrStar = new Star();

            _eventAggregator.PublishEvent(new AddGameLayerChild(bubbleOrStar, LayerOrder.RainbowAndStars));

            Objects.Add(bubbleOrStar);

            // Random.Next(-100, 100) returns -100 to 99; with MaxX 1000 the shift stays between
            // about -50 and 50, applied equally to X and Y so the offset lies on a diagonal.
            float randomShift = new Random().Next(-100, 100) * set.MaxX / 2000;
            bubbleOrStar.Position = startPoint.Offset(randomShift, randomShift);

            if (bubbleOrStar.Sound == null)
                bubbleOrStar.Sound = new BaseSound("Sounds/appear02_silent.wav", 1.6f);

            // A new sound starts only once the previously started one has stopped, so rapid
            // touches do not stack sounds.
            if (_lastSound == null || !_lastSound.IsPlaying)
            {
                bubbleOrStar.PlayIfIsNotPlaying();
                _lastSound = bubbleOrStar.Sound;
            }

            (bubbleOrStar as IDynamicObject).StartMainAnimation();

            RemoveOldestIfTooMany();
        }

        private void RemoveOldestIfTooMany()
        {
            RemoveDismissedObjects();

            // With MaxDynamicObjects at 0, any entry that survives pruning exceeds the limit, so
            // each call dismisses the first list entry.
            if (Objects.Count > MaxDynamicObjects)
            {
                var oldest = Objects.First();
                RemoveObject(oldest);
            }
        }

        private void RemoveDismissedObjects()
        {
            Objects.RemoveAll(x => x?.Parent == null);
        }

        private void RemoveObject(BaseEntity objectToRemove)
        {
            (objectToRemove as IDynamicObject).Dismiss();
            Objects.Remove(objectToRemove);
        }

        public void OnEventHandler(DayTimeChanged e)
        {
            DayTime newDayTime = (DayTime)Enum.Parse(typeof(DayTime), e.Current);

            RemoveDismissedObjects();

            // The casts expect every stored entity to implement IDynamicObject; Reverse buffers
            // the sequence so removal inside the loop is allowed.
            foreach (var o in Objects.Where(x => ((IDynamicObject)x).DayTimeAllowed != newDayTime && !((IDynamicObject)x).DayTimeAllowed.Equals(DayTime.DayAndNight)).Reverse())
            {
                RemoveObject(o);
            }
        }
    }
}
