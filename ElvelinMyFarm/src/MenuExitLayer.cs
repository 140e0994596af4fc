/*
 * Shows a full-screen exit confirmation on a solid blue background, with a language-specific
 * picture near the top, Yes and No buttons near the bottom and a rate button over the picture. The
 * constructor only subscribes to events and sets the colour; AddedToScene builds the picture
 * before the buttons, because the rate menu is positioned from the picture. A blue rectangle drawn
 * inside the picture covers its upper part, and ToggleRateUsVisibility shows that cover or the
 * rate button, never both. Yes publishes ExitRequest, No goes to the menu scene, and
 * LanguageChanged swaps the label texts and the picture.
 */
namespace Elvelin.MyFarm
{
    using CocosSharp;
    using Entities;
    using Entities.System;

    using EventAggregatorPortable;

    using Events;

    using Language;

    public class MenuExitLayer : CCLayerColor, ISubscriber<GlobalSettingsChanged>, ISubscriber<LanguageChanged>
    {
        private readonly GlobalSettings _globalSettings;

        private readonly IEventAggregator _eventAggregator;

        private BaseEntity _imageBackground;

        private CCLabelWorking _labelYes;

        private CCLabelWorking _labelNo;

        /// <summary>
        /// Cover drawn over the picture's upper area in the layer's own blue;
        /// ToggleRateUsVisibility keeps its visibility the opposite of the rate button's.
        /// </summary>
        private CCDrawNode _rectHidingRateUs;

        private CCMenuItemImage _buttonRateUs;

        public MenuExitLayer(IEventAggregator eventAggregator)
            : base(default(CCColor4B?))
        {
            _eventAggregator = eventAggregator;
            _globalSettings = GlobalSettings.Instance;
            _eventAggregator.SubscribeEvent(this);
            Opacity = 255;
            Color = new CCColor3B(0, 159, 227);
        }

        private void AddScennery()
        {
            string bg1 = "Images/System/exitScreenEn1.png";

            // Anchoring at the middle top makes the picture hang from 95% of the screen height,
            // centred horizontally.
            _imageBackground = new BaseEntity(bg1) { AnchorPoint = CCPoint.AnchorMiddleTop };
            _imageBackground.PositionX = _globalSettings.MaxX * 0.5f;
            _imageBackground.PositionY = _globalSettings.MaxY * 0.95f;
            _imageBackground.BlendFunc = CCBlendFunc.NonPremultiplied;
            AddChild(_imageBackground, 0);
            _rectHidingRateUs = new CCDrawNode { AnchorPoint = CCPoint.AnchorUpperLeft };
            // The rectangle starts at the picture's top edge and extends downward by 220/735 of
            // its height; for a picture 735 units tall it covers y from 735 down to 515.
            var rect = new CCRect(
                0, 
                _imageBackground.ContentSize.Height, 
                _imageBackground.ContentSize.Width, 
                - _imageBackground.ContentSize.Height * 220f / 735);
            _rectHidingRateUs.DrawRect(rect, new CCColor4B(0, 159, 227));
            _imageBackground.AddChild(_rectHidingRateUs, 0);
        }

        /// <summary>
        /// Shows the rate button and hides the cover, or the reverse; both fields must already
        /// exist, so this runs only after AddScennery and AddButtons.
        /// </summary>
        private void ToggleRateUsVisibility(bool show)
        {
            _rectHidingRateUs.Visible = !show;
            _buttonRateUs.Visible = show;
        }

        private void AddButtons()
        {
            CCMenuItemImage buttonYes = new CCMenuItemImage(
                "Images/System/buttonEmpty.png",
                "Images/System/buttonEmpty.png",
                x =>
                {
                    // Publishes the exit request straight away, without the button sound the other
                    // buttons play.
                    _eventAggregator.PublishEvent(new ExitRequest());
                });

            // A null localized text falls back to an empty string, so the label is still created.
            _labelYes = new CCLabelWorking(LanguageTexts.Yes ?? "", "Fonts/arial.ttf", 55, CCLabelFormat.SystemFont)
            {
                Color = CCColor3B.Blue,
                Position = new CCPoint(buttonYes.ContentSize.Width / 2f, buttonYes.ContentSize.Height / 2f),
                AnchorPoint = CCPoint.AnchorMiddle,
                HorizontalAlignment = CCTextAlignment.Right
            };
            buttonYes.AddChild(_labelYes);



            CCMenuItemImage buttonNo = new CCMenuItemImage(
                "Images/System/buttonEmpty.png",
                "Images/System/buttonEmpty.png",
                x =>
                {
                    CCAudioEngine.SharedEngine.PlayEffect("Sounds/buttonMenu.wav");
                    Cancel();
                });
            _labelNo = new CCLabelWorking(LanguageTexts.No ?? "", "Fonts/arial.ttf", 55, CCLabelFormat.SystemFont)
            {
                Color = CCColor3B.Blue,
                Position = new CCPoint(buttonYes.ContentSize.Width / 2f, buttonYes.ContentSize.Height / 2f),
                AnchorPoint = CCPoint.AnchorMiddle,
                HorizontalAlignment = CCTextAlignment.Right
            };
            buttonNo.AddChild(_labelNo);


            CCMenu menuYesNo = new CCMenu(buttonYes, buttonNo);
            menuYesNo.AnchorPoint = CCPoint.AnchorMiddle;
            // Places the two buttons side by side with a gap of 40 units multiplied by the global
            // scale.
            menuYesNo.AlignItemsHorizontally(40 * GlobalSettings.Scale);
            menuYesNo.Position = new CCPoint(
                _globalSettings.MaxX * 0.5f,
                _globalSettings.MaxY * 0.15f);
            AddChild(menuYesNo, 0);

            _buttonRateUs = new CCMenuItemImage(
                "Images/System/buttonRate.png",
                "Images/System/buttonRate.png", 
                Rate);


            CCMenu menuRateUs = new CCMenu(_buttonRateUs);


            menuRateUs.AnchorPoint = CCPoint.AnchorUpperRight;
            menuRateUs.Scale = 0.7f;
            menuRateUs.AlignItemsHorizontally(40 * GlobalSettings.Scale);
            // X adds 0.495 of the difference between the picture's and the menu's scaled
            // half-widths. With a picture 1000 wide and a menu 200 wide, the menu sits (500 − 100)
            // × 0.495 = 198 right of the picture's centre. Y lies 0.8 of the menu's unscaled
            // height below the picture's top.
            menuRateUs.Position = new CCPoint(
                _imageBackground.PositionX + (_imageBackground.ScaledContentSize.Width / 2f - menuRateUs.ScaledContentSize.Width / 2f) * 0.495f,
                _imageBackground.PositionY - menuRateUs.ContentSize.Height / 2f * 1.6f);
            AddChild(menuRateUs, 0);

        }

        protected override void AddedToScene()
        {
            AddScennery();
            AddButtons();
            // The rate button appears only once the run counter exceeds 5 or in the premium
            // version; a counter of 5 still shows the cover, while 6 shows the button.
            ToggleRateUsVisibility(GlobalSettings.RunCntValue > 5 || GlobalSettings.PremiumVersion);

            base.AddedToScene();
        }

        private void Rate(object obj)
        {
            CCAudioEngine.SharedEngine.PlayEffect("Sounds/buttonMenu.wav");
            _eventAggregator.PublishEvent(new ShowRateApp());
        }

        /// <summary>
        /// Returns by pushing GamePage's shared menu scene onto the director, after the button
        /// sound and a full-screen request.
        /// </summary>
        private void Cancel()
        {
            CCAudioEngine.SharedEngine.PlayEffect("Sounds/buttonMenu.wav");
            EventAggregator.Instance.PublishEvent(new FullScreenReq());
            Director.PushScene(GamePage.MenuScene);
        }

        /// <summary>
        /// Updates the Yes and No texts, then replaces the picture's sprite frame with the frame of
        /// a freshly loaded BaseEntity for the current language. It works on controls that are
        /// created in AddedToScene.
        /// </summary>
        public void OnEventHandler(LanguageChanged e)
        {
            _labelYes.Text = LanguageTexts.Yes;
            _labelNo.Text = LanguageTexts.No;

            var file = "";

            if (GlobalSettings.CurrentLanguage == Enums.Language.English)
            {
                file = "Images/System/exitScreenEn1.png";
            }
            if (GlobalSettings.CurrentLanguage == Enums.Language.Polish)
            {
                file = "Images/System/exitScreenPl1.png";
            }
            if (GlobalSettings.CurrentLanguage == Enums.Language.Russian)
            {
                file = "Images/System/exitScreenRu1.png";
            }

            if (GlobalSettings.CurrentLanguage == Enums.Language.Spanish)
            {
                file = "Images/System/exitScreenEs1.png";
            }

            if (GlobalSettings.CurrentLanguage == Enums.Language.German)
            {
                file = "Images/System/exitScreenDe1.png";
            }

            if (GlobalSettings.CurrentLanguage == Enums.Language.Hindi)
            {
                file = "Images/System/exitScreenHi1.png";
            }

            if (GlobalSettings.CurrentLanguage == Enums.Language.Arabic)
            {
                file = "Images/System/exitScreenAr1.png";
            }

            if (GlobalSettings.CurrentLanguage == Enums.Language.Brazilian)
            {
                file = "Images/System/exitScreenBr1.png";
            }

            // Portuguese reuses the Brazilian picture.
            if (GlobalSettings.CurrentLanguage == Enums.Language.Portuguese)
            {
                file = "Images/System/exitScreenBr1.png";
            }


            if (GlobalSettings.CurrentLanguage == Enums.Language.Italian)
            {
                file = "Images/System/exitScreenIt1.png";
            }

            // For a language with no branch above, file stays empty and the current picture is
            // kept.
            if (!string.IsNullOrEmpty(file))
            {
                _imageBackground.SpriteFrame = new BaseEntity(file).SpriteFrame;
            }

            _imageBackground.BlendFunc = CCBlendFunc.NonPremultiplied;
            // The 0.7 scale and the blend function are set on every language change, whichever
            // branch matched.
            _imageBackground.ScaleCustom = 0.7f;
        }

        /// <summary>
        /// Settings changes are received but have no effect on this layer.
        /// </summary>
        public void OnEventHandler(GlobalSettingsChanged e)
        {
        }
    }
}
