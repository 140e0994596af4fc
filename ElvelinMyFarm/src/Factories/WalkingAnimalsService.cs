/*
 * Cycles through walking animals, or groups of them, one at a time across the grass.
 * GameInitialized shows the first animal with a talk bubble. ChangeAnimalLeft and
 * ChangeAnimalRight walk the current one out, build the next or previous one from the builder by
 * index, add it to the game layer and walk it in. They then publish WalkingAnimalChanged with the
 * old animal's time on screen. ScheduledInactivity triggers a left change on every third count,
 * and ScheduledTime adds ten to that time.
 */
using EventAggregatorPortable;

using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Events;
using Elvelin.MyFarm.Interfaces;

namespace Elvelin.MyFarm.Factories
{
    public class WalkingAnimalsService : ISubscriber<GameInitialized>,
        ISubscriber<ScheduledInactivity>, ISubscriber<ScheduledTime>
    {
        private int? _currentIndex;

        private int? _prevIndex;

        private IEventAggregator _eventAggregator;

        private WalkingAnimalsBuilder _walkingAnimalsBuilder;

        public IWalkingAnimal Current { get; private set; }

        private long _animalTimeOnScreen;

        /// <summary>
        /// Needs Current to have been set by Initialize first. Requests are ignored while the
        /// current animal is walking.
        /// </summary>
        public void ChangeAnimalLeft()
        {
            if (Current.IsWalking)
                return;
            Current.WalkoutLeft();
            // The old name is read before GetNext replaces Current.
            var oldAnimal = Current.ToString();
            var newAnimal = GetNext();
            var newAnimalString = newAnimal.ToString();
            AddAnimalToLayer(newAnimal);
            newAnimal.WalkinFromRight();
            _eventAggregator.PublishEvent(new WalkingAnimalChanged(oldAnimal, newAnimalString, _animalTimeOnScreen));
            _animalTimeOnScreen = 0;
        }

        /// <summary>
        /// Mirror of ChangeAnimalLeft: the old animal leaves to the right and the previous one in
        /// the list enters from the left.
        /// </summary>
        public void ChangeAnimalRight()
        {
            if (Current.IsWalking)
                return;
            Current.WalkoutRight();
            var oldAnimal = Current.ToString();
            var newAnimal = GetPrev();
            var newAnimalString = newAnimal.ToString();
            AddAnimalToLayer(newAnimal);
            newAnimal.WalkinFromLeft();
            _eventAggregator.PublishEvent(new WalkingAnimalChanged(oldAnimal, newAnimalString, _animalTimeOnScreen));
            _animalTimeOnScreen = 0;
        }

        public IWalkingAnimal Previous { get; private set; }

        public WalkingAnimalsService(IEventAggregator eventAggregator, WalkingAnimalsBuilder walkingAnimalsBuilder)
        {
            _eventAggregator = eventAggregator;
            _eventAggregator.SubscribeEvent(this);
            _walkingAnimalsBuilder = walkingAnimalsBuilder;
        }

        private void Initialize()
        {
            var animal = GetNext();
            animal.ShowTalkBubble();
            AddAnimalToLayer(animal);
        }

        private void AddAnimalToLayer(IWalkingAnimal animal)
        {
            // A group is added member by member; an IWalkingAnimal of neither type is not added.
            if (animal is WalkingAnimal)
                _eventAggregator.PublishEvent(new Events.AddGameLayerChild(animal as WalkingAnimal, LayerOrder.OnGrass2));
            if (animal is WalkingAnimalsGroup)
            {
                foreach (var walkingAnimal in (animal as WalkingAnimalsGroup).WalkingAnimals)
                {
                    _eventAggregator.PublishEvent(new Events.AddGameLayerChild(walkingAnimal, LayerOrder.OnGrass2));
                }
            }
        }

        /// <summary>
        /// Wraps at the end: with four animals, index 3 goes back to 0. Each call builds a new
        /// instance and moves the old Current into Previous.
        /// </summary>
        public IWalkingAnimal GetNext()
        {
            if (Current == null)
            {
                _currentIndex = 0;
            }
            else
            {
                _prevIndex = _currentIndex;
                if (_currentIndex >= _walkingAnimalsBuilder.AnimalsCount - 1)
                    _currentIndex = 0;
                else
                    _currentIndex = _currentIndex + 1;
            }
            Previous = Current;
            Current = _walkingAnimalsBuilder.Get(_currentIndex.Value).Build();
            return Current;
        }

        /// <summary>
        /// With no current animal, the walk starts at the last index; otherwise index 0 wraps to
        /// the last.
        /// </summary>
        public IWalkingAnimal GetPrev()
        {
            if (Current == null)
            {
                _currentIndex = _walkingAnimalsBuilder.AnimalsCount - 1;
            }
            else
            {
                _prevIndex = _currentIndex;
                if (_currentIndex <= 0)
                    _currentIndex = _walkingAnimalsBuilder.AnimalsCount - 1;
                else
                    _currentIndex = _currentIndex - 1;
            }

            Previous = Current;
            Current = _walkingAnimalsBuilder.Get(_currentIndex.Value).Build();
            return Current;
        }

        public void OnEventHandler(GameInitialized e)
        {
            Initialize();
        }

        public void OnEventHandler(ScheduledInactivity e)
        {
            // Counts 3, 6, 9 and also 0 trigger a change.
            if (e.InactivityTime % 3 == 0)
            {
                ChangeAnimalLeft();
            }
        }

        public void OnEventHandler(ScheduledTime e)
        {
            // Adds ten per event regardless of GlobalTime; the ChangeAnimal methods reset it after
            // reporting.
            _animalTimeOnScreen += 10;
        }
    }
}
