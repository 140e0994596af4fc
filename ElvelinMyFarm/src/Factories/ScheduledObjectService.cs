/*
 * Spawns a random vehicle every fourth scheduler tick and removes those that do not fit a new time
 * of day. Add chains the builder with auto-dismiss, asks the game layer to show the object at its
 * own LayerOrder, records it and starts its animation. Entries no longer attached to a parent are
 * pruned from Objects after each add and on each DayTimeChanged event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Events;
using Elvelin.MyFarm.Interfaces;
using EventAggregatorPortable;

namespace Elvelin.MyFarm.Factories
{
    public class ScheduledObjectService :
         ISubscriber<DayTimeChanged>,
         ISubscriber<ScheduledTime>
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly ScheduledObjectBuilder _scheduledObjectBuilder;
        public List<IDynamicObject> Objects { get; set; }

        public ScheduledObjectService(IEventAggregator eventAggregator, ScheduledObjectBuilder scheduledObjectBuilder)
        {
            _eventAggregator = eventAggregator;
            _eventAggregator.SubscribeEvent(this);

            _scheduledObjectBuilder = scheduledObjectBuilder;
            Objects = new List<IDynamicObject>();
        }

        public void Add()
        {
            var scheduledObject = _scheduledObjectBuilder
              .GetRandom()
              .WithAutoDissmiss()
              .Build();

            _eventAggregator.PublishEvent(new AddGameLayerChild(scheduledObject as BaseEntity, scheduledObject.LayerOrder));

            Objects.Add(scheduledObject);

            scheduledObject.StartMainAnimation();
            // Pruning after the add drops objects detached since the last call.
            RemoveDismissedObjects();
        }

        private void RemoveDismissedObjects()
        {
            Objects.RemoveAll(x => (x as BaseEntity)?.Parent == null);
        }

        private void RemoveObject(IDynamicObject objectToRemove)
        {
            objectToRemove.Dismiss();
            Objects.Remove(objectToRemove);
        }

        public void OnEventHandler(DayTimeChanged e)
        {
            // Enum.Parse turns the event's name string into a DayTime and throws if the name is
            // not a member.
            DayTime newDayTime = (DayTime)Enum.Parse(typeof(DayTime), e.Current);

            RemoveDismissedObjects();

            // Enumerable.Reverse buffers the whole filtered sequence before yielding, so
            // RemoveObject can change Objects during the loop; DayAndNight objects are never
            // removed here.
            foreach (var o in Objects.Where(x => x.DayTimeAllowed != newDayTime && !x.DayTimeAllowed.Equals(DayTime.DayAndNight)).Reverse())
            {
                RemoveObject(o);
            }
        }

        public void OnEventHandler(ScheduledTime e)
        {
            // Example: ticks 4, 8 and 12 each add one object; ticks 1 to 3 add none.
            if (e.GlobalTime % 4 == 0)
                Add();
        }
    }
}
