/*
 * Builds the walking animals shown in the scene and fixes their order once per builder. The
 * constructor starts from animated types plus three box types; each box type is instantiated, its
 * Box gets a Checkvisibility call, and types whose Box is then null join the animated list. The
 * animated list is shuffled and the remaining box types are appended after it, so Get(int) with
 * indexes below AnimalsCount follows that order, while GetRandom ignores it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Helpers;

namespace Elvelin.MyFarm.Factories
{
    public class WalkingAnimalsBuilder
    {
        private List<Type> _animals;
        private GlobalSettings _globalSettings;
        private IWalkingAnimal _buildedObject;

        public int AnimalsCount { get { return _animals.Count; } }

        public WalkingAnimalsBuilder()
        {
            List<Type> animalsWithAnimations = new List<Type>()
            {
            typeof(BoarsGroup)
            ,typeof(RabbitGroup)
            ,typeof(Cow)
            ,typeof(Horse)
            ,typeof(Pig)
            ,typeof(Sheep)
            ,typeof(Donkey)
            ,typeof(ChickensGroup)
            ,typeof(Cat)
            ,typeof(Goat)
            ,typeof(Turkey)
            ,typeof(Dog)
            ,typeof(DucksGroup)
            ,typeof(StorkBox)
            ,typeof(FoxBox)
            ,typeof(BearBox)
            ,typeof(LionBox)
            ,typeof(FishBox)
            };

            List<Type> animalsWithBoxes = new List<Type>()
            {
            typeof(PinguinBox)
            ,typeof(UnicornBox)
            ,typeof(TurtleBox)
            };

            // Reverse<Type> is the LINQ extension, which copies the list before iterating, so
            // removing from animalsWithBoxes inside the loop is allowed; List.Reverse() would
            // reverse in place and return nothing.
            foreach (Type t in animalsWithBoxes.Reverse<Type>())
            {
                IWalkingAnimal animal = Activator.CreateInstance(t) as IWalkingAnimal;
                animal?.Box?.Checkvisibility();
                // A failed cast gives a null animal, which also counts as having no Box and is
                // moved.
                if(animal?.Box == null)
                {
                    animalsWithBoxes.Remove(t);
                    animalsWithAnimations.Add(t);
                }
            }
            animalsWithAnimations.Shuffle();

            _animals = new List<Type>();
            _animals.AddRange(animalsWithAnimations);
            // Box types that kept a Box always end up after all animated types.
            _animals.AddRange(animalsWithBoxes);

            _globalSettings = GlobalSettings.Instance;
        }

        public WalkingAnimalsBuilder Get(Type type)
        {
            _buildedObject = Activator.CreateInstance(type) as IWalkingAnimal;
            return this;
        }

        public WalkingAnimalsBuilder Get(int animalIndex)
        {
            // An index outside 0 to AnimalsCount - 1 makes the list indexer throw
            // ArgumentOutOfRangeException.
            Get(_animals[animalIndex]);
            return this;
        }

        public WalkingAnimalsBuilder GetRandom()
        {
            _buildedObject = null;
            while (_buildedObject == null)
            {
                // A random type each pass; the loop repeats only when the instance is not an
                // IWalkingAnimal.
                Type animal = _animals.OrderBy(x => Guid.NewGuid()).FirstOrDefault();
                Get(animal);
            }
            return this;
        }

        public IWalkingAnimal Build()
        {
            return _buildedObject;
        }
    }
}
