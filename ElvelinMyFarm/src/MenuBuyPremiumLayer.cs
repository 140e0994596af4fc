/*
 * Shows the premium purchase screen: a green layer with artwork chosen by language, a buy button
 * with a text label, a faint restore button and a cancel button in the top-right corner. The
 * widgets are built when the layer is added to a scene, not in the constructor. Buy and restore
 * purchase nothing here; each only publishes a BuyPremiumRequest with a different BuyPremiumEnum
 * value. The layer also listens for GlobalSettingsChanged, and once the premium flag is set it
 * leaves for the menu scene and hides its buy and restore controls.
 */
using CocosSharp;
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Entities.System;
using Elvelin.MyFarm.Language;
using Elvelin.MyFarm.Enums;
using EventAggregatorPortable;
using EventAggregatorPortable.GlobalEvents;

namespace Elvelin.MyFarm
{
    /// <summary>
    /// Implements ISubscriber&lt;GlobalSettingsChanged&gt; so the injected event aggregator can
    /// route settings changes to OnEventHandler.
    /// </summary>
    public class MenuBuyPremiumLayer : CCLayerColor, ISubscriber<GlobalSettingsChanged>
    {
        /// <summary>
        /// Shared instance read for the screen bounds MaxX and MaxY that place every widget; Scale
        /// and CurrentLanguage are read statically from the class instead.
        /// </summary>
        private GlobalSettings _globalSettings;
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// These three fields are assigned only in AddBuyNowButton, so they stay null until
        /// AddedToScene has run; OnEventHandler hides them.
        /// </summary>
        private CCMenu _buttonsMenu;
        private CCLabelWorking _labelBuy;

        private CCMenu _buttonsMenuRestore;

        // Image backround.
        private BaseEntity _imageBackground;

        public MenuBuyPremiumLayer(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _globalSettings = GlobalSettings.Instance;
            // The subscription starts in the constructor, so events can arrive from that point on.
            // It ends when the screen is left, as each visit builds a new layer.
            _eventAggregator.SubscribeEvent(this);

            Opacity = 255;
            Color = new CCColor3B(58, 173, 53);
        }

        /// <summary>
        /// Some GUI background.
        /// </summary>
        private void AddScennery()
        {
            // Static background.
            // The English artwork is the default for every language not listed below. Brazilian
            // and Portuguese share one image.
            string img = "Images/System/buyScreenEng.png";
            {
                if (GlobalSettings.CurrentLanguage == Enums.Language.Polish)
                {
                    img = "Images/System/buyScreenPl.png";
                }
                else if (GlobalSettings.CurrentLanguage == Enums.Language.Russian)
                {
                    img = "Images/System/buyScreenRus.png";
                }
                else if (GlobalSettings.CurrentLanguage == Enums.Language.German)
                {
                    img = "Images/System/buyScreenDe.png";
                }
                else if (GlobalSettings.CurrentLanguage == Enums.Language.Spanish)
                {
                    img = "Images/System/buyScreenEs.png";
                }
                else if (GlobalSettings.CurrentLanguage == Enums.Language.Hindi)
                {
                    img = "Images/System/buyScreenHi.png";
                }
                else if (GlobalSettings.CurrentLanguage == Enums.Language.Arabic)
                {
                    img = "Images/System/buyScreenAr.png";
                }
                else if (GlobalSettings.CurrentLanguage == Enums.Language.Brazilian)
                {
                    img = "Images/System/buyScreenBr.png";
                }
                else if (GlobalSettings.CurrentLanguage == Enums.Language.Portuguese)
                {
                    img = "Images/System/buyScreenBr.png";
                }
                else if (GlobalSettings.CurrentLanguage == Enums.Language.Italian)
                {
                    img = "Images/System/buyScreenIt.png";
                }
                // Anchoring at the middle of the right edge and placing at (MaxX, MaxY / 2) keeps
                // the artwork's right side flush with the screen edge and vertically centred,
                // whatever its width after the 0.8 scale.
                _imageBackground = new BaseEntity(img)
                {
                    // Some position.
                    AnchorPoint = CCPoint.AnchorMiddleRight,
                    PositionX = _globalSettings.MaxX,
                    PositionY = _globalSettings.MaxY * 0.5f,
                    ScaleCustom = 0.8f,
                };
                // Added before the buttons; all children share z-order 0, so the later additions
                // draw over this image.
                AddChild(_imageBackground, 0);
            }

            // The buy and restore controls are created from here, so they are added only after the
            // background is in place.
            AddBuyNowButton();
        }

        private void AddCancelButton()
        {
            // Drawn at opacity 100 of 255 so it stays less prominent than the buy button.
            var buttonMenu = new ButtonImage("Images/System/buttonCancel.png")
            {
                Opacity = 100,
                OnClick = Cancel
            };
            AddChild(buttonMenu, 0);

            // Both offsets use the button's scaled width, so it sits one width in from the right
            // and the top edge; e.g. a 64-wide button on a 1024 x 768 screen lands at (960, 704).
            buttonMenu.PositionX = _globalSettings.MaxX - buttonMenu.ScaledContentSize.Width;
            buttonMenu.PositionY = _globalSettings.MaxY - buttonMenu.ScaledContentSize.Width;
        }

        private void AddBuyNowButton()
        {
            // Static UI scale factor; it multiplies the label boxes and the vertical offsets
            // below.
            float scale = GlobalSettings.Scale;
            // Both states use the same blank image; the visible text comes from _labelBuy, which
            // is added to the layer on its own, not to this item.
            CCMenuItemImage itemBuy =
                new CCMenuItemImage(
                "Images/System/buttonEmpty.png",
                "Images/System/buttonEmpty.png",
                BuyProduct);
                // Placed at the same point as _buttonsMenu below, so the text sits over the blank
                // button.
                _labelBuy = new CCLabelWorking(LanguageTexts.MenuBuyPremiumBtn, "Fonts/arial.ttf", 45f, CCLabelFormat.SystemFont)
                {
                    Color = CCColor3B.Black,
                    ContentSize = new CCSize(200 * scale, 200 * scale),
                    Position = new CCPoint(
                        _globalSettings.MaxX * 0.5f,
                        _globalSettings.MaxY * 0.5f + 20f * 2 * scale
                    ),
                    HorizontalAlignment = CCTextAlignment.Center
                };

            // Restore button.
            CCLabelWorking labelRestore = new CCLabelWorking(
                LanguageTexts.MenuRestorePremiumBtn,
                "Fonts/arial.ttf",
                30f,
                CCLabelFormat.SystemFont)
            {
                Color = CCColor3B.Black,
                ContentSize = new CCSize(320 * scale, 200 * scale),
                HorizontalAlignment = CCTextAlignment.Center,
                Opacity = 100,
            };
            // Widens the restore label box for languages whose text needs more room; languages not
            // listed keep the 320 x 200 default, and Italian, Brazilian and Portuguese share 500 x
            // 240.
            if (GlobalSettings.CurrentLanguage == Enums.Language.English)
            {
                labelRestore.ContentSize = new CCSize(290 * scale, 200 * scale);
            }
            else if (GlobalSettings.CurrentLanguage == Enums.Language.Russian)
            {
                labelRestore.ContentSize = new CCSize(340 * scale, 200 * scale);
            }
            else if (GlobalSettings.CurrentLanguage == Enums.Language.German)
            {
                labelRestore.ContentSize = new CCSize(370 * scale, 240 * scale);
            }
            else if (GlobalSettings.CurrentLanguage == Enums.Language.Italian)
            {
                labelRestore.ContentSize = new CCSize(500 * scale, 240 * scale);
            }
            else if (GlobalSettings.CurrentLanguage == Enums.Language.Brazilian)
            {
                labelRestore.ContentSize = new CCSize(500 * scale, 240 * scale);
            }
            else if (GlobalSettings.CurrentLanguage == Enums.Language.Portuguese)
            {
                labelRestore.ContentSize = new CCSize(500 * scale, 240 * scale);
            }
            // Wrapping the label in a menu item makes the text itself the tap target; the lambda
            // forwards the sender to Restore.
            var itemRestore = new CCMenuItemLabel(labelRestore, obj =>
                {
                    Restore(obj);
                });

            // Buy and restore get separate menus so each can be positioned on its own.
            _buttonsMenu = new CCMenu(itemBuy);
            _buttonsMenuRestore = new CCMenu(itemRestore);
            AddChild(_buttonsMenu, 0);
            // The buy label is added after its menu so that, at equal z-order, it draws on top of
            // the blank button image.
            AddChild(_labelBuy, 0);
            AddChild(_buttonsMenuRestore, 0);
            _buttonsMenu.AnchorPoint = CCPoint.AnchorMiddle;
            _buttonsMenu.Position = new CCPoint(
                _globalSettings.MaxX * 0.5f,
                _globalSettings.MaxY * 0.5f + 20f * 2 * scale
            );
            _buttonsMenuRestore.AnchorPoint = CCPoint.AnchorMiddle;
            // Example: with MaxY = 800 and scale = 1, the buy button is centred at y = 440 and the
            // restore item at y = 420.
            _buttonsMenuRestore.Position = new CCPoint(
                _globalSettings.MaxX * 0.5f,
                _globalSettings.MaxY * 0.5f + 1f * 20f * scale
            );
        }

        /// <summary>
        /// Builds all content when the layer enters a scene, background and buy controls first,
        /// then the cancel button; base.AddedToScene runs after the children exist.
        /// </summary>
        protected override void AddedToScene()
        {
            AddScennery();
            AddCancelButton();
            base.AddedToScene();
        }

        public override void OnExit()
        {
            _eventAggregator.UnsubscribeEvent(this);
            base.OnExit();
        }

        /// <summary>
        /// Only publishes the request; the purchase itself is left to the event's subscribers, and
        /// this layer reacts to the result only in OnEventHandler once PremiumVersion is set.
        /// </summary>
        private void BuyProduct(object obj)
        {
            _eventAggregator.PublishEvent(new BuyPremiumRequest(BuyPremiumEnum.PremiumBuyRequest));
        }

        /// <summary>
        /// Same event type as BuyProduct, told apart only by the PremiumRestore value.
        /// </summary>
        private void Restore(object obj)
        {
            _eventAggregator.PublishEvent(new BuyPremiumRequest(BuyPremiumEnum.PremiumRestore));
        }

        /// <summary>
        /// Takes no arguments to match ButtonImage.OnClick; it publishes FullScreenReq through the
        /// static EventAggregator.Instance rather than the injected aggregator.
        /// </summary>
        private void Cancel()
        {
            CCAudioEngine.SharedEngine.PlayEffect("Sounds/buttonMenu.wav", false);
            EventAggregator.Instance.PublishEvent(new FullScreenReq());

            // Go to Menu scene.
            Director.PushScene(GamePage.MenuScene);
        }

        /// <summary>
        /// Runs on every settings change but acts only when PremiumVersion is true; it navigates to
        /// the menu first, then hides the buy menu, its label and the restore menu.
        /// </summary>
        public void OnEventHandler(GlobalSettingsChanged e)
        {
            if (GlobalSettings.PremiumVersion)
            {
                Cancel();
                _buttonsMenu.Visible = false;
                _labelBuy.Visible = false;
                _buttonsMenuRestore.Visible = false;
            }
        }
    }
}
