// Stands in for CocosSharp: touch listeners, touches and events, and their delivery to the running scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace CocosSharp
{
    public abstract class CCEventListener
    {
    }

    public class CCEventListenerTouchAllAtOnce : CCEventListener
    {
        public Action<List<CCTouch>, CCEvent> OnTouchesBegan { get; set; }
        public Action<List<CCTouch>, CCEvent> OnTouchesMoved { get; set; }
        public Action<List<CCTouch>, CCEvent> OnTouchesEnded { get; set; }
    }

    public class CCTouch
    {
        internal CCTouch(CCPoint location)
        {
            Location = location;
        }

        public CCPoint Location { get; internal set; }
    }

    public class CCEvent
    {
        internal CCEvent(CCNode currentTarget)
        {
            CurrentTarget = currentTarget;
        }

        public CCNode CurrentTarget { get; }
    }

    // One finger: a menu that has an item under the touch's start takes the touch (as the engine's
    // swallowing menus do); otherwise every listener of the running scene gets it, topmost first.
    internal class TouchDispatcher
    {
        /// <summary>
        /// Only one touch is tracked at a time, unlike CocosSharp, which tracks each finger by its
        /// id.
        /// </summary>
        CCTouch touch;
        CCMenu menu;

        public void Began(CCScene scene, CCPoint p)
        {
            touch = new CCTouch(p);
            var nodes = Running(scene);
            menu = nodes.OfType<CCMenu>().FirstOrDefault(m => m.ItemAt(p) != null);
            if (menu == null)
                Deliver(nodes, l => l.OnTouchesBegan);
        }

        public void Moved(CCScene scene, CCPoint p)
        {
            if (touch == null)
                return;
            touch.Location = p;
            if (menu == null)
                Deliver(Running(scene), l => l.OnTouchesMoved);
        }

        public void Ended(CCScene scene, CCPoint p)
        {
            if (touch == null)
                touch = new CCTouch(p);
            touch.Location = p;
            if (menu != null)
                menu.ItemAt(p)?.Activate();
            else
                Deliver(Running(scene), l => l.OnTouchesEnded);
            touch = null;
            menu = null;
        }

        static List<CCNode> Running(CCScene scene)
        {
            var nodes = new List<CCNode>();
            scene?.Visit(nodes);
            nodes.Reverse();
            return nodes;
        }

        void Deliver(List<CCNode> nodes, Func<CCEventListenerTouchAllAtOnce, Action<List<CCTouch>, CCEvent>> pick)
        {
            foreach (var node in nodes)
            {
                CCEventListener[] listeners;
                lock (node.Listeners) listeners = node.Listeners.ToArray();
                foreach (var listener in listeners.OfType<CCEventListenerTouchAllAtOnce>())
                    if (node.IsRunning)
                        pick(listener)?.Invoke(new List<CCTouch> { touch }, new CCEvent(node));
            }
        }
    }
}
