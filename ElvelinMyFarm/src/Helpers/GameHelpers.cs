/*
 * Geometry helpers for placing entities: a straight-line distance, and random points either near a
 * target or just outside the screen rectangle. Each random helper treats bounds as starting at 0,0
 * and reads only its size.
 */
using System;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Entities;
using CocosSharp;

namespace Elvelin.MyFarm.Helpers
{
    public static class GameHelpers
    {
        /// <summary>
        /// Euclidean distance; for example, 0,0 to 3,4 gives 5.
        /// </summary>
        public static double CalculateDistance(CCPoint p1, CCPoint p2)
        {
            var xDiff = p2.X - p1.X;
            var yDiff = p2.Y - p1.Y;

            return Math.Sqrt(xDiff*xDiff + yDiff*yDiff);
        }

        public static CCPoint GetRandomPosition(BaseEntity target, CCRect bounds, Direction direction, float maxX = .14f, float maxY = .2f)
        {

            var xDistance = (CCRandom.NextDouble()*bounds.Size.Width)*maxX;
            // Facing Right moves the point left by up to maxX of the width; any other direction
            // moves it right.
            double x = direction == Direction.Right ? target.Position.X - xDistance : target.Position.X + xDistance;

            // A coordinate out of range snaps to half the target's size inside that edge, rather
            // than onto the edge itself.
            if (x < 0)
            {
                x = target.ContentSize.Width/2;
            }
            if (x > bounds.Size.Width)
            {
                x = bounds.Size.Width - target.ContentSize.Width/2;
            }

            // The vertical offset spans from -1 to just under 1 times maxY of the height, so the
            // point can move up or down.
            var yDistance = ((new Random().Next(-1000, 1000)/1000.0)*bounds.Size.Height * maxY);
            double y = target.Position.Y + yDistance;

            if (y < 0)
            {
                y = target.ContentSize.Height/2;
            }
            if (y > bounds.Size.Height)
            {
                y = bounds.Size.Height - target.ContentSize.Height/2;
            }

            return new CCPoint((float)x, (float)y);
        }


        public static CCPoint GetRandomPositionTopOutside(CCRect bounds)
        {
            var xRandom = new Random().Next(0, 1000) / 1000.0;
            // x runs from half a width to one and a half widths, so the point may lie beyond the
            // right edge; y sits 20% above the top.
            double x = bounds.Size.Width / 2 + xRandom * bounds.Size.Width;
            double y = bounds.Size.Height * 1.2f;
            return new CCPoint((float)x, (float)y);
        }

        public static CCPoint GetRandomPositionLeftRightOutside(CCRect bounds)
        {
            var yRandom = new Random().Next(0, 400) / 1000.0;
            double y = bounds.Size.Height / 2 + yRandom * bounds.Size.Height;
            // Next(1, 3) yields 1 or 2. A 1 places the point 20% past the right edge, and a 2
            // places it 20% left of 0. In both cases y lies between half and 0.9 of the height.
            return new CCPoint((float)(new Random().Next(1, 3) == 1 ? bounds.Size.Width * 1.2f : -1 * bounds.Size.Width * 0.2),
                (float)y);
        }
    }
}
