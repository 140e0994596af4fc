/*
 * Message for a finished touch, carrying its description, the touch points and the raw CocosSharp
 * event; the point list is stored as given, not copied.
 */
using System.Collections.Generic;

using CocosSharp;

using Elvelin.MyFarm.Touch;

namespace Elvelin.MyFarm.Events
{
    public class TouchEnded
    {
        public TouchEnded(TouchDescription touchDescription, List<CCPoint> points, CCEvent touchEvent)
        {
            TouchDescription = touchDescription;
            Points = points;
            TouchEvent = touchEvent;
        }

        public TouchDescription TouchDescription { get; set; }

        public List<CCPoint> Points { get; set; }

        public CCEvent TouchEvent { get; set; }
    }
}
