/*
 * Builds the main play layer: an opaque sky-colored background, a green grass band along the
 * bottom, and the tree, balloon box, menu button and scheduler attached at fixed z-orders. It
 * subscribes to the event aggregator, so other code can add children to it or recolor the sky by
 * publishing events instead of holding a reference to it. GlobalSettings MaxX and MaxY must
 * already hold the screen size when the layer is constructed, because the grass and the touch
 * bounds are sized from them.
 */
using System;
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Events;
using Elvelin.MyFarm.Factories;
using Elvelin.MyFarm.Interfaces;
using CocosSharp;
using EventAggregatorPortable;

namespace Elvelin.MyFarm
{
    public class GameLayer : CCLayerColor, ISubscriber<AddGameLayerChild>, ISubscriber<ChangeSkyColor>
    {
        private readonly CloudFactory _cloudFactory;
        private readonly DayTimeService _dayTimeService;
        private readonly WalkingAnimalsService _walkingAnimalsService;
        private readonly CCDrawNode _grassDraw;
        private GlobalSettings _gs;
        private readonly Touch.TouchService _touchService;
        private readonly TreeWithFruits _treeWithFruits;
        private readonly BaloonBox _baloonBox;
        private readonly Touch.TouchInteractionService _touchInteractionService;
        private readonly ToastService _toastService;
        private IEventAggregator _eventAggregator;
        StatisticService _statisticService;
        AdsService _adsService;
        public Entities.System.ShowMenuButton ShowMenuButton;

        public GameLayer(EventAggregatorPortable.IEventAggregator eventAggregator, Touch.TouchService touchService, WalkingAnimalsService walkgingAnimalsService, CloudFactory cloudFactory, DayTimeService dayTimeService, TreeWithFruits treeWithFruits, BaloonBox baloonBox, Touch.TouchInteractionService touchInteractionService, AdsService adsService, ToastService toastService, Scheduler scheduler)
        {
            _eventAggregator = eventAggregator;
            _eventAggregator.SubscribeEvent(this);
            _touchService = touchService;
            _adsService = adsService;
            // The click statistics service is created here rather than injected, and it is given a
            // fixed name.
            _statisticService = new StatisticService(_eventAggregator);
            _statisticService.Name = "GlobalCLickCounter";
            Opacity = 255;
            Color = DayTimeService.SkyDayColor;

            // Must be assigned before DrawGrass below, which reads the screen extents through it.
            _gs = GlobalSettings.Instance;


            //Create Clouds
            _cloudFactory = cloudFactory;

            //Create Sun/Moons
            _dayTimeService = dayTimeService;

            //Create Grass
            _grassDraw = new CCDrawNode();
            DrawGrass();

            //Create TreeWithFruits
            _treeWithFruits = treeWithFruits;

            _baloonBox = baloonBox;
            // Tree and grass share z-order -9, which puts them behind the balloon box at -7 and
            // the menu button at -1; the scheduler at 0 is the front-most child added here.
            AddChild(treeWithFruits, -9);
            AddChild(_grassDraw, -9);

            // A null FirstRunDate compares as false, so the balloon box stays hidden when no
            // first-run date is stored.
            _baloonBox.Visible = GlobalSettings.FirstRunDate < new System.DateTime(2018, 10, 3);
            AddChild(_baloonBox, -7);
            _walkingAnimalsService = walkgingAnimalsService;
            _touchInteractionService = touchInteractionService;
            _toastService = toastService;

            ShowMenuButton = new Entities.System.ShowMenuButton();
            AddChild(ShowMenuButton, -1);

            AddChild(scheduler, 0);


            var eventListener = new CCEventListenerTouchAllAtOnce();
            _touchService.TouchListener = eventListener;
            // The touch bounds span the whole design area, from the origin to MaxX by MaxY.
            _touchService.Bounds = new CCRect(0, 0, _gs.MaxX, _gs.MaxY);
            AddEventListener(eventListener, this);
        }

        protected override void AddedToScene()
        {
            base.AddedToScene();
        }

        private void DrawGrass()
        {
            _grassDraw.Position = new CCPoint(0, 0);
            // The rectangle runs from the bottom edge up to GrassMaxY, a fifth of the height; on a
            // 720-high screen the grass is 144 units tall.
            _grassDraw.DrawRect(new CCRect(0, 0, _gs.MaxX, _gs.GrassMaxY), new CCColor4B(58, 173, 53));
        }


        public void OnEventHandler(AddGameLayerChild e)
        {
            AddChild(e.Child, e.ZOrder);
        }

        public void OnEventHandler(ChangeSkyColor e)
        {
            Color = e.Color;
        }
    }
}
