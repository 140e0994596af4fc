/*
 * A sprite banner with a black, right-aligned text label that works as a click counter. The first
 * two OnClick calls lower a number in the label by one. The third publishes ShowDeveloperPage
 * through the global event aggregator and rearms the count.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;

using CocosSharp;


using EventAggregatorPortable;

using Elvelin.MyFarm.Events;
using Elvelin.MyFarm.Interfaces;

namespace Elvelin.MyFarm.Entities
{
    public class AeroplaneBanner : BaseEntity
    {
        private CCPoint _hiddenPoint;

        private string _text;

        private int _clicksToOpen;

        private CCLabel _label;

        public LayerOrder LayerOrder { get; set; }

        public DayTime DayTimeAllowed { get; set; }

        public bool FlyDone { get; set; }

        public MoveAction FlyAction { get; set; }

        public bool IsMoving { get; set; }

        public AeroplaneBanner(string text) : base("Images/Aeroplane/aeroplaneBanner.png")
        {
            _text = text;
            // Position refers to the banner's right-middle edge.
            AnchorPoint = CCPoint.AnchorMiddleRight;
            _label = new CCLabel(text, "Fonts/arial.ttf", 24, CCLabelFormat.SystemFont)
            {
                Color = CCColor3B.Black,
                Position = new CCPoint(ContentSize.Width * 0.45f, ContentSize.Height * 0.5f),
                HorizontalAlignment = CCTextAlignment.Right
            };
            AddChild(_label, 0);
            BlendFunc = CCBlendFunc.NonPremultiplied;
            _clicksToOpen = 2;
        }

        public virtual void OnClick()
        {
            // Post-decrement compares the old value. Starting from 2, clicks one and two pass
            // (leaving 1, then 0) and rewrite every "3" to "2", then every "2" to "1". Click three
            // sees 0 and takes the else branch.
            if (_clicksToOpen-- > 0)
            {
                _label.Text = _label.Text.Replace((_clicksToOpen + 2).ToString(), (_clicksToOpen + 1).ToString());
            }
            else
            {
                _clicksToOpen = 2;
                EventAggregator.Instance.PublishEvent(new ShowDeveloperPage());
            }
        }
    }
}
