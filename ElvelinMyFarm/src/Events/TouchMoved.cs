/*
 * Message for a moving touch, carrying its description and touch points but, unlike TouchEnded, no
 * raw event.
 */
using System.Collections.Generic;

using CocosSharp;

using Elvelin.MyFarm.Touch;

namespace Elvelin.MyFarm.Events
{
    public class TouchMoved
    {
        public TouchMoved(TouchDescription touchDescription, List<CCPoint> points)
        {
            TouchDescription = touchDescription;
            Points = points;
        }

        public TouchDescription TouchDescription { get; set; }

        public List<CCPoint> Points { get; set; }
    }
}
