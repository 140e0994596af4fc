/*
 * Summarizes one touch from its start and end points and times into a duration, signed distances,
 * distances as percentages of the bounds, a speed and a dominant direction. Every value is
 * computed once in the constructor, so a later setter call does not update the values derived from
 * it.
 */
using System;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Helpers;
using CocosSharp;

namespace Elvelin.MyFarm.Touch
{
    public class TouchDescription
    {
        public TouchDescription(CCPoint touchesBeganPoint, DateTime touchesBeganDateTime, CCPoint touchesEndedPoint, DateTime touchesEndedDateTime,CCRect bounds)
        {
            _touchesBeganPoint = touchesBeganPoint;
            _touchesEndedPoint = touchesEndedPoint;
            _touchesBeganDateTime = touchesBeganDateTime;
            _touchesEndedDateTime = touchesEndedDateTime;
            _bounds = bounds;

            // Equal start and end times give a Duration of 0, and Speed is then a double division
            // by zero: infinity, or NaN when Distance is also 0.
            Duration = (_touchesEndedDateTime - _touchesBeganDateTime).TotalSeconds;
            DistanceX = _touchesEndedPoint.X - _touchesBeganPoint.X;
            DistanceY = _touchesEndedPoint.Y - _touchesBeganPoint.Y;
            DistanceXPerc = Math.Abs( DistanceX / bounds.MaxX)*100;
            DistanceYPerc = Math.Abs(DistanceY / bounds.MaxY)*100;
            Distance = GameHelpers.CalculateDistance(_touchesEndedPoint, _touchesBeganPoint);
            Speed = Distance / Duration;
            // DistancePerc measures the whole distance against the width, even for vertical moves.
            DistancePerc = ( Math.Abs(Distance / bounds.MaxX)) * 100; 
        }

        CCPoint _touchesBeganPoint;
        CCPoint _touchesEndedPoint;
        DateTime _touchesBeganDateTime;
        DateTime _touchesEndedDateTime;
        CCRect _bounds;

        public double Duration { get; set; }
        public double Distance { get; set; }
        public double DistanceX { get; set; }
        public double DistanceXPerc { get; set; }
        public double DistanceYPerc { get; set; }
        public double DistanceY { get; set; }
        public double DistancePerc { get; private set; }
        public double Speed { get; set; }
        /// <summary>
        /// A percentage ratio of at least 1 counts as horizontal. With bounds of 1280 by 720 and a
        /// move of +300 X and +400 Y, the percentages are about 23.4 and 55.6 and the ratio is
        /// about 0.42, so the result is Top. With no movement the ratio is 0/0, which is NaN, so
        /// every test fails and null is returned.
        /// </summary>
        public Direction? Direction
        {
            get
            {
                if (DistanceX>0 && DistanceXPerc/DistanceYPerc>=1)
                {
                    return Enums.Direction.Right;
                }
                if (DistanceX<0 && DistanceXPerc / DistanceYPerc >= 1)
                {
                    return Enums.Direction.Left;
                }
                if (DistanceY>0 && DistanceXPerc / DistanceYPerc < 1)
                {
                    return Enums.Direction.Top;
                }
                if (DistanceY<0 && DistanceXPerc / DistanceYPerc < 1)
                {
                    return Enums.Direction.Bottom;
                }

                return null;
            }
        }
    }
}
