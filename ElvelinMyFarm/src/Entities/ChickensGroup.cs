/*
 * Builds a walking group of one big and two smaller chickens. Each one is moved sideways from its
 * default start point by a share of its own size. Each gets a right-hand hiding point past the
 * screen edge, so they leave in a staggered line. Talk bubbles are delegated to the big chicken,
 * the only one with a bubble.
 */
using CocosSharp;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Elvelin.MyFarm.Entities
{
    public class ChickensGroup : WalkingAnimalsGroup
    {
        private ChickenBig chickenBig;

        public ChickensGroup()
        {
            chickenBig = new ChickenBig();

            var chickenSmall01 = new ChickenSmall();
            var chickenSmall02 = new ChickenSmall();

            var gs = GlobalSettings.Instance;

            // The big chicken moves right by half its head width from the screen center.
            chickenBig.StartPoint = new CCPoint(chickenBig.StartPoint.X + chickenBig.ScaledContentSize.Width * 0.5f, chickenBig.StartPoint.Y);
            chickenBig.Position = chickenBig.StartPoint;
            chickenBig.HiddenPointRight = new CCPoint(gs.MaxX + chickenBig.ScaledContentSize.Width * 1.6f, chickenBig.StartPoint.Y);

            // The scale is set before the size is read, so the offsets below use the enlarged size
            // of 1.3 times the head width.
            chickenSmall02.ScaleCustom = 1.3f;
            // The second small chicken moves right by 1.2 of its scaled widths and down by a tenth
            // of its height.
            chickenSmall02.StartPoint = new CCPoint(chickenSmall02.StartPoint.X + chickenSmall02.ScaledContentSize.Width * 1.2f, chickenSmall02.StartPoint.Y - chickenSmall02.ScaledContentSize.Height / 10);
            chickenSmall02.Position = chickenSmall02.StartPoint;
            // All hiding points use the big chicken's width: 1.6, 1.0 and 0.5 widths past the
            // edge, so the big chicken must travel farthest.
            chickenSmall02.HiddenPointRight = new CCPoint(gs.MaxX + chickenBig.ScaledContentSize.Width, chickenSmall02.StartPoint.Y);

            // The first small chicken moves left by 1.18 of its widths and down by a tenth of its
            // height, leaving the big chicken in the middle.
            chickenSmall01.StartPoint = new CCPoint(chickenSmall01.StartPoint.X - chickenSmall01.ScaledContentSize.Width * 1.18f, chickenSmall01.StartPoint.Y - chickenSmall01.ScaledContentSize.Height / 10);
            chickenSmall01.Position = chickenSmall01.StartPoint;
            chickenSmall01.HiddenPointRight = new CCPoint(gs.MaxX + chickenBig.ScaledContentSize.Width * 0.5f, chickenSmall01.StartPoint.Y);

            WalkingAnimals = new List<WalkingAnimal>() { chickenBig, chickenSmall01, chickenSmall02 };
        }

        public override Task ShowTalkBubble()
        {
            return chickenBig.ShowTalkBubble();
        }
    }
}
