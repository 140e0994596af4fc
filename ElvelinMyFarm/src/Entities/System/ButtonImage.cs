/*
 * Image entity that calls its OnClick delegate when a touch ends inside its bounds.
 */
using Elvelin.MyFarm.Entities;
using CocosSharp;
using System.Collections.Generic;
using System.Linq;

namespace Elvelin.MyFarm.Entities.System
{
    public class ButtonImage : BaseEntity
    {
        public OnClickHandler OnClick;

        public delegate void OnClickHandler();

        public ButtonImage(string fileName) : base(fileName)
        {
            AddEventListener(new CCEventListenerTouchAllAtOnce
            {
                OnTouchesEnded = OnTouchesEnded
            }, this);
        }

        private void OnTouchesEnded(List<CCTouch> touches, CCEvent touchEvent)
        {
            // Only the last touch of the batch is checked. Earlier touches that ended in the same
            // event are ignored.
            if(ContainsPoint(touches.Last().Location, 1))
            {
                OnClick();
            }
        }
    }
}
