/*
 * Defines a locked box sprite that covers an animal and shows how many days remain until it opens
 * on its own. The constructor works out DaysLeft from the first run date and an optional minimum
 * date, writes it into two labels and subscribes the box to BoxRemoveReq events. AddedToScene,
 * Checkvisibility and OnEventHandler all ask IsDismissed and then call Dismiss, which detaches the
 * box from its WalkingAnimal parent. RemovedTemporary is static, so an unlock recorded by one box
 * applies to every box with the same name.
 */
using System;
using System.Collections.Generic;
using Elvelin.MyFarm.Entities.Features;
using Elvelin.MyFarm.Sounds;
using CocosSharp;
using EventAggregatorPortable;
using Xamarin.Forms;
using Elvelin.MyFarm.Factories;
using Elvelin.MyFarm.Language;

namespace Elvelin.MyFarm.Entities
{
    public class BoxEntity : BaseEntity, ISubscriber<BoxRemoveReq>
    {
        int _days;

        public double DaysLeft { get; private set; }

        /// <summary>
        /// IsDismissed checks this list, so any box whose name is listed counts as dismissed.
        /// </summary>
        public static List<string> RemovedTemporary = new List<string>();

        CCLabel _labelDaysNo;
        CCLabel _labelDays;

        BoxRemoval _removal;
        EventAggregator _eventAggregator;

        public BoxEntity(string fileName, BoxRemoval removal, int days, DateTime? minDate = null) : base(fileName)
        {
            _days = days;
            _removal = removal;
            _eventAggregator = EventAggregator.Instance;
            _eventAggregator.SubscribeEvent(this);
            this.Name = removal.Name;

            // Example: a first run three days ago with days = 5 gives a date two days ahead. If
            // minDate is later, that later date is used. When minDate is null, the lifted
            // comparison is false and the computed date stays.
            DateTime? date = GlobalSettings.FirstRunDate.Value.Date.AddDays(days);
            //if mindate given, the maximum value is the minimum value
            if (date < minDate || date == null)
                date = minDate;

            // Both sides are whole dates, so the difference is a whole number of days, e.g. 2,
            // which the label prints. It becomes zero or negative once the date has passed.
            if (date != null)
                DaysLeft = (date.Value - DateTime.Now.Date).TotalDays;
            

            
            _labelDaysNo = new CCLabel(DaysLeft.ToString(), "Fonts/arial.ttf", 65, CCLabelFormat.SystemFont)
            {
                Color = CCColor3B.White,
                ContentSize = new CCSize(200, 200),
                AnchorPoint = CCPoint.AnchorMiddleBottom,
                Position = new CCPoint(this.ScaledContentSize.Width * 0.6f, this.ScaledContentSize.Height * 0.3f)
            };

            _labelDays = new CCLabel(LanguageTexts.BoxDays, "Fonts/arial.ttf", 50, CCLabelFormat.SystemFont)
            {
                Color = CCColor3B.White,
                ContentSize = new CCSize(200, 200),
                AnchorPoint = CCPoint.AnchorMiddleBottom,
                Position = new CCPoint(this.ScaledContentSize.Width * 0.6f, (this.ScaledContentSize.Height * 0.3f) - 40 * GlobalSettings.Scale),
                HorizontalAlignment = CCTextAlignment.Center
            };

            this.AddChild(_labelDaysNo, 0);

            this.AddChild(_labelDays, 0);
        }

        public void WalkingFromRight()
        {
            // Shifts both labels by a fifth of the box width. WalkingFromLeft applies the opposite
            // shift, and repeated calls in one direction add up.
            _labelDays.Position = _labelDays.Position.Offset(this.ScaledContentSize.Width * 0.2f, 0);
            _labelDaysNo.Position = _labelDaysNo.Position.Offset(this.ScaledContentSize.Width * 0.2f, 0);
        }

        public void WalkingFromLeft()
        {
            _labelDays.Position = _labelDays.Position.Offset(this.ScaledContentSize.Width * -0.2f, 0);
            _labelDaysNo.Position = _labelDaysNo.Position.Offset(this.ScaledContentSize.Width * -0.2f, 0);
        }

        public bool IsDismissed()
        {
            // Premium hides every box, whatever its count.
            if (GlobalSettings.PremiumVersion)
                return true;

            if (DaysLeft <= 0)
                return true;
            if (RemovedTemporary.Contains(this.Name))
                return true;
            return false;
        }

        public void Checkvisibility()
        {
            if (IsDismissed())
                this.Dismiss();
        }

        protected override void AddedToScene()
        {
            base.AddedToScene();
            Checkvisibility();
        }

        public void Dismiss()
        {
            // Only an attached box is cleared from its animal and disposed. A detached box is left
            // as it is.
            if (Parent != null)
            {
                (Parent as WalkingAnimal).Box = null;
                this.RemoveFromParent(true);
                this.Dispose();
            }
        }

        /// <summary>
        /// Plays a sound and shows the remove text on the box's grandparent, the node that holds
        /// the animal.
        /// </summary>
        internal void OnClick()
        {
            var soundService = new SoundService(new BaseSound("Sounds/nunu.wav", 2));
            soundService.Play();

            var text = LanguageTexts.BoxRemove;
            // German text gets a font size of 30 instead of 35.
            ToastService.Add(text, GlobalSettings.CurrentLanguage == Enums.Language.German ? 30 : 35, 5, Parent.Parent, true);
        }

        public void OnEventHandler(BoxRemoveReq e)
        {
            // An already dismissed box ignores further unlock events; one still shown after another
            // box of its name (e.g. the builder's throwaway) took the event is taken off now.
            if (IsDismissed())
            {
                Dismiss();
                return;
            }
            if (_removal.Name == e.Name)
            {
                var soundService = new SoundService(new BaseSound("Sounds/appear06fast.wav", 2));
                soundService.Play();
                // The name is recorded before Dismiss, so later events and AddedToScene checks
                // treat every box with this name as dismissed.
                RemovedTemporary.Add(this.Name);
                Dismiss();
            }
        }
    }
}
