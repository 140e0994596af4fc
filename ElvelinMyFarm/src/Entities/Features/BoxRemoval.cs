/*
 * Each instance is tied to one box name and listens to every global touch-end event. It counts
 * taps on a particular kind of child of the touched target. When the rule for its name is met, it
 * publishes BoxRemoveReq carrying that name. Most rules need consecutive hits, because a tap that
 * misses resets the count. Counters are not reset after publishing, so every further qualifying
 * tap publishes again. Names without a rule do nothing.
 */
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Events;
using CocosSharp;
using EventAggregatorPortable;
using EventAggregatorPortable.GlobalEvents;
using System.Linq;

namespace Elvelin.MyFarm.Entities.Features
{
    public class BoxRemoval : ISubscriber<TouchEnded>
    {
        private EventAggregator _eventAggregator;

        private int _owlCnt;
        private int _treeCnt;
        private int _cloudCnt;
        private int _sunCnt;
        private int _cloudTurtleCnt;
        private int _cloudCntUnicorn;
        private int _moleCnt;
        private int _frogCnt;

        public string Name { get; private set; }

        public BoxRemoval(string name)
        {
            Name = name;
            _eventAggregator = EventAggregator.Instance;
            _eventAggregator.SubscribeEvent(this);
        }

        /// <summary>
        /// Chooses the rule by the name, compared in lower case, so "Fox" and "fox" behave the
        /// same. A null Name matches no rule. Only the first touch point of the event is tested.
        /// </summary>
        public void OnEventHandler(TouchEnded e)
        {
            CCNode[] childrens = e.TouchEvent.CurrentTarget.Children.Elements;
            if (Name?.ToLower() == "fox")
            {
                FoxRemoval(e, childrens);
            }
            else if(Name?.ToLower() == "pinguin")
            {
                PinguinRemoval(e, childrens);
            }
            else if(Name?.ToLower() == "fish")
            {
                FishRemoval(e, childrens);
            }
            else if (Name?.ToLower() == "bear")
            {
                BearRemoval(e, childrens);
            }
            else if (Name?.ToLower() == "lion")
            {
                LionRemoval(e, childrens);
            }
            else if (Name?.ToLower() == "stork")
            {
                StorkRemoval(e, childrens);
            }
            else if (Name?.ToLower() == "unicorn")
            {
                UnicornRemoval(e, childrens);
            }
            else if (Name?.ToLower() == "turtle")
            {
                TurtleRemoval(e, childrens);
            }

        }

        /// <summary>
        /// Fox: five taps in a row on MoonWithOwl. For example, moon, moon, sky, moon gives counts
        /// 1, 2, 0, 1, and nothing is published.
        /// </summary>
        private void FoxRemoval(TouchEnded e, CCNode[] childrens)
        {
            var moonWithOwl = childrens.FirstOrDefault(x => x is MoonWithOwl) as BaseEntity;
            if (moonWithOwl != null && moonWithOwl.ContainsPoint(e.Points.First(), 1))
            {
                _owlCnt++;
            }
            else
            {
                _owlCnt = 0;
            }

            if (_owlCnt >= 5)
            {
                _eventAggregator.PublishEvent(new BoxRemoveReq(Name));
            }
        }

        /// <summary>
        /// Unicorn: only night taps count. A single night tap on any cloud publishes straight away
        /// because the threshold is above 0. Any daytime tap resets the count.
        /// </summary>
        private void UnicornRemoval(TouchEnded e, CCNode[] childrens)
        {
            if (GlobalSettings.Instance.DayTime == DayTime.Night)
            {
                if (childrens.Where(x => x is Cloud).Select(x => x as BaseEntity).Any(x => x.ContainsPoint(e.Points.First(), 1)))
                {
                    _cloudCntUnicorn++;
                }
                else
                {
                    _cloudCntUnicorn = 0;
                }
            }
            else
            {
                _cloudCntUnicorn = 0;
            }

            if (_cloudCntUnicorn > 0)
            {
                _eventAggregator.PublishEvent(new BoxRemoveReq(Name));
            }
        }

        /// <summary>
        /// Bear: five taps in a row on the Sun.
        /// </summary>
        private void BearRemoval(TouchEnded e, CCNode[] childrens)
        {
            var sun = childrens.FirstOrDefault(x => x is Sun);
            if(sun != null && (sun as BaseEntity).ContainsPoint(e.Points.First(), 1))
            {
                _sunCnt++;
            }
            else
            {
                _sunCnt = 0;
            }

            if (_sunCnt >= 5)
            {
                _eventAggregator.PublishEvent(new BoxRemoveReq(Name));
            }
        }

        /// <summary>
        /// Lion: three taps in a row on the Mole.
        /// </summary>
        private void LionRemoval(TouchEnded e, CCNode[] childrens)
        {
            var mole = childrens.FirstOrDefault(x => x is Mole);
            if (mole != null && (mole as BaseEntity).ContainsPoint(e.Points.First(), 1))
            {
                _moleCnt++;
            }
            else
            {
                _moleCnt = 0;
            }

            if (_moleCnt >= 3)
            {
                _eventAggregator.PublishEvent(new BoxRemoveReq(Name));
            }
        }

        /// <summary>
        /// Stork: three taps in a row on the Frog.
        /// </summary>
        private void StorkRemoval(TouchEnded e, CCNode[] childrens)
        {
            var frog = childrens.FirstOrDefault(x => x is Frog);
            if (frog != null && (frog as BaseEntity).ContainsPoint(e.Points.First(), 1))
            {
                _frogCnt++;
            }
            else
            {
                _frogCnt = 0;
            }

            if (_frogCnt >= 3)
            {
                _eventAggregator.PublishEvent(new BoxRemoveReq(Name));
            }
        }

        /// <summary>
        /// Turtle: two taps in a row on any cloud, by day or by night.
        /// </summary>
        private void TurtleRemoval(TouchEnded e, CCNode[] childrens)
        {
            if (childrens.Where(x => x is Cloud).Select(x => x as BaseEntity).Any(x => x.ContainsPoint(e.Points.First(), 1)))
            {
                _cloudTurtleCnt++;
            }
            else
            {
                _cloudTurtleCnt = 0;
            }

            if (_cloudTurtleCnt >= 2)
            {
                _eventAggregator.PublishEvent(new BoxRemoveReq(Name));
            }
        }

        private void PinguinRemoval(TouchEnded e, CCNode[] childrens)
        {
            var tree = childrens.FirstOrDefault(x => x is TreeWithFruits) as BaseEntity;


            var cloud = childrens.Where(x => x is Cloud).Select(x => x as BaseEntity);

            // If the tree and a cloud overlap, the tree wins. At least one tree tap and one cloud
            // tap are needed, in either order, with no missed tap between them. Tree then cloud
            // publishes; tree, miss, cloud does not.
            if (tree != null && tree.ContainsPoint(e.Points.First(), 1))
            {
                _treeCnt++;
            }
            else if (cloud.Any(x => x.ContainsPoint(e.Points.First(), 1)))
            {
                _cloudCnt++;
            }
            else
            {
                _treeCnt = 0;
                _cloudCnt = 0;
            }

            if (_treeCnt > 0 && _cloudCnt > 0)
            {
                _eventAggregator.PublishEvent(new BoxRemoveReq(Name));
            }
        }

        private void FishRemoval(TouchEnded e, CCNode[] childrens)
        {
            var tree = childrens.FirstOrDefault(x => x is TreeWithFruits) as TreeWithFruits;    

            var fruit = tree?.CurrentFruit;
            // Fish: one tap on the tree while the name of its current fruit contains "plum". The
            // match is case-sensitive, and a tree with no fruit never matches.
            if (fruit?.Name?.Contains("plum") == true && tree.ContainsPoint(e.Points.First(), 1))
            {
                _eventAggregator.PublishEvent(new BoxRemoveReq(Name));
            }
        }
    }
}
