/*
 * Shows a blue rating dialog made of four panel entities, only the first visible at the start, and
 * switches panels by toggling Visible in button callbacks. The first panel asks whether the player
 * enjoys the game: Yes leads to a panel whose button publishes ShowRateApp, No leads to a list of
 * four reasons. Picking any reason leads to a contact panel that can open a mail link or go back
 * to the menu. Each choice is reported through ReportEvent on the injected aggregator, and a faint
 * cancel button in the top-right corner returns to the menu scene from any panel.
 */
using System;
using System.Collections.Generic;
using CocosSharp;
using EventAggregatorPortable;
using EventAggregatorPortable.GlobalEvents;
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Entities.System;
using Elvelin.MyFarm.Language;
using Elvelin.MyFarm.Helpers;
using Xamarin.Forms;

namespace Elvelin.MyFarm
{
    public class RateLayer : CCLayerColor
    {
        private GlobalSettings _globalSettings;
        private IEventAggregator _eventAggregator;

        // Scenes.
        private BaseEntity _sceneNo1;
        /// <summary>
        /// _sceneNo1 starts visible; _sceneNo2 to _sceneNo4 are hidden at the end of their Create
        /// methods and shown only by callbacks of earlier panels.
        /// </summary>
        private BaseEntity _sceneNo2;
        private BaseEntity _sceneNo3;
        private BaseEntity _sceneNo4;

        private int _clickToSendEmail = 3;

        public RateLayer(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _globalSettings = GlobalSettings.Instance;

            Opacity = 255;
            Color = new CCColor3B(55, 170, 225);
        }

        /// <summary>
        /// Some GUI background.
        /// </summary>
        private void AddScennery()
        {
            // Static background.
            var backgroundSrpite = new BaseEntity("Images/System/rateUs2.png")
            {
                // Some position.
                AnchorPoint = CCPoint.AnchorMiddle,
                PositionX = _globalSettings.MaxX * 0.48f,
                PositionY = _globalSettings.MaxY * 0.5f,
                ScaleCustom = 2 / 3f,
            };
            // The background is added first and the four panels after it at the same z-order, so
            // they draw over it.
            AddChild(backgroundSrpite, 0);

            // Scene 1's callbacks read _sceneNo2 and _sceneNo4 only when tapped, so building those
            // scenes afterwards works as long as all four exist before the first tap.
            CreateScene1();
            CreateScene2();
            CreateScene3();
            CreateScene4();
        }

        private void AddCancelButton()
        {
            var buttonMenu = new ButtonImage("Images/System/buttonCancel.png")
            {
                Opacity = 100,
                OnClick = Cancel
            };
            AddChild(buttonMenu, 0);

            buttonMenu.PositionX = _globalSettings.MaxX - buttonMenu.ScaledContentSize.Width;
            // The vertical offset is 1.1 times the width, so the button sits slightly lower than
            // its horizontal inset; e.g. width 64 on a 1024 x 768 screen gives (960, 697.6).
            buttonMenu.PositionY = _globalSettings.MaxY - buttonMenu.ScaledContentSize.Width * 1.1f;
        }

        /// <summary>
        /// Create scene with rate info.
        /// </summary>
        private void CreateScene1()
        {
            float scale = GlobalSettings.Scale;

            _sceneNo1 = new BaseEntity();

            // Yes: hides this panel, shows the rate panel and reports Rate_Yes_Clicked.
            CCMenuItemImage buttonSend = new CCMenuItemImage(
                "Images/System/buttonEmpty.png",
                "Images/System/buttonEmpty.png",
                x =>
                {
                    CCAudioEngine.SharedEngine.PlayEffect("Sounds/buttonMenu.wav", false);
                    _sceneNo1.Visible = false;
                    _sceneNo2.Visible = true;
                    _eventAggregator.PublishEvent(new ReportEvent("Rate_Yes_Clicked", null, GACategories.Application));
                });
            var labelSend = new CCLabelWorking(LanguageTexts.Yes, "Fonts/arial.ttf", 55f * 0.75f, CCLabelFormat.SystemFont)
            {
                Color = CCColor3B.Blue,
                Position = new CCPoint(buttonSend.ContentSize.Width / 2f, buttonSend.ContentSize.Height / 2f),
                AnchorPoint = CCPoint.AnchorMiddle,
                HorizontalAlignment = CCTextAlignment.Center
            };
            buttonSend.AddChild(labelSend, 0);

            // No: hides this panel, shows the reasons list in scene 4 and reports Rate_No_Clicked.
            CCMenuItemImage buttonOpinion = new CCMenuItemImage(
                "Images/System/buttonEmpty.png",
                "Images/System/buttonEmpty.png",
                x =>
                {
                    CCAudioEngine.SharedEngine.PlayEffect("Sounds/buttonMenu.wav", false);
                    _sceneNo1.Visible = false;
                    _sceneNo4.Visible = true;
                    _eventAggregator.PublishEvent(new ReportEvent("Rate_No_Clicked", null, GACategories.Application));
                });
            // Centred with buttonSend's size; both items use the same image, so the centre is the
            // same.
            var labelOpinion = new CCLabelWorking(LanguageTexts.No, "Fonts/arial.ttf", 55f * 0.75f, CCLabelFormat.SystemFont)
            {
                Color = CCColor3B.Blue,
                Position = new CCPoint(buttonSend.ContentSize.Width / 2f, buttonSend.ContentSize.Height / 2f),
                AnchorPoint = CCPoint.AnchorMiddle,
                HorizontalAlignment = CCTextAlignment.Center
            };
            buttonOpinion.AddChild(labelOpinion, 0);

            var rateText = new CCLabelWorking(LanguageTexts.RateDoYouEnjoy, "Fonts/arial.ttf", 50 * 0.75f, CCLabelFormat.SystemFont)
            {
                Color = CCColor3B.White,
                ContentSize = new CCSize(200 * scale, 50 * scale),
                HorizontalAlignment = CCTextAlignment.Center,
                Position = new CCPoint(_globalSettings.MaxX * 0.8f, _globalSettings.MaxY * 0.8f),
            };

            // No is listed first, so AlignItemsVertically stacks it above Yes, 40 * Scale apart.
            CCMenu menu = new CCMenu(buttonOpinion, buttonSend);
            _sceneNo1.AddChild(menu, 0);
            menu.AnchorPoint = CCPoint.AnchorMiddle;
            menu.AlignItemsVertically(40f * GlobalSettings.Scale);
            // Set after alignment: the items are arranged around the menu's origin, then the whole
            // menu moves to 80% of the width at mid-height.
            menu.Position = new CCPoint(_globalSettings.MaxX * 0.8f, _globalSettings.MaxY * 0.5f);

            _sceneNo1.AddChild(rateText, 0);

            AddChild(_sceneNo1, 0);
        }

        private void CreateScene2()
        {
            float scale = GlobalSettings.Scale;

            _sceneNo2 = new BaseEntity();

            // Send border rate.
            CCMenuItemImage button = new CCMenuItemImage(
                "Images/System/buttonEmpty.png",
                "Images/System/buttonEmpty.png",
                Rate);
            var labelButton = new CCLabelWorking(LanguageTexts.RateMainLbl, "Fonts/arial.ttf", 55f * 0.75f, CCLabelFormat.SystemFont)
            {
                Color = CCColor3B.Blue,
                Position = new CCPoint(button.ContentSize.Width / 2f, button.ContentSize.Height / 2f),
                AnchorPoint = CCPoint.AnchorMiddle,
                HorizontalAlignment = CCTextAlignment.Center
            };
            button.AddChild(labelButton, 0);

            var helpUsText = new CCLabelWorking(LanguageTexts.RateHelpUs, "Fonts/arial.ttf", 50 * 0.75f, CCLabelFormat.SystemFont)
            {
                Color = CCColor3B.White,
                ContentSize = new CCSize(200 * scale, 50 * scale),
                HorizontalAlignment = CCTextAlignment.Center,
                Position = new CCPoint(_globalSettings.MaxX * 0.8f, _globalSettings.MaxY * 0.8f),
            };

            var ratInGoogleTxt = new CCLabelWorking(LanguageTexts.RateinGoogle, "Fonts/arial.ttf", 50 * 0.75f, CCLabelFormat.SystemFont)
            {
                Color = CCColor3B.White,
                ContentSize = new CCSize(200 * scale, 50 * scale),
                HorizontalAlignment = CCTextAlignment.Center,
                Position = new CCPoint(_globalSettings.MaxX * 0.8f, _globalSettings.MaxY * 0.35f),
            };

            // With one item, vertical alignment only centres it; the menu sits at 60% height,
            // between the 80% heading and the 35% note.
            CCMenu menu = new CCMenu(button);
            _sceneNo2.AddChild(menu, 0);
            menu.AnchorPoint = CCPoint.AnchorMiddle;
            menu.AlignItemsVertically(40f * GlobalSettings.Scale);
            menu.Position = new CCPoint(_globalSettings.MaxX * 0.8f, _globalSettings.MaxY * 0.6f);

            _sceneNo2.AddChild(helpUsText, 0);
            _sceneNo2.AddChild(ratInGoogleTxt, 0);

            // Added while visible and hidden right after, so it appears only when Yes is tapped in
            // scene 1.
            AddChild(_sceneNo2, 0);

            // Scene manipulation.
            _sceneNo2.Visible = false;
        }

        private void CreateScene3()
        {
            float scale = GlobalSettings.Scale;

            _sceneNo3 = new BaseEntity();
            // One lock object per panel build, captured by the contact button's callback so every
            // tap goes through the same instance.
            var childLockEmail = new Child3TimesClickLock();

            CCMenuItemImage buttonSend = new CCMenuItemImage(
                "Images/System/buttonEmpty.png",
                "Images/System/buttonEmpty.png",
                x =>
                {
                    CCAudioEngine.SharedEngine.PlayEffect("Sounds/buttonMenu.wav", false);
                    // Opening the mail link is passed to TestLock as a delegate together with
                    // _sceneNo3, instead of calling Device.OpenUri directly.
                    childLockEmail.TestLock(delegate
                    {
                        // Device.OpenUri hands the mailto URI to the platform's handler for that
                        // scheme.
                        Device.OpenUri(new Uri("mailto:feedback@game.example"));
                    }, _sceneNo3);
                });
            var labelAward = new CCLabelWorking(LanguageTexts.RateContactUs, "Fonts/arial.ttf", 55f * 0.75f, CCLabelFormat.SystemFont)
            {
                Color = CCColor3B.Blue,
                Position = new CCPoint(buttonSend.ContentSize.Width / 2f, buttonSend.ContentSize.Height / 2f),
                AnchorPoint = CCPoint.AnchorMiddle,
                HorizontalAlignment = CCTextAlignment.Center
            };
            buttonSend.AddChild(labelAward, 0);

            CCMenuItemImage buttonCancelEmail = new CCMenuItemImage(
                "Images/System/buttonEmpty.png",
                "Images/System/buttonEmpty.png",
                x =>
                {
                    // Back leaves the whole rating screen for the menu scene, not the previous
                    // panel.
                    Cancel();
                });
            var labelCancelEmail = new CCLabelWorking(LanguageTexts.Back, "Fonts/arial.ttf", 55f * 0.75f, CCLabelFormat.SystemFont)
            {
                Color = CCColor3B.Blue,
                Position = new CCPoint(buttonCancelEmail.ContentSize.Width / 2f, buttonCancelEmail.ContentSize.Height / 2f),
                AnchorPoint = CCPoint.AnchorMiddle,
                HorizontalAlignment = CCTextAlignment.Center
            };
            buttonCancelEmail.AddChild(labelCancelEmail, 0);

            // Uses a fixed font size of 35, unlike the 50 * 0.75 of the other headings.
            var whatWrongText = new CCLabelWorking(LanguageTexts.RateWhatsWrong, "Fonts/arial.ttf", 35f, CCLabelFormat.SystemFont)
            {
                Color = CCColor3B.White,
                ContentSize = new CCSize(200 * scale, 50 * scale),
                HorizontalAlignment = CCTextAlignment.Center,
                Position = new CCPoint(_globalSettings.MaxX * 0.8f, _globalSettings.MaxY * 0.8f),
            };

            // Contact is listed first, so it sits above Back.
            CCMenu menu = new CCMenu(buttonSend, buttonCancelEmail);
            _sceneNo3.AddChild(menu, 0);
            menu.AnchorPoint = CCPoint.AnchorMiddle;
            menu.AlignItemsVertically(40f * GlobalSettings.Scale);
            menu.Position = new CCPoint(_globalSettings.MaxX * 0.8f, _globalSettings.MaxY * 0.4f);

            _sceneNo3.AddChild(whatWrongText, 0);

            AddChild(_sceneNo3, 0);

            // Scene manipulation.
            _sceneNo3.Visible = false;
        }

        /// <summary>
        /// Create rate List to choose.
        /// </summary>
        private void CreateScene4()
        {
            float scale = GlobalSettings.Scale;

            _sceneNo4 = new BaseEntity();

            var text = new CCLabelWorking(LanguageTexts.RateNoAsk, "Fonts/arial.ttf", 50 * 0.75f, CCLabelFormat.SystemFont)
            {
                Color = CCColor3B.White,
                ContentSize = new CCSize(200 * scale, 50 * scale),
                HorizontalAlignment = CCTextAlignment.Center,
                Position = new CCPoint(_globalSettings.MaxX * 0.8f, _globalSettings.MaxY * 0.92f),
            };
            _sceneNo4.AddChild(text, 0);

            // List of erors.
            List<CCMenuItemImage> listButtons = new List<CCMenuItemImage>();
            // The bound 4 must match the four texts in lang and the four items passed to CCMenu
            // below; indexes 0 to 3 pick both the label and the event name.
            for (int i = 0; i < 4; i++)
            {
                // Created with a null target; the callback is attached next, once the variable
                // exists, so it can read the button's own Name.
                CCMenuItemImage button = new CCMenuItemImage(
                    "Images/System/buttonEmpty.png",
                    "Images/System/buttonEmpty.png",
                    null);
                button.Name = i.ToString();
                // button is declared inside the loop body, so each closure captures its own item;
                // e.g. tapping the third item reports Rate_2_Clicked.
                button.Target = x =>
                    {
                        CCAudioEngine.SharedEngine.PlayEffect("Sounds/buttonMenu.wav", false);
                        _sceneNo4.Visible = false;
                        _sceneNo3.Visible = true;

                        _eventAggregator.PublishEvent(new ReportEvent("Rate_" + button.Name + "_Clicked", null, GACategories.Application));
                    };

                // Rebuilt on every pass and indexed by i, so RateNo0 labels the first item and
                // RateNo3 the last.
                List<string> lang = new List<string>();
                lang.Add(LanguageTexts.RateNo0);
                lang.Add(LanguageTexts.RateNo1);
                lang.Add(LanguageTexts.RateNo2);
                lang.Add(LanguageTexts.RateNo3);
                var labelNo = new CCLabelWorking(lang[i], "Fonts/arial.ttf", 55f * 0.75f, CCLabelFormat.SystemFont)
                {
                    Color = CCColor3B.Blue,
                    Position = new CCPoint(button.ContentSize.Width / 2f, button.ContentSize.Height / 2f),
                    AnchorPoint = CCPoint.AnchorMiddle,
                    HorizontalAlignment = CCTextAlignment.Center
                };
                button.AddChild(labelNo, 0);

                listButtons.Add(button);
            }

            // Items are passed in index order, so the RateNo0 item sits at the top of the column.
            CCMenu menu = new CCMenu(listButtons[0], listButtons[1], listButtons[2], listButtons[3]);
            _sceneNo4.AddChild(menu, 0);
            menu.AnchorPoint = CCPoint.AnchorMiddle;
            // The padding is 30 * Scale, tighter than the other panels, to fit four items below
            // the 92% heading; the menu is centred at 46% height.
            menu.AlignItemsVertically(30f * GlobalSettings.Scale);
            menu.Position = new CCPoint(_globalSettings.MaxX * 0.8f, _globalSettings.MaxY * 0.46f);

            AddChild(_sceneNo4, 0);

            // Scene manipulation.
            _sceneNo4.Visible = false;
        }

        /// <summary>
        /// Content is built on entering a scene; the cancel button is added after the panels, so it
        /// draws above them.
        /// </summary>
        protected override void AddedToScene()
        {
            AddScennery();
            AddCancelButton();
            base.AddedToScene();
        }

        /// <summary>
        /// Reports Rate_Open before publishing ShowRateApp; opening the rating page is left to
        /// whichever subscriber handles ShowRateApp.
        /// </summary>
        private void Rate(object obj)
        {
            CCAudioEngine.SharedEngine.PlayEffect("Sounds/buttonMenu.wav", false);
            _eventAggregator.PublishEvent(new ReportEvent("Rate_Open", null, GACategories.Application));
            _eventAggregator.PublishEvent(new ShowRateApp());
        }

        /// <summary>
        /// Shared by the top-right cancel button and the Back item of scene 3; it plays the click
        /// sound and pushes the menu scene, publishing no other event.
        /// </summary>
        private void Cancel()
        {
            CCAudioEngine.SharedEngine.PlayEffect("Sounds/buttonMenu.wav", false);

            // Go to Menu scene.
            Director.PushScene(GamePage.MenuScene);
        }
    }
}
