/*
 * Black, centred text label that counts its remaining time down every frame and removes and
 * disposes itself at zero. An optional full-width band can sit behind it.
 */
using CocosSharp;

namespace Elvelin.MyFarm.Entities.System
{
    public class Toast : BaseEntity
    {
        public float TimeInSeconds { get; set; }

        public CCLabel Label { get; set; }

        public Toast(string message, int size, float timeInSeconds)
        {
            TimeInSeconds = timeInSeconds;
            Label = new CCLabel(message, "Fonts/arial.ttf", size, CCLabelFormat.SystemFont)
            {
                Color = CCColor3B.Black,
                ContentSize = new CCSize(200, 200),
                HorizontalAlignment = CCTextAlignment.Center
            };

            AddChild(Label);
            // Z-order 10 keeps the text above the background band, which sits at 9.
            Label.ZOrder = 10;
            Schedule(PerformShow);
        }

        public void AddBackground(CCColor4B color)
        {
            GlobalSettings settings = GlobalSettings.Instance;
            CCDrawNode rect = new CCDrawNode();
            rect.Color = CCColor3B.White;
            // The band spans the full screen width, centred on the toast, and is 60 scaled units
            // tall from -30 to +30.
            CCRect rectSize = new CCRect(-settings.MaxX * 0.5f, -30 * GlobalSettings.Scale, settings.MaxX, 60 * GlobalSettings.Scale    );
            rect.DrawRect(rectSize, color);

            AddChild(rect);
            rect.ZOrder = 9;

        }

        private void PerformShow(float timeInSeconds)
        {
            // For example, 5 seconds at 60 frames per second lasts about 300 frames.
            TimeInSeconds -= timeInSeconds;
            if (TimeInSeconds <= 0)
            {
                Dismiss();
            }
        }

        public void Dismiss()
        {
            // A toast that is not attached to a parent is neither removed nor disposed.
            if (Parent != null)
            {
                RemoveFromParent();
                Dispose();
            }
        }
    }
}
