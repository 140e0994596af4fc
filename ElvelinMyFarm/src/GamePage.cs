/*
 * Hosts the CocosSharp game inside a Xamarin.Forms page. When the native view is created, LoadGame
 * sizes the design area from the static Width and Height and stores the scale and screen extents
 * in GlobalSettings. It then builds an Autofac container, creates the language, exit and menu
 * scenes, starts the menu, and finally builds the game scene. The scenes are kept in static fields
 * so other code can switch between them, and their names drive the back-button handling. The view
 * is paused and resumed together with page appearance and with full-screen ad events.
 */
using System;
using Elvelin.MyFarm.DependencyInjection;
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Factories;
using Elvelin.MyFarm.Language;
using Autofac;
using CocosSharp;
using CocosSharp.Forms;
using EventAggregatorPortable;
using Xamarin.Forms;

namespace Elvelin.MyFarm
{
    public class GamePage : ContentPage, ISubscriber<FullScreenAdOpened>, ISubscriber<FullScreenAdClosed>, ISubscriber<GameResumed>
    {
        CocosSharpView _gameView;
        public static CCScene MenuScene;
        public static CCScene MenuLanguageScene;
        public static CCScene MenuBuyPremium;
        public static CCScene GameScene;
        public static CCScene MenuExitScene;
        GlobalSettings _globalSettings;
        EventAggregator _eventAggregator;
        GameLayer _gameLayer;
        CCGameView _nativeGameView;

        /// <summary>
        /// These are set outside this class. They must hold the screen size before the native view
        /// is created, because LoadGame uses them as the design resolution, and a zero would make
        /// Scale zero.
        /// </summary>
        public static int Width;
        public static int Height;


        public GamePage()
        {
            _gameView = new CocosSharpView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ViewCreated = LoadGame
            };
            Content = _gameView;

        }

        public void Pause()
        {
            if (_gameView != null)
                _gameView.Paused = true;

        }

        public void Resume()
        {
            if (_gameView != null)
                _gameView.Paused = false;
        }


        protected override void OnDisappearing()
        {
            Pause();
            base.OnDisappearing();
        }

        protected override void OnAppearing()
        {
            Resume();
            base.OnAppearing();
        }

        private void LoadGame(object sender, EventArgs e)
        {
            _nativeGameView = sender as CCGameView;

            if (_nativeGameView != null)
            {
                _nativeGameView.DesignResolution = new CCSizeI(Width, Height);
                _nativeGameView.ResolutionPolicy = CCViewResolutionPolicy.ShowAll;

                // Width and Height are ints divided by float baselines, so the ratios keep their
                // fractions. For a 1920 by 1200 screen they are 1.5 and about 1.67; the smaller
                // value, 1.5, becomes Scale, and sprites get a texel-to-content ratio of about
                // 0.67.
                var widthScale = Width / GlobalSettings.WBaseline;
                var heightScale = Height / GlobalSettings.HBaseline;

                GlobalSettings.Scale = widthScale < heightScale ? widthScale : heightScale;
                CCSprite.DefaultTexelToContentSizeRatio = 1 / GlobalSettings.Scale;
                var viewSize = (CCSize)_nativeGameView.DesignResolution;

                _eventAggregator = EventAggregator.Instance;
                _eventAggregator.SubscribeEvent(this);
                _globalSettings = GlobalSettings.Instance;

                // The extents must be stored before any layer is resolved, because GameLayer reads
                // them in its constructor.
                _globalSettings.MaxX = viewSize.Width;
                _globalSettings.MaxY = viewSize.Height;
                var cb = new ContainerBuilder();
                cb.RegisterModule<Registration>();
                var container = cb.Build();
                var languageService = container.Resolve<LanguageService>();

                MenuLanguageScene = new CCScene(_nativeGameView) { Name = "Menu-Language" };
                var languageLayer = container.Resolve<MenuLanguageLayer>();
                MenuLanguageScene.AddLayer(languageLayer);

                MenuExitScene = new CCScene(_nativeGameView) { Name = "Menu-Exit" };
                var exitLayer = container.Resolve<MenuExitLayer>();
                MenuExitScene.AddLayer(exitLayer);

                MenuScene = new CCScene(_nativeGameView) { Name = "Menu" };
                var menuLayer = container.Resolve<MenuLayer>();
                MenuScene.AddLayer(menuLayer);

                // The menu is the first scene to run. The game scene is only built and stored in
                // GameScene, not run, and only after the language service has been initialized.
                _nativeGameView.RunWithScene(MenuScene);
                languageService.Initialize();
                CreateGameScene(_nativeGameView, container);
            }

        }

        protected override bool OnBackButtonPressed()
        {
            // Every path returns true, so the back button never falls through to the platform. In
            // the game scene it acts like a menu-button click. In the menu it pushes the exit
            // scene, and because that name is exactly Menu, the later StartsWith check does not
            // also match. In the exit scene it does nothing. Any other Menu- scene pushes the menu
            // and publishes a full-screen request.
            var runningScene = _nativeGameView?.Director?.RunningScene;

            //game scene
            if (runningScene?.Name == "Game")
                _gameLayer.ShowMenuButton.OnButtonClicked(null);
            if (runningScene?.Name == "Menu")
                _nativeGameView.Director.PushScene(MenuExitScene);

            if (runningScene?.Name == "Menu-Exit")
                return true;

            if (runningScene != null && runningScene.Name.StartsWith("Menu-"))
            {
                _nativeGameView.Director.PushScene(MenuScene);
                EventAggregator.Instance.PublishEvent(new FullScreenReq());
            }
            return true;
        }

        void CreateGameScene(CCGameView nativeGameView, IContainer container)
        {
            // The scene is named Game to match the back-button check. GameInitialized is published
            // only after the layer has been added, and the list of temporarily removed boxes is
            // reset to empty each time the game scene is built.
            GameScene = new CCScene(nativeGameView) { Name = "Game" };
            _gameLayer = container.Resolve<GameLayer>();
            GameScene.AddLayer(_gameLayer);
            _eventAggregator.PublishEvent(new GameInitialized());
            BoxEntity.RemovedTemporary = new System.Collections.Generic.List<string>();
        }

        /// <summary>
        /// A full-screen ad opening pauses the view and its closing resumes it, through the same
        /// methods used for page disappearance and appearance.
        /// </summary>
        public void OnEventHandler(FullScreenAdOpened e)
        {
            Pause();
        }

        public void OnEventHandler(FullScreenAdClosed e)
        {
            Resume();
        }

        /// <summary>
        /// Undoes the stop request's music stop: the background music plays again at the volume
        /// the settings left. The scheduler restarts its own ticks.
        /// </summary>
        public void OnEventHandler(GameResumed e)
        {
            CCAudioEngine.SharedEngine.PlayBackgroundMusic(@"Sounds/backgroundLong.wav", true);
        }
    }
}
