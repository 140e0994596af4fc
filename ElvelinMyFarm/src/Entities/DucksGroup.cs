/*
 * Three ducks combined into one walking-animal group. It keeps its own reference to the lady duck
 * because the group's talk bubble is shown by her.
 */
using System.Threading.Tasks;
using Elvelin.MyFarm.Entities;
using CocosSharp;
using System.Collections.Generic;

namespace Elvelin.MyFarm.Entities
{
    public class DucksGroup : WalkingAnimalsGroup
    {
        #region ctor

        public DucksGroup()
        {
            var duckGent = new DuckGent();
            duckLady = new DuckLady();
            var duckSmall = new DuckSmall();

            GlobalSettings gs = GlobalSettings.Instance;

            // Her hidden point lies past MaxX by the widths of the small duck and the gent, at the
            // small duck's start height.
            duckLady.HiddenPointRight = new CCPoint((gs.MaxX + duckSmall.ScaledContentSize.Width + duckGent.ScaledContentSize.Width), duckSmall.StartPoint.Y);

            // List order decides which duck wins an overlapping hit test and the order of the
            // sequential Walk in the base class.
            WalkingAnimals = new List<WalkingAnimal>
            {
                duckGent,
                duckLady,
                duckSmall
            };
        }

        #endregion

        #region custom methods

        DuckLady duckLady;

        #endregion

        /// <summary>
        /// This replaces the base version, which does nothing.
        /// </summary>
        public override Task ShowTalkBubble()
        {
            return duckLady.ShowTalkBubble();
        }
    }
}
