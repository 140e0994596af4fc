/*
 * Presents a list of walking animals as one IWalkingAnimal and forwards walking, talking and
 * clicks to its members. ContainsPoint records the first member hit; the next Talk or OnClick goes
 * to that animal only and clears the record, and otherwise it goes to every member. WalkingAnimals
 * starts null, so subclasses must fill it before any member is used.
 */
using System.Linq;
using Elvelin.MyFarm.Interfaces;
using CocosSharp;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Elvelin.MyFarm.Entities
{
    public class WalkingAnimalsGroup : IWalkingAnimal
    {
        #region ctor

        public WalkingAnimalsGroup()
        {
        }

        #endregion

        #region props

        public List<WalkingAnimal> WalkingAnimals { get; protected set; }

        public BoxEntity Box { get; set; }

        public bool IsWalking
        {
            get
            {
                // This is true when any member is walking; an empty list gives false.
                return WalkingAnimals.Any(x => x.IsWalking);
            }
        }

        WalkingAnimal _lastClickedAnimal;

        #endregion

        #region public methods

        /// <summary>
        /// Nothing is awaited here; each member's Talk is called and the task completes right away.
        /// </summary>
        public async Task Talk()
        {
            // A recorded hit is used once, then cleared.
            if (_lastClickedAnimal != null)
            {
                _lastClickedAnimal.Talk();
                _lastClickedAnimal = null;
                return;
            }
            foreach (var walkingAnimal in WalkingAnimals)
            {
                walkingAnimal.Talk();
            }
        }

        public void OnClick(CCPoint point)
        {
            if (_lastClickedAnimal != null)
            {
                _lastClickedAnimal.OnClick(point);
                _lastClickedAnimal = null;
                return;
            }

            foreach (var walkingAnimal in WalkingAnimals)
            {
                walkingAnimal.OnClick(point);
            }
        }

        /// <summary>
        /// Each member's walk is awaited before the next starts, so the animals move one after
        /// another in list order.
        /// </summary>
        public async Task Walk(CCPoint location)
        {
            foreach (var walkingAnimal in WalkingAnimals)
            {
                await walkingAnimal.Walk(location);
            }
        }

        /// <summary>
        /// These walk-in and walk-out methods start every member without waiting for any of them.
        /// </summary>
        public void WalkinFromRight()
        {
            foreach (var walkingAnimal in WalkingAnimals)
            {
                walkingAnimal.WalkinFromRight();
            }
        }

        public void WalkinFromLeft()
        {
            foreach (var walkingAnimal in WalkingAnimals)
            {
                walkingAnimal.WalkinFromLeft();
            }
        }

        public void WalkoutLeft()
        {
            foreach (var walkingAnimal in WalkingAnimals)
            {
                walkingAnimal.WalkoutLeft();
            }
        }

        public void WalkoutRight()
        {
            foreach (var walkingAnimal in WalkingAnimals)
            {
                walkingAnimal.WalkoutRight();
            }
        }

        /// <summary>
        /// The first match in list order is recorded and wins when sprites overlap. A miss returns
        /// false but leaves an earlier recorded animal in place.
        /// </summary>
        public bool ContainsPoint(CCPoint point, float factor = 1.0f, float minSize = 100f)
        {
            foreach (var walkingAnimal in WalkingAnimals)
            {
                if (walkingAnimal.ContainsPoint(point, factor, minSize))
                {
                    _lastClickedAnimal = walkingAnimal;
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region overr

        public override string ToString()
        {
            // This is null when the list is empty.
            return WalkingAnimals.FirstOrDefault()?.ToString();
        }

        /// <summary>
        /// The default does nothing and completes; DucksGroup overrides it.
        /// </summary>
        public virtual async Task ShowTalkBubble()
        {
        }

        #endregion
    }
}
