/*
 * Message carrying the sky color to apply; DayTimeService publishes it on each switch.
 */
using CocosSharp;

namespace Elvelin.MyFarm.Events
{
    public class ChangeSkyColor
    {
        public CCColor3B Color { get; set; }

        public ChangeSkyColor(CCColor3B color)
        {
            Color = color;
        }
    }
}
