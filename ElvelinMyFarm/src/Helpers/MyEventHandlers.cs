/*
 * Declares the delegate type for touch events, carrying the sender, a TouchDescription and the
 * touched points.
 */
using Elvelin.MyFarm.Touch;
using CocosSharp;
using System.Collections.Generic;

namespace Elvelin.MyFarm.Helpers
{
    public static class MyEventHandlers
    {
        public delegate void TouchEventHandler(object sender, TouchDescription touchDesc, List<CCPoint> points);
    }
}
