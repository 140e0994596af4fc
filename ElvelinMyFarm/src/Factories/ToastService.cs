/*
 * Shows one toast at a time per layer through static helpers. Add dismisses the layer's existing
 * toasts and centres a new one near the top (95% of the height) or the bottom (5%). It colors the
 * label by layer and time of day, adds the toast at z-order -1 and can give it a background.
 */
using CocosSharp;
using EventAggregatorPortable;
using System.Linq;
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Entities.System;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Events;

namespace Elvelin.MyFarm.Factories
{
    public class ToastService : ISubscriber<ChangeSkyColor>
    {
        private readonly IEventAggregator _eventAggregator;

        public static CCColor3B DayLabelColor
        {
            get { return CCColor3B.Black; }
        }

        public static CCColor3B NighLabelColor
        {
            get { return CCColor3B.White; }
        }

        /// <summary>
        /// Static but assigned only in the constructor, so a ToastService must exist before Add is
        /// called.
        /// </summary>
        private static GlobalSettings _gs;

        public ToastService(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _eventAggregator.SubscribeEvent(this);
            _gs = GlobalSettings.Instance;
        }

        public static void Add(string message, int size, float timeInSeconds, CCNode layer, bool top = true, CCColor4B? backgoundColor = null)
        {
            DismissToasts(layer);
            var toast = new Toast(message, size, timeInSeconds);
            if (top)
            {
                toast.Position = new CCPoint(_gs.MaxX * 0.5f, _gs.MaxY * 0.95f);
            }
            else
            {
                toast.Position = new CCPoint(_gs.MaxX * 0.5f, _gs.MaxY * 0.05f);
            }
            // Game layer: black by day, white otherwise. Menu layer: always black. Any other
            // layer: white.
            if (layer is GameLayer)
            {
                toast.Label.Color = (GlobalSettings.Instance.DayTime == DayTime.Day) ? DayLabelColor : NighLabelColor;
                layer.AddChild(toast, -1);
            }
            else if (layer is MenuLayer)
            {
                toast.Label.Color = DayLabelColor;
                layer.AddChild(toast, -1);
            }
            else
            {
                toast.Label.Color = NighLabelColor;
                layer.AddChild(toast, -1);
            }
            if(backgoundColor.HasValue)
            {
                toast.AddBackground(backgoundColor.Value);
            }
        }

        public static void DismissToasts(CCNode layer)
        {
            // Only children that are Toast instances are dismissed; other nodes stay.
            var toasts = layer.Children.Where(x => x is Toast);
            foreach (var toast in toasts)
            {
                (toast as Toast).Dismiss();
            }
        }

        public void OnEventHandler(ChangeSkyColor e)
        {
        }
    }
}
