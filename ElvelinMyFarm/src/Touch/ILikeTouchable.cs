/*
 * Two separate opt-in interfaces, one for touch-began and one for touch-move notifications, each
 * receiving a TouchDescription and the touched points.
 */
using CocosSharp;
using System.Collections.Generic;

namespace Elvelin.MyFarm.Touch
{
    public interface ILikeTouchesBegan
    {
        void OnTouchesBegan(TouchDescription touchDesc, List<CCPoint> points);
    }

    public interface ILikeTouchesMove
    {
        void OnTouchesMove(TouchDescription touchDescription, List<CCPoint> points);
    }
}
