/*
 * Fluent builder that creates one random ground-level scene object from a fixed list of types.
 * GetRandom orders the list by fresh Guids, takes the first type and calls Get, which instantiates
 * it with Activator; the loop repeats only when the instance does not implement
 * IDynamicLandObject. There is no time-of-day filter here. Build returns the object currently
 * held, so each Get or GetRandom replaces the previous result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Interfaces;

namespace Elvelin.MyFarm.Factories
{
    public class DynamicLandObjectBuilder
    {
        private readonly List<Type> _dynamicObjects;
        private GlobalSettings _globalSettings;
        private IDynamicLandObject _buildedObject;

        public DynamicLandObjectBuilder()
        {
            _dynamicObjects = new List<Type>
            {
            typeof(Ball)
            ,typeof(Frog)
            ,typeof(Mole)
            ,typeof(Hedgehog)
            ,typeof(Mouse)
            ,typeof(Snail)
            ,typeof(Mushroom)
            ,typeof(Hamster)
            ,typeof(TalkingBirdRadio)
            };

            _globalSettings = GlobalSettings.Instance;
        }

        public DynamicLandObjectBuilder GetRandom()
        {
            _buildedObject = null;
            while (_buildedObject == null)
            {
                Type dynamicObject = _dynamicObjects.OrderBy(x => Guid.NewGuid()).FirstOrDefault();
                Get(dynamicObject);
            }
            return this;
        }

        public DynamicLandObjectBuilder Get(Type type)
        {
            _buildedObject = Activator.CreateInstance(type) as IDynamicLandObject;
            return this;
        }

        public IDynamicLandObject Build()
        {
            return _buildedObject;
        }

    }
}
