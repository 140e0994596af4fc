/*
 * Builds and runs the farm game's main menu screen: a green full-screen layer with a title image,
 * an animated cow, a left column of settings buttons, a right column for rating and ad removal,
 * and a large play button. The constructor places the cow first, because every menu's X position
 * is worked out from the cow's scaled width, and the right column's Y is taken from the left
 * column's more-games button. Clicks change the shared settings and then publish
 * GlobalSettingsChanged; the layer is subscribed to that event, so it comes back into
 * RefreshSettings, which sets audio volumes and button images. Language changes swap the flag and
 * title images, reset and re-apply label offsets, and update the label texts.
 */
using System.Threading;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Events;
using Elvelin.MyFarm.Factories;
using Elvelin.MyFarm.Helpers;
using Elvelin.MyFarm.Language;
using CocosSharp;
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Entities.System;
using EventAggregatorPortable;


namespace Elvelin.MyFarm
{
    /// <summary>
    /// The menu layer. It is also a subscriber for language changes, settings changes and stop
    /// requests, and each of these arrives at one of the OnEventHandler overloads below.
    /// </summary>
    public class MenuLayer : CCLayerColor,
                              ISubscriber<LanguageChanged>,
                              ISubscriber<GlobalSettingsChanged>,
                              ISubscriber<StopRequest>
    {
        /// <summary>
        /// Settings object taken from GlobalSettings.Instance. It holds the instance values
        /// (MusicOn, SoundOn, Lock, MaxX, MaxY), while the run count, premium flag, language, Scale
        /// and MenuShown are read as static members of GlobalSettings.
        /// </summary>
        private readonly GlobalSettings _globalSettings;
        private CCMenuItemImage _buttonSoundItem;
        private CCMenuItemImage _buttonMusicItem;
        private CCMenuItemImage _buttonFlagItem;
        private CCMenuItemImage _buttonMoreGames;
        private CCMenuItemImage _buttonLockItem;
        private CCMenuItemImage _buttonPlayItem;
        private readonly IEventAggregator _eventAggregator;
        private readonly ToastService _toastService;
        private CowFront _cowFront;
        private BaseEntity _txtName;
        private CCMenuItemLabel _buttonNoAds;
        private CCMenuItemLabel _buttonRateApp;
        private CCAudioEngine _audio;
        private CCMenu _buttonsMenuLeft;
        private CCMenu _buttonsMenuLeft2;
        private CCLabelWorking _labelMoreGames;
        private CCMenuItemImage _buttonRateUs;
        private CCMenuItemImage _buttonPremium;
        private CCMenu _buttonsMenuRight;
        private BaseEntity _buttonRateUsBack;
        private CCLabelWorking _labelRateUs;
        private BaseEntity _buttonPremiumBack;
        private CCLabelWorking _labelBuyPremium;
        /// <summary>
        /// X of the more-games label as first placed in AddButtonsLeft. The language handler starts
        /// again from this value so its offsets never add up.
        /// </summary>
        private float _labelMoreGamesStandardPosition;
        private BaseEntity _buttonMoreGamesBack;
        private readonly CancellationToken _token;
        private readonly CancellationTokenSource _cts;
        private ButtonImage _buttonFb;


        /// <summary>
        /// The order of setup matters: the cow must be scaled before the menus are added, the left
        /// menu must exist before the right one, and the visibility setters and RefreshSettings
        /// need all the buttons to be built already.
        /// </summary>
        public MenuLayer(IEventAggregator eventAggregator, ToastService toastService) : base(null)
        {
           
            _globalSettings = GlobalSettings.Instance;
            _cts = new CancellationTokenSource();
            _token = _cts.Token;

            _eventAggregator = eventAggregator;
            _toastService = toastService;

            // Subscribes before anything is built. Handlers receive events only after they are
            // published, and the first one published here is from a click or from OnEnter.
            _eventAggregator.SubscribeEvent(this);

            Opacity = 255;
            Color = new CCColor3B(58, 173, 53);

            _txtName = new BaseEntity("Images/System/TxtNamePl.png")
            {
                AnchorPoint = CCPoint.AnchorMiddleTop,
                Position = new CCPoint(_globalSettings.MaxX / 2, _globalSettings.MaxY*0.88f),
            };
            AddChild(_txtName);
            // ZOrder -5 keeps the title behind the cow and the menus, which sit at -4.
            _txtName.ZOrder = -5;

            _cowFront = new CowFront
            {
                Position = new CCPoint(_globalSettings.MaxX*0.48f, 0),
                OnClick = (point) =>
                {
                    // Tapping the cow starts the game unless the point falls inside the Facebook
                    // button, which overlaps the cow. _buttonFb is assigned later in the
                    // constructor, but this lambda only runs on a click after construction.
                    if (!_buttonFb.ContainsPoint(point, 1f, 100))
                    {
                        HideMenu("");
                    }
                }
            };
            AddChild(_cowFront, 0);
            _cowFront.ZOrder = -4;
            // Scales the cow to half the screen height. For example, with MaxY 720 and a frame 600
            // high the scale is 0.6, so the cow is drawn 360 high.
            _cowFront.Scale = _globalSettings.MaxY * 0.5f/ _cowFront.SpriteFrame.ContentSize.Height;
            _cowFront.RunAnimation();

            AddButtonsLeft();
            AddButtonsRight();

            // Rate-us appears after more than 5 runs, more than 30 on the global timer, or with
            // premium; more-games needs 60 on the timer. With RunCntValue 3 and GlobalTimer 45,
            // rate-us is shown and more-games is hidden.
            SetRateUsVisiblity(GlobalSettings.RunCntValue > 5 || Scheduler.GlobalTimer > 30 ||
                               GlobalSettings.PremiumVersion);
            SetMoreGamesVisiblity(GlobalSettings.RunCntValue > 5 || Scheduler.GlobalTimer > 60 ||
                                  GlobalSettings.PremiumVersion);
            AddButtonPlay();
            AddFbButton();
            // RefreshSettings runs before the music starts, so the first loop already plays at the
            // volume that matches the saved music and sound flags.
            RefreshSettings();
            // The engine is kept in a field so the StopRequest handler can stop the music later.
            _audio = CCAudioEngine.SharedEngine;
            _audio.PlayBackgroundMusic(@"Sounds/backgroundLong.wav", true);          
        }

        private void AddFbButton()
        {
            // The click sound always plays, but the Facebook request is only published through
            // childLock.TestLock, passing this layer.
            var childLock = new Child3TimesClickLock();
            _buttonFb = new ButtonImage("Images/System/buttonFB.png")
            {
                Opacity = 100,
                OnClick = () =>
                {
                    CCAudioEngine.SharedEngine.PlayEffect("Sounds/buttonMenu.wav", false);
                    childLock.TestLock(() =>
                    {
                        _eventAggregator.PublishEvent(new OpenFbRequest());
                    }, this);                    
                }
            };
            // Placed left of centre at mid-height, over the cow, which is why the cow's click
            // handler has to exclude this button's area.
            _buttonFb.PositionX = _globalSettings.MaxX * 0.29f;
            _buttonFb.PositionY = _globalSettings.MaxY * 0.5f;
            AddChild(_buttonFb);
        }

        private void AddExitButton()
        {
            var buttonExit = new ButtonImage("Images/System/buttonExit.png")
            {
                Opacity = 100,
                OnClick = () => _eventAggregator.PublishEvent(new ExitRequest())
            };
            buttonExit.PositionX = _globalSettings.MaxX - buttonExit.ScaledContentSize.Width;
            buttonExit.PositionY = buttonExit.ScaledContentSize.Width;

            AddChild(buttonExit);
        }

        private void AddButtonsLeft()
        {
            // One lock instance is shared by the flag and more-games buttons in this column. The
            // sound, music and lock buttons call their toggles directly.
            var childLock = new Child3TimesClickLock();            
            // Normal and selected images are the same. Only the music and lock items get their
            // images changed later.
            _buttonSoundItem = new CCMenuItemImage("Images/System/buttonSoundOn.png",
                                                               "Images/System/buttonSoundOn.png",
                                                               ToggleSound);


            _buttonMusicItem = new CCMenuItemImage("Images/System/buttonMusicOn.png",
                                                               "Images/System/buttonMusicOn.png",
                                                               ToggleMusic);
            // Shown when ToggleSound disables the music item while sound is off.
            _buttonMusicItem.DisabledImage = new CCSprite("Images/System/buttonMusicOff.png");

            _buttonLockItem = new CCMenuItemImage("Images/System/buttonLockOff.png",
                                                            "Images/System/buttonLockOff.png",
                                                            ToggleLock);

            _buttonFlagItem = new CCMenuItemImage("Images/System/buttonFlagPl.png",
                                                              "Images/System/buttonFlagPl.png",
                                                              (x) => {
                                                                  CCAudioEngine.SharedEngine.PlayEffect("Sounds/buttonMenu.wav", false);
                                                                  childLock.TestLock(() =>
                                                                  { ShowMenuLanguage();
                                                                  }, this);});

            _buttonMoreGames = new CCMenuItemImage("Images/System/buttonMoreGames.png", "Images/System/buttonMoreGames.png", (x) =>
            {
                CCAudioEngine.SharedEngine.PlayEffect("Sounds/buttonMenu.wav", false);
                childLock.TestLock(() =>
                {
                    _eventAggregator.PublishEvent(new ShowDeveloperPage());
                }, this);
            });
            _buttonMoreGames.NormalImage.BlendFunc = CCBlendFunc.NonPremultiplied;
            _buttonMoreGames.SelectedImage.BlendFunc = CCBlendFunc.NonPremultiplied;
            _buttonMoreGames.PositionX = _buttonMoreGames.ContentSize.Width;
            _buttonMoreGames.Scale = 0.80128205f;

            // Items are stacked in this order with 20 × Scale padding. Alignment has to happen
            // before the menu is positioned, because the Y calculation uses the menu's content
            // height.
            _buttonsMenuLeft = new CCMenu(_buttonMusicItem, _buttonSoundItem, _buttonLockItem, _buttonFlagItem, _buttonMoreGames);         
            _buttonsMenuLeft.AlignItemsVertically(20*GlobalSettings.Scale);
            AddChild(_buttonsMenuLeft);
            _buttonsMenuLeft.ZOrder = -4;
            _buttonsMenuLeft.AnchorPoint = CCPoint.AnchorMiddle;
            // Mid-screen is lowered a little: 45% of the height minus 5% of the menu's own height.
            _buttonsMenuLeft.PositionY = _globalSettings.MaxY * 0.45f - _buttonsMenuLeft.ContentSize.Height*0.05f;
            // Scaling the cow above must come first, since this and the other menus are
            // placed from its scaled width. For example, MaxX 1280 and a 480-wide cow put the menu
            // at X 100.
            _buttonsMenuLeft.PositionX = (_globalSettings.MaxX - _cowFront.ScaledContentSize.Width)/8;
            _buttonsMenuLeft.Scale = 0.9f;

            _buttonMoreGamesBack = new BaseEntity("Images/System/buttonMoreGamesDown.png");
            // Takes its Y from the more-games button's world position, so it must come after the
            // menu's position and scale are final. Its X is moved right by half its own width from
            // the menu's X.
            _buttonMoreGamesBack.PositionY = _buttonMoreGames.Parent.ConvertToWorldspace(_buttonMoreGames.Position).Y;
            _buttonMoreGamesBack.PositionX = _buttonsMenuLeft.PositionX + _buttonMoreGamesBack.ContentSize.Width / 2;
            AddChild(_buttonMoreGamesBack);
            _buttonMoreGamesBack.ZOrder = -5;

            // The starting text is replaced with LanguageTexts.MenuMoreGames on the first
            // LanguageChanged. The alignment is chosen once, from the language in effect here.
            _labelMoreGames = new CCLabelWorking("NASZE GRY", "Fonts/arial.ttf", 28,
                CCLabelFormat.SystemFont)
            {
                 Color = CCColor3B.White,
                 Position = _buttonMoreGamesBack.Position,
                 HorizontalAlignment = GlobalSettings.CurrentLanguage == Enums.Language.Arabic ? CCTextAlignment.Right : CCTextAlignment.Left,
            };
            // Moves the label right by 20% of the button's width. The result becomes the standard
            // X that the language handler goes back to.
            _labelMoreGames.PositionX += _buttonMoreGames.ContentSize.Width*0.2f;
            _labelMoreGamesStandardPosition = _labelMoreGames.PositionX;
            AddChild(_labelMoreGames);
        }

        private void AddButtonsRight()
        {
            // This lock is used only by the rate button. The premium button opens its screen
            // without it.
            var childLock = new Child3TimesClickLock();
            _buttonRateUs = new CCMenuItemImage("Images/System/buttonRate.png",
                                                                "Images/System/buttonRate.png",
                                                                (obj) => 
                                                                {
                                                                    CCAudioEngine.SharedEngine.PlayEffect("Sounds/buttonMenu.wav", false);
                                                                    childLock.TestLock(() =>
                                                                    {
                                                                        // Builds a new scene from the current Scene holding
                                                                        // a RateLayer and pushes it. The menu stays
                                                                        // underneath on the director's stack.
                                                                        var scene = new CCScene(Scene);
                                                                        scene.Name = "Menu-Rate";
                                                                        var layer = new RateLayer(_eventAggregator);
                                                                        scene.AddLayer(layer);
                                                                        Director.PushScene(scene);

                                                                    }, this);                                                                    
                                                                }
                                                                );
            _buttonRateUs.Scale = 0.80128205f;
           

            _buttonPremium = new CCMenuItemImage("Images/System/buttonBuy.png",
                                                               "Images/System/buttonBuy.png",
                                                                (obj) =>
                                                                {
                                                                    CCAudioEngine.SharedEngine.PlayEffect("Sounds/buttonMenu.wav", false);
                                                                    // Unlike the other buttons, there is no lock here:
                                                                    // every click goes straight to ShowBuyPremium.
                                                                    ShowBuyPremium();
                                                                }
            );
            
            _buttonPremium.Scale = 0.80128205f;

            _buttonsMenuRight = new CCMenu(_buttonRateUs, _buttonPremium);            
            _buttonsMenuRight.AlignItemsVertically(30*GlobalSettings.Scale);
            AddChild(_buttonsMenuRight);
            _buttonsMenuRight.ZOrder = - 4;
            _buttonsMenuRight.AnchorPoint = CCPoint.AnchorMiddleBottom;
            // Needs AddButtonsLeft to have run, since it is anchored to the more-games button's
            // world Y plus half the menu's width. RefreshSettings moves this to 0.6 of the width
            // when premium is owned.
            _buttonsMenuRight.PositionY = _buttonMoreGames.Parent.ConvertToWorldspace(_buttonMoreGames.Position).Y + _buttonsMenuRight.ContentSize.Width * 0.5f;
            // Mirrors the left column's X. With MaxX 1280 and a 480-wide cow this gives 1280 − 100
            // = 1180.
            _buttonsMenuRight.PositionX = _globalSettings.MaxX - (_globalSettings.MaxX - _cowFront.ScaledContentSize.Width) / 8;
            _buttonsMenuRight.Scale = 0.9f;

            _buttonRateUsBack = new BaseEntity("Images/System/buttonBackBear.png");
            _buttonRateUsBack.BlendFunc = CCBlendFunc.NonPremultiplied;
            // The back sits 30% of its height above the rate button and half its width to the
            // left, and is flipped to face the other way.
            _buttonRateUsBack.PositionY = _buttonRateUs.Parent.ConvertToWorldspace(_buttonRateUs.Position).Y + _buttonRateUsBack.ContentSize.Height * 0.3f;
            _buttonRateUsBack.PositionX = _buttonRateUs.Parent.ConvertToWorldspace(_buttonRateUs.Position).X - _buttonRateUsBack.ContentSize.Width * 0.5f;
            _buttonRateUsBack.FlipX = true;
            AddChild(_buttonRateUsBack);
            _buttonRateUsBack.ZOrder = - 5;

            _labelRateUs = new CCLabelWorking("OCEŃ MUU", "Fonts/arial.ttf", 28,
                CCLabelFormat.SystemFont)
            {
                Color = CCColor3B.White,
                Position = _buttonRateUsBack.Position,
                HorizontalAlignment = CCTextAlignment.Right,
            };
            // Moves left by 20% of the premium button's width, then down by the same 30% of the
            // back's height. This puts the label back at the rate button's own Y.
            _labelRateUs.PositionX -= _buttonPremium.ContentSize.Width * 0.2f;
            _labelRateUs.PositionY -= _buttonRateUsBack.ContentSize.Height * 0.3f;
            AddChild(_labelRateUs);

            _buttonPremiumBack = new BaseEntity("Images/System/buttonMoreGamesDown.png");
            // No vertical offset here: the premium back and its label share the premium button's
            // world Y.
            _buttonPremiumBack.PositionY = _buttonPremium.Parent.ConvertToWorldspace(_buttonPremium.Position).Y;
            _buttonPremiumBack.PositionX = _buttonPremium.Parent.ConvertToWorldspace(_buttonPremium.Position).X - _buttonPremiumBack.ContentSize.Width*0.5f;
            _buttonPremiumBack.FlipX = true;
            AddChild(_buttonPremiumBack);
            _buttonPremiumBack.ZOrder = -5;

            _labelBuyPremium = new CCLabelWorking("WYŁ.REKLAMY", "Fonts/arial.ttf", 28,
                CCLabelFormat.SystemFont)
            {
                Color = CCColor3B.White,
                Position = _buttonPremiumBack.Position,
                HorizontalAlignment = CCTextAlignment.Right,
            };
            _labelBuyPremium.PositionX -= _buttonPremium.ContentSize.Width * 0.2f;
            AddChild(_labelBuyPremium);
        }

        /// <summary>
        /// The item is hidden with opacity 0 plus Enabled false rather than Visible, so it keeps
        /// its place in the menu layout and cannot be clicked. The back and label use Visible.
        /// </summary>
        private void SetRateUsVisiblity(bool visiblity)
        {
            _buttonRateUs.Opacity = visiblity ? (byte)255 : (byte)0;
            _buttonRateUs.Enabled = visiblity;
            _buttonRateUsBack.Visible = visiblity;
            _labelRateUs.Visible = visiblity;
        }

        private void SetMoreGamesVisiblity(bool visiblity)
        {
            _buttonMoreGames.Opacity = visiblity ? (byte)255 : (byte)0;
            _buttonMoreGames.Enabled = visiblity;
            _buttonMoreGamesBack.Visible = visiblity;
            _labelMoreGames.Visible = visiblity;
        }

        /// <summary>
        /// Pushes the shared language scene from GamePage over the menu.
        /// </summary>
        private void ShowMenuLanguage()
        {
           Director.PushScene(GamePage.MenuLanguageScene);
        }

        /// <summary>
        /// Publishes the request with PremiumShow before pushing the buy screen. Reached from the
        /// premium button and from ToggleLock when premium is missing.
        /// </summary>
        private void ShowBuyPremium()
        {
            _eventAggregator.PublishEvent(new BuyPremiumRequest(BuyPremiumEnum.PremiumShow));
            var scene = new CCScene(Scene);
            scene.Name = "Menu-BuyPremium";
            var layer = new MenuBuyPremiumLayer(_eventAggregator);
            scene.AddLayer(layer);
            Director.PushScene(scene);
            
        }

        /// <summary>
        /// The play item calls HideMenu directly, with no lock and no click sound.
        /// </summary>
        private void AddButtonPlay()
        {
            _buttonPlayItem = new CCMenuItemImage("Images/System/buttonPlayBig2.png",
                                                                    "Images/System/buttonPlayBig2.png",
                                                                    HideMenu);

            // A local menu, separate from the _buttonsMenuRight field.
            var buttonsMenuRight = new CCMenu(_buttonPlayItem);
            
            buttonsMenuRight.AlignItemsVertically(0);
            buttonsMenuRight.AnchorPoint = CCPoint.AnchorMiddleRight;
            buttonsMenuRight.PositionY = _globalSettings.MaxY * 0.67f;
            // With MaxX 1280 and a 480-wide cow: 800/4 + 640 + 264 = 1104. Because the anchor is
            // middle-right, this is the right edge of the menu.
            buttonsMenuRight.PositionX = (_globalSettings.MaxX - _cowFront.ScaledContentSize.Width)/ 4 + _globalSettings.MaxX/2 + _cowFront.ScaledContentSize.Width * 0.55f;

            AddChild(buttonsMenuRight);


        }


        protected override void AddedToScene()
        {
            base.AddedToScene();
        }

        /// <summary>
        /// Sets the shared MenuShown flag and announces MenuLoaded each time the layer enters the
        /// running scene.
        /// </summary>
        public override void OnEnter()
        {
            base.OnEnter();
            GlobalSettings.MenuShown = true;
            _eventAggregator.PublishEvent(new MenuLoaded());
            
        }

        /// <summary>
        /// Counterpart of OnEnter: clears MenuShown and announces MenuHidden.
        /// </summary>
        public override void OnExit()
        {
            base.OnExit();
            GlobalSettings.MenuShown = false;
            _eventAggregator.PublishEvent(new MenuHidden());

        }

        /// <summary>
        /// Takes an object so it fits both the menu-item callback and the cow's click call, which
        /// passes "". It publishes through the static EventAggregator.Instance rather than the
        /// injected aggregator, then pushes the shared game scene.
        /// </summary>
        private void HideMenu(object obj)
        {           
            EventAggregator.Instance.PublishEvent(new FullScreenReq());
            Director.PushScene(GamePage.GameScene);
        }

        /// <summary>
        /// Flips MusicOn and shows a toast. Publishing GlobalSettingsChanged comes back into
        /// RefreshSettings, which applies the new volume and image.
        /// </summary>
        private void ToggleMusic(object obj)
        {            
            if (_globalSettings.MusicOn)
            {
                _globalSettings.MusicOn = false;
                ToastService.Add(LanguageTexts.MenuMusicOff, 40, 5f, this, false, CCColor4B.White);
            }
            else
            {
                _globalSettings.MusicOn = true;
                ToastService.Add(LanguageTexts.MenuMusicOn, 40, 5f, this, false, CCColor4B.White);
            }
            // Plays before the event is published, so it uses the effects volume from before the
            // toggle.
            CCAudioEngine.SharedEngine.PlayEffect("Sounds/buttonMenu.wav", false);
            _eventAggregator.PublishEvent(new GlobalSettingsChanged());
        }

        /// <summary>
        /// Besides flipping SoundOn, this enables or disables the music item. RefreshSettings also
        /// treats music as off while sound is off, whatever MusicOn holds.
        /// </summary>
        private void ToggleSound(object obj)
        {

            if (_globalSettings.SoundOn)
            {
                _globalSettings.SoundOn = false;
                ToastService.Add(LanguageTexts.MenuSoundOff, 40, 5f, this, false, CCColor4B.White);
                _buttonMusicItem.Enabled = false;
            }
            else
            {
                _globalSettings.SoundOn = true;
                ToastService.Add(LanguageTexts.MenuSoundOn, 40, 5f, this, false, CCColor4B.White);
                _buttonMusicItem.Enabled = true;

            }
            CCAudioEngine.SharedEngine.PlayEffect("Sounds/buttonMenu.wav", false);
            _eventAggregator.PublishEvent(new GlobalSettingsChanged());
        }

        /// <summary>
        /// Turning the lock off is always allowed. Turning it on needs premium; without it the buy
        /// screen opens and the method returns with no state change, toast or click sound.
        /// </summary>
        private void ToggleLock(object obj)
        {
            if (_globalSettings.Lock)
            {                                
                _globalSettings.Lock = false;                
                // Only NormalImage is replaced, and LockToggled carries the new value to other
                // subscribers.
                _buttonLockItem.NormalImage = new CCSprite("Images/System/buttonLockOff.png");
                _eventAggregator.PublishEvent(new LockToggled(_globalSettings.Lock));
                ToastService.Add(LanguageTexts.MenuLockOff, 40, 5f, this, false, CCColor4B.White);
            }
            else
            {
                if (!GlobalSettings.PremiumVersion)
                {
                    ShowBuyPremium();
                    return;
                }                    
                _globalSettings.Lock = true;               
                _buttonLockItem.NormalImage = new CCSprite("Images/System/buttonLockOn.png");
                _eventAggregator.PublishEvent(new LockToggled(_globalSettings.Lock));
                ToastService.Add(LanguageTexts.MenuLockOn, 40, 5f, this, false, CCColor4B.White);
            }
            CCAudioEngine.SharedEngine.PlayEffect("Sounds/buttonMenu.wav", false);
        }

        /// <summary>
        /// Polish and English keep the reset position and 28-point size. From German down, the
        /// more-games label moves left by 20% of the premium button's width, with 26 points for
        /// German and 22 for the rest. For example, a base X of 300 and a 200-wide button give 260.
        /// A language not listed keeps the current images but still gets new texts.
        /// </summary>
        public void OnEventHandler(LanguageChanged e)
        {
            // The label goes back to its base X and the buy-premium text to its base font size
            // first, so repeated language changes never stack the German and later changes.
            _labelMoreGames.PositionX = _labelMoreGamesStandardPosition;
            _labelBuyPremium.SystemFontSize = 28;
            if (GlobalSettings.CurrentLanguage == Enums.Language.Polish)
            {
                _buttonFlagItem.NormalImage = new CCSprite("Images/System/buttonFlagPl.png");
                _txtName.SpriteFrame = new BaseEntity("Images/System/TxtNamePl.png").SpriteFrame;
            }                
            else if (GlobalSettings.CurrentLanguage == Enums.Language.English)
            {
                _buttonFlagItem.NormalImage = new CCSprite("Images/System/buttonFlagEng.png");
                _txtName.SpriteFrame = new BaseEntity("Images/System/TxtNameEng.png").SpriteFrame;
            }
            else if (GlobalSettings.CurrentLanguage == Enums.Language.Russian)
            {
                _buttonFlagItem.NormalImage = new CCSprite("Images/System/buttonFlagRus.png");
                _txtName.SpriteFrame = new BaseEntity("Images/System/TxtNameRu.png").SpriteFrame;
            }
            else if (GlobalSettings.CurrentLanguage == Enums.Language.German)
            {
                _buttonFlagItem.NormalImage = new CCSprite("Images/System/buttonFlagDe.png");
                _txtName.SpriteFrame = new BaseEntity("Images/System/TxtNameDe.png").SpriteFrame;
                _labelMoreGames.PositionX = _labelMoreGamesStandardPosition - _buttonPremium.ContentSize.Width * 0.2f;                            
                _labelBuyPremium.SystemFontSize = 26;
            }
            else if (GlobalSettings.CurrentLanguage == Enums.Language.Spanish)
            {
                _buttonFlagItem.NormalImage = new CCSprite("Images/System/buttonFlagEs.png");
                _txtName.SpriteFrame = new BaseEntity("Images/System/TxtNameEs.png").SpriteFrame;
                _labelMoreGames.PositionX = _labelMoreGamesStandardPosition - _buttonPremium.ContentSize.Width * 0.2f;
                _labelBuyPremium.SystemFontSize = 22;
            }
            else if (GlobalSettings.CurrentLanguage == Enums.Language.Hindi)
            {
                _buttonFlagItem.NormalImage = new CCSprite("Images/System/buttonFlagHi.png");
                _txtName.SpriteFrame = new BaseEntity("Images/System/TxtNameHi.png").SpriteFrame;
                _labelMoreGames.PositionX = _labelMoreGamesStandardPosition - _buttonPremium.ContentSize.Width * 0.2f;
                _labelBuyPremium.SystemFontSize = 22;
            }
            else if (GlobalSettings.CurrentLanguage == Enums.Language.Arabic)
            {
                _buttonFlagItem.NormalImage = new CCSprite("Images/System/buttonFlagAr.png");
                _txtName.SpriteFrame = new BaseEntity("Images/System/TxtNameAr.png").SpriteFrame;
                _labelMoreGames.PositionX = _labelMoreGamesStandardPosition - _buttonPremium.ContentSize.Width * 0.2f;
                _labelBuyPremium.SystemFontSize = 22;
            }
            else if (GlobalSettings.CurrentLanguage == Enums.Language.Brazilian)
            {
                _buttonFlagItem.NormalImage = new CCSprite("Images/System/buttonFlagBr.png");
                _txtName.SpriteFrame = new BaseEntity("Images/System/TxtNameBr.png").SpriteFrame;
                _labelMoreGames.PositionX = _labelMoreGamesStandardPosition - _buttonPremium.ContentSize.Width * 0.2f;
                _labelBuyPremium.SystemFontSize = 22;
            }
            else if (GlobalSettings.CurrentLanguage == Enums.Language.Portuguese)
            {
                _buttonFlagItem.NormalImage = new CCSprite("Images/System/buttonFlagPt.png");
                _txtName.SpriteFrame = new BaseEntity("Images/System/TxtNameBr.png").SpriteFrame;
                _labelMoreGames.PositionX = _labelMoreGamesStandardPosition - _buttonPremium.ContentSize.Width * 0.2f;
                _labelBuyPremium.SystemFontSize = 22;
            }
            else if (GlobalSettings.CurrentLanguage == Enums.Language.Italian)
            {
                _buttonFlagItem.NormalImage = new CCSprite("Images/System/buttonFlagIt.png");
                _txtName.SpriteFrame = new BaseEntity("Images/System/TxtNameIt.png").SpriteFrame;
                _labelMoreGames.PositionX = _labelMoreGamesStandardPosition - _buttonPremium.ContentSize.Width * 0.2f;
                _labelBuyPremium.SystemFontSize = 22;
            }

            // Set again after the sprite frame swap, together with the new texts taken from
            // LanguageTexts.
            _txtName.BlendFunc = CCBlendFunc.NonPremultiplied;
            _labelBuyPremium.Text = LanguageTexts.MenuNoAds;
            _labelRateUs.Text = LanguageTexts.RateMainLbl;
            _labelMoreGames.Text = LanguageTexts.MenuMoreGames;
            // The selected image follows the new flag, so pressing the button shows the same flag.
            _buttonFlagItem.SelectedImage = _buttonFlagItem.NormalImage;
            // Publishing GlobalSettingsChanged also runs RefreshSettings through this layer's own
            // subscription.
            _eventAggregator.PublishEvent(new GlobalSettingsChanged());
        }

        public void OnEventHandler(GlobalSettingsChanged e)
        {
            RefreshSettings();
        }

        /// <summary>
        /// Called from the constructor and after every GlobalSettingsChanged. Music plays at 0.5
        /// only when both MusicOn and SoundOn are true, and effects are 1 or 0 according to SoundOn
        /// alone.
        /// </summary>
        private void RefreshSettings()
        {
            if (!_globalSettings.MusicOn || !_globalSettings.SoundOn)
            {
                
                // Music volume is set to 0 rather than stopped, so the loop keeps its position.
                // With sound off the effects are silenced too.
                CCAudioEngine.SharedEngine.BackgroundMusicVolume = 0f;
                _buttonMusicItem.NormalImage = new CCSprite("Images/System/buttonMusicOff.png");
            }
            else
            {
                CCAudioEngine.SharedEngine.BackgroundMusicVolume = 0.5f;
                _buttonMusicItem.NormalImage = new CCSprite("Images/System/buttonMusicOn.png");
            }

            CCAudioEngine.SharedEngine.EffectsVolume = _globalSettings.SoundOn ? 1f : 0f;

            // This branch only hides the premium parts. Nothing here shows them again when premium
            // is false, so they stay as they were built.
            if (GlobalSettings.PremiumVersion)
            {
                _buttonPremium.Opacity = 0;
                _buttonPremium.Enabled = false;
                _buttonPremiumBack.Opacity = 0;
                _labelBuyPremium.Opacity = 0;

                // With premium owned the buy button is hidden, so the right menu moves up by 0.6
                // of its width instead of the 0.5 used at build time. The rate back is moved first,
                // then the label is placed from it, so the label follows the moved rate button.
                _buttonsMenuRight.PositionY = _buttonMoreGames.Parent.ConvertToWorldspace(_buttonMoreGames.Position).Y + _buttonsMenuRight.ContentSize.Width * 0.6f;
                _buttonRateUsBack.PositionY = _buttonRateUs.Parent.ConvertToWorldspace(_buttonRateUs.Position).Y + _buttonRateUsBack.ContentSize.Height * 0.3f;
                _labelRateUs.PositionY = _buttonRateUsBack.Position.Y - _buttonRateUsBack.ContentSize.Height * 0.3f;
            }
        }

        /// <summary>
        /// Cancels the layer's token source and stops the background music through the engine
        /// stored in the constructor.
        /// </summary>
        public void OnEventHandler(StopRequest e)
        {
            _cts.Cancel();
            _audio.StopBackgroundMusic(true);
            _audio.ResumeBackgroundMusic();
            _audio.StopBackgroundMusic(true);
        }
    }
}
