/*
 * Menu icon pinned to the top-right corner. Every click shows a tip toast. The menu scene opens
 * only after three clicks inside the same 5-second window.
 */
using Elvelin.MyFarm.Factories;
using Elvelin.MyFarm.Language;
using CocosSharp;
using EventAggregatorPortable;
using EventAggregatorPortable.GlobalEvents;


namespace Elvelin.MyFarm.Entities.System
{
    public class ShowMenuButton : BaseEntity
    {
        private const float TimeToPerformClickInSec = 5;

        private float _timeToPerformClickTimer;

        private int _butotnClickedCnt;

        private CCMenu _mainButton;

        private EventAggregator _eventAggregator;

        public ShowMenuButton()
        {
            var menuItem = new CCMenuItemImage("Images/System/menuIcon.png", "Images/System/menuIcon.png", OnButtonClicked);
            _mainButton = new CCMenu(menuItem);
            _mainButton.Position = new CCPoint(0, 0);
            _mainButton.AnchorPoint = CCPoint.AnchorUpperRight;

            // The entity's size is two thirds of the icon's scaled size.
            ContentSize = new CCSize(menuItem.ScaledContentSize.Width / 1.5f, menuItem.ScaledContentSize.Height / 1.5f);
            AnchorPoint = CCPoint.AnchorUpperRight;

            AddChild(_mainButton);

            StartPoint = new CCPoint(Gs.MaxX, Gs.MaxY);
            Position = StartPoint;

            _eventAggregator = EventAggregator.Instance;

            Schedule(ClickCounterReset);
        }

        /// <summary>
        /// Runs every frame. The windows are fixed rather than started by a click: the count is
        /// cleared whenever the timer runs out. For example, clicks at 4.0 s and 4.5 s followed by
        /// one at 5.2 s leave the count at 1.
        /// </summary>
        private void ClickCounterReset(float timeInSec)
        {
            if(_timeToPerformClickTimer <= 0)
            {
                _butotnClickedCnt = 0;
                _timeToPerformClickTimer = TimeToPerformClickInSec;
            }
            _timeToPerformClickTimer -= timeInSec;
        }

        public void OnButtonClicked(object obj)
        {
            _butotnClickedCnt++;
            ToastService.Add(LanguageTexts.MenuOpenTip, 40, 5f, Parent, true);
            if(_butotnClickedCnt >= 3)
            {
                ShowMenu();
            }
        }

        /// <summary>
        /// Clears the count and the parent's toasts before pushing the menu scene. Pushing keeps
        /// the current scene beneath it, and GoBackToMenu is published afterwards.
        /// </summary>
        private void ShowMenu()
        {
            _butotnClickedCnt = 0;
            ToastService.DismissToasts(Parent);
            Director.PushScene(GamePage.MenuScene);
            _eventAggregator.PublishEvent(new GoBackToMenu());
        }
    }
}
