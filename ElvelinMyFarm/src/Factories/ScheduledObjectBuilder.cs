/*
 * Fluent builder for the vehicles that ScheduledObjectService sends across the scene. GetRandom
 * picks a random type from four fixed types, and Get instantiates it and applies a time-of-day
 * filter against GlobalSettings.DayTime; WithAutoDissmiss can attach an AutoDismiss and Build
 * returns the held object. The builder keeps one object at a time, so every Get overwrites the
 * last result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Entities.Features;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Interfaces;
using CocosSharp;

namespace Elvelin.MyFarm.Factories
{
    public class ScheduledObjectBuilder
    {
        private readonly List<Type> _scheduledObjects;
        private GlobalSettings _globalSettings;
        private IDynamicObject _buildedObject;
        public ScheduledObjectBuilder()
        {
            _scheduledObjects = new List<Type>
            {
            typeof(Aeroplane)
            ,typeof(Tractor)
            ,typeof(Train)
            ,typeof(PoliceCar)
            };

            _globalSettings = GlobalSettings.Instance;
        }

        public ScheduledObjectBuilder GetRandom()
        {
            _buildedObject = null;
            while (_buildedObject == null)
            {
                // Ordering by fresh Guids gives a random first type; the loop repeats while Get
                // has cleared the held object.
                Type scheduledObject = _scheduledObjects.OrderBy(x => Guid.NewGuid()).FirstOrDefault();
                Get(scheduledObject);
            }
            return this;
        }

        public ScheduledObjectBuilder Get(Type type)
        {
            _buildedObject = Activator.CreateInstance(type) as IDynamicObject;

            //if day filter
            if (_globalSettings.DayTime == DayTime.Day
                && _buildedObject.DayTimeAllowed != DayTime.Day
                && _buildedObject.DayTimeAllowed != DayTime.DayAndNight)
                _buildedObject = null;
            else if (_globalSettings.DayTime == DayTime.Night
                && _buildedObject.DayTimeAllowed != DayTime.Night
                && _buildedObject.DayTimeAllowed != DayTime.DayAndNight)
                return null;

            return this;
        }

        public ScheduledObjectBuilder WithAutoDissmiss(float? delay = null)
        {
            // Only IAutoDismiss objects get an AutoDismiss, passing through the optional delay;
            // the builder does not keep the instance.
            if(_buildedObject != null && _buildedObject is IAutoDismiss)
                new AutoDismiss(_buildedObject, delay);
            return this;
        }

        public IDynamicObject Build()
        {
            return _buildedObject;
        }
    }
}
