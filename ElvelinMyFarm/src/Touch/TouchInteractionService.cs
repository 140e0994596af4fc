/*
 * Turns touch events into game actions by testing the touch point against scene objects in a fixed
 * priority order: the first hit acts and the handler returns. On touch end the order is balloons,
 * balloon box, land objects, walking animal, tree, scheduled objects, clouds, sun or moon, and
 * then flying objects. A tap on nothing spawns a flying object above the grass line, or a land
 * object on or below it. On touch move, a drag over empty sky adds a movable object and raises
 * _touchMoved, which makes the next touch end skip all of this.
 */
using System;
using System.Linq;
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Entities.System;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Events;
using Elvelin.MyFarm.Factories;
using Elvelin.MyFarm.Interfaces;
using EventAggregatorPortable;

namespace Elvelin.MyFarm.Touch
{
    public class TouchInteractionService : ISubscriber<TouchEnded>, ISubscriber<TouchMoved>
    {
        private readonly WalkingAnimalsService _walkingAnimalsService;
        private readonly DayTimeService _dayTimeService;
        private readonly TreeWithFruits _treeWithFruits;
        private readonly CloudFactory _cloudFactory;
        private readonly EventAggregatorPortable.IEventAggregator _eventAggregator;
        private readonly DynamicFlyingObjectService _dynamicFlyingObjectService;
        private readonly DynamicLandObjectService _dynamicLandObjectService;
        private GlobalSettings _gs;
        private readonly ScheduledObjectService _scheduledObjectService;
        private readonly TouchMoveObjectService _touchMoveObjectService;
        private readonly BaloonBox _baloonBox;
        private readonly BaloonKidService _baloonKidService;
        /// <summary>
        /// Shared by both handlers. It is set when a drag has spawned an object and cleared by the
        /// next TouchEnded, which then does nothing else, so the drag is not also treated as a tap.
        /// </summary>
        private bool _touchMoved;

        public TouchInteractionService(TouchService touchService, WalkingAnimalsService walkingAnimalsService,
            DayTimeService dayTimeService, TreeWithFruits treeWithFruits, EventAggregatorPortable.IEventAggregator eventAggregator,
            CloudFactory cloudFactory, DynamicFlyingObjectService dynamicFlyingObjectService, DynamicLandObjectService dynamicLandObjectService,
            ScheduledObjectService scheduledObjectSerivce, TouchMoveObjectService touchMoveObjectService, BaloonBox baloonBox, BaloonKidService baloonKidService)
        {
            _walkingAnimalsService = walkingAnimalsService;
            _dayTimeService = dayTimeService;
            _treeWithFruits = treeWithFruits;
            _cloudFactory = cloudFactory;
            _dynamicFlyingObjectService = dynamicFlyingObjectService;
            _dynamicLandObjectService = dynamicLandObjectService;
            _scheduledObjectService = scheduledObjectSerivce;
            _touchMoveObjectService = touchMoveObjectService;
            _baloonBox = baloonBox;
            _baloonKidService = baloonKidService;

            _eventAggregator = eventAggregator;
            _eventAggregator.SubscribeEvent(this);
            _gs = GlobalSettings.Instance;
        }
        public void OnEventHandler(TouchEnded e)
        {
            // The counter rises before the drag check, so touch ends that are swallowed after a
            // drag are counted too.
            Factories.StatisticService.ClickCounter++;


            if (_touchMoved)
            {
                _touchMoved = false;
                return;
            }
            var bolloon = _baloonKidService.Baloons.Where(x => x.ContainsPoint(e.Points.First())).FirstOrDefault();
            if (bolloon!=null)
            {
                var dt = DateTime.Now;
                // The outcome is chosen by the current clock second. Seconds divisible by 5 (12 of
                // the 60, such as 35) send the balloon away; any other second, such as 36, pops
                // it.
                if (dt.Second % 5 == 0)
                {
                    bolloon.MoveOut();
                }
                else
                {
                    bolloon.Explode();
                }
                // The service is asked to drop dismissed balloons after this one has been acted
                // on.
                _baloonKidService.RemoveDismissedObjects();

                return;
            }

            if (_baloonBox.Visible && _baloonBox.ContainsPoint(e.Points.First(), 1.5f))
            {
                // The async calls are not awaited, so the handler creates the kid set and returns
                // while the box may still be opening.
                _baloonBox.OpenBox().ConfigureAwait(false);
                _baloonKidService.CreateSet();
                _baloonKidService.PlayKidSmileIfNotPlaying().ConfigureAwait(false);
                return;
            }

            //Land objects
            var landObjectTaped = _dynamicLandObjectService.Objects.Where(x =>
                (x as BaseEntity).ContainsPoint(e.Points.First())).FirstOrDefault();

            if (landObjectTaped!=null)
            {
                landObjectTaped.OnClick();
                return;
            }

            //Walking Animals
            if (_walkingAnimalsService.Current.ContainsPoint(e.Points.First()))
            {
                // The animal is clicked first. A horizontal swipe longer than 20% of the width
                // also switches the animal; for example, a 300-unit leftward swipe on a 1280-wide
                // screen (about 23.4%) changes it to the left one.
                _walkingAnimalsService.Current.OnClick(e.Points.First());
                if (e.TouchDescription.DistanceXPerc > 20 && e.TouchDescription.Direction == Enums.Direction.Left)
                {
                    _walkingAnimalsService.ChangeAnimalLeft();
                }
                if (e.TouchDescription.DistanceXPerc > 20 && e.TouchDescription.Direction == Enums.Direction.Right)
                {
                    _walkingAnimalsService.ChangeAnimalRight();
                }
                return;
            }


            //tree
            if (_treeWithFruits.ContainsPoint(e.Points.First(), 1))
            {
                // More than 5% horizontal travel (64 units at 1280 wide) rotates the tree using
                // the dominant direction. That direction can still be Top, Bottom or null when
                // vertical travel is larger. Shorter touches show the bird instead.
                if (e.TouchDescription.DistanceXPerc > 5)
                {
                    _treeWithFruits.Rotate(e.TouchDescription.Direction);
                }
                else
                    _treeWithFruits.ShowBird();
                return;
            }

            //Scheduled objects
            var scheduledObjectsTouched = _scheduledObjectService.Objects.Where(x => (x as BaseEntity).ContainsPoint(e.Points.First(), 1));

            foreach (var item in scheduledObjectsTouched)
            {
                // Objects without a parent are passed over. The first hit that still has a parent
                // plays its sound, and an aeroplane carrying a banner also clicks the banner.
                if ((item as BaseEntity).ContainsPoint(e.Points.First(), 1) && (item as BaseEntity)?.Parent != null)
                {
                    if ((item as Aeroplane)?.HasBanner == true)
                    {
                        (item as Aeroplane).Banner.OnClick();
                    }
                    (item as BaseEntity).PlaySound();
                    return;
                }
            }

            //Clouds
            var cloudsTouched = _cloudFactory.Clouds.Where(x => (x.ContainsPoint(e.Points.First(), 1))).Reverse();
            // Clouds are tested from the end of the list backwards. A cloud at z-order -12 that
            // overlaps the sun or moon under the point is skipped, so the tap can reach the sun.
            // Otherwise clouds scaled above 0.9 rain and smaller ones whistle.
            foreach (var cloud in cloudsTouched)
            {
                if (cloud.ContainsPoint(e.Points.First(), 1) && _dayTimeService.SunMoon.ContainsPoint(e.Points.First(), 1) && cloud.ZOrder == -12)
                    continue;


                if (cloud.ScaleCustom > 0.9)
                    cloud.FallRain();
                else
                    cloud.Whistle();
                return;
            }

            //Sun
            if (_dayTimeService.SunMoon.ContainsPoint(e.Points.First(), 1))
            {
                // A downward swipe over 30% of the height, which is more than 216 units on a
                // 720-high screen, changes the day time; any other touch clicks the sun or moon.
                if (e.TouchDescription.DistanceYPerc > 30 && e.TouchDescription.Direction == Enums.Direction.Bottom)
                {
                    _dayTimeService.ChangeDayTime();
                }
                else
                {
                    _dayTimeService.SunMoon.OnClick();

                }
                return;
            }

            //dynamic flying objects
            var dynamicObjTouched = _dynamicFlyingObjectService.Objects.Where(x =>
                (x as BaseEntity).ContainsPoint(e.Points.First(), 1));

            foreach (var item in dynamicObjTouched)
            {
                if ((item as BaseEntity).ContainsPoint(e.Points.First(), 1))
                {
                    (item as BaseEntity).PlaySound();
                    return;
                }
            }

            // A point exactly on the grass line, such as y 144 when MaxY is 720, counts as grass
            // and spawns a land object.
            if (e.Points.First().Y > _gs.GrassMaxY)
                _dynamicFlyingObjectService.Add(e.Points.First());
            else
                _dynamicLandObjectService.Add(e.Points.First());

        }

        public void OnEventHandler(TouchMoved e)
        {

            // Moves over an interactive object leave _touchMoved unset, so the touch end is still
            // handled as a tap.
            if (CheckIfThereIsInteraction(e.Points.First()))
                return;

            // Distance here is in absolute units, not a percentage. Each qualifying move event
            // adds another object at the latest point.
            if (e.Points.First().Y > _gs.GrassMaxY && e.TouchDescription.Distance > 20 && !_dayTimeService.SunMoon.ContainsPoint(e.Points.First(), 1))
            {
                _touchMoveObjectService.AddForMove(e.Points.Last());
                _touchMoved = true;
            }
        }

        /// <summary>
        /// Reports whether a point lies on any interactive object. It follows TouchEnded's
        /// categories but leaves out balloons and the balloon box, and it applies no z-order or
        /// parent filters. The cloud loop returns on its first item, which makes it a plain any-hit
        /// test.
        /// </summary>
        private bool CheckIfThereIsInteraction(CocosSharp.CCPoint point)
        {
            //LandDynamic
            var landObjectTouched = _dynamicLandObjectService.Objects.Where(x =>
                (x as BaseEntity).ContainsPoint(point)).FirstOrDefault();
            if (landObjectTouched!=null)
                return true;

            //Walking animals
            if (_walkingAnimalsService.Current.ContainsPoint(point))
                return true;

            //Tree
            if (_treeWithFruits.ContainsPoint(point, 1))
                return true;

            //Clouds
            var cloudsTouched = _cloudFactory.Clouds.Where(x => (x.ContainsPoint(point, 1))).Reverse();
            foreach (var cloud in cloudsTouched)
            {
                return true;
            }

            //Sun
            if (_dayTimeService.SunMoon.ContainsPoint(point, 1))
            {
                return true;
            }

            //scheduled objects
            var scheduledObject = _scheduledObjectService.Objects.Where(x =>
                (x as BaseEntity).ContainsPoint(point));
            if (scheduledObject.Any())
                return true;

            //dynamic flying objects
            var dynamicObjTouched = _dynamicFlyingObjectService.Objects.Where(x =>
                (x as BaseEntity).ContainsPoint(point));
            if (dynamicObjTouched.Any())
                return true;

            return false;
        }
    }
}
