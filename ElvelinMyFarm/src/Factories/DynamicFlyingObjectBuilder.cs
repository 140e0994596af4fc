/*
 * Fluent builder that creates one random flying scene object that fits the current time of day.
 * GetRandom repeatedly picks a random type from the fixed list and calls Get, which instantiates
 * it and clears the result when its DayTimeAllowed does not match GlobalSettings.DayTime; the loop
 * ends at the first match. WithAutoDissmiss optionally attaches auto-dismiss behaviour and Build
 * hands back the held object, so calls chain as GetRandom or Get, then WithAutoDissmiss, then
 * Build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Entities.Features;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Interfaces;

namespace Elvelin.MyFarm.Factories
{
    public class DynamicFlyingObjectBuilder
    {
        private readonly List<Type> _dynamicObjects;
        private GlobalSettings _globalSettings;
        private IDynamicObject _buildedObject;

        public DynamicFlyingObjectBuilder()
        {
            _dynamicObjects = new List<Type>
            {
            typeof(Butterfly)
            ,typeof(Bee)
            ,typeof(Baloon)
            ,typeof(Kite)
            ,typeof(Bat)
            ,typeof(Rocket)
            ,typeof(Ufo)
            ,typeof(Bird)
            };
            _globalSettings = GlobalSettings.Instance;

        }

        public DynamicFlyingObjectBuilder GetRandom()
        {
            _buildedObject = null;
            while (_buildedObject == null)
            {
                // Ordering by a fresh Guid per element shuffles the list, so FirstOrDefault yields
                // a random type.
                Type dynamicObject = _dynamicObjects.OrderBy(x => Guid.NewGuid()).FirstOrDefault();
                Get(dynamicObject);
            }
            return this;
        }

        public DynamicFlyingObjectBuilder Get(Type type)
        {
            // The builder keeps one object, so each Get replaces whatever an earlier call built.
            _buildedObject = Activator.CreateInstance(type) as IDynamicObject;
            
            //if day filter
            if (_globalSettings.DayTime == DayTime.Day 
                && _buildedObject.DayTimeAllowed != DayTime.Day
                && _buildedObject.DayTimeAllowed != DayTime.DayAndNight)
                _buildedObject = null;

            if (_globalSettings.DayTime == DayTime.Night
                && _buildedObject.DayTimeAllowed != DayTime.Night
                && _buildedObject.DayTimeAllowed != DayTime.DayAndNight)
                _buildedObject = null;

            return this;
        }

        public DynamicFlyingObjectBuilder WithAutoDissmiss(float? delay = null)
        {
            // Only objects implementing IAutoDismiss get an AutoDismiss, constructed with the
            // object and the optional delay; the instance is not stored here.
            if (_buildedObject != null && _buildedObject is IAutoDismiss)
                new AutoDismiss(_buildedObject, delay);
            return this;
        }

        public IDynamicObject Build()
        {
            return _buildedObject;
        }

    }
}
