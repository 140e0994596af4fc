/*
 * Creates and tracks the sky's clouds and its rainbow, driven by events. GameInitialized places
 * four clouds and the rainbow on the game layer. CloudBoundReached sends a fresh cloud in from the
 * right and moves the old one out, and CloudMoveDone drops a cloud from Clouds and disposes it.
 * CloudStartsRaining shows the rainbow once enough tracked clouds have rained. Every cloud made by
 * Get is added to Clouds, which ShowRainbow scans.
 */
using System.Collections.Generic;
using System.Linq;

using EventAggregatorPortable;

using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Events;

namespace Elvelin.MyFarm.Factories
{
    public class CloudFactory : ISubscriber<CloudStartsRaining>,
        ISubscriber<CloudBoundReached>,
        ISubscriber<CloudMoveDone>,
        ISubscriber<GameInitialized>
    {
        private GlobalSettings _gs;
        
        public bool AutoAddNew { get; set; }

        public List<Cloud> Clouds { get; set; }

        private Rainbow _rainbow;

        private IEventAggregator _eventAggregator;

        public CloudFactory(IEventAggregator eventAggregator)
        {
            Clouds = new List<Cloud>();
            _gs = GlobalSettings.Instance;
            _rainbow = new Rainbow();
            _eventAggregator = eventAggregator;
            _eventAggregator.SubscribeEvent(this);
        }

        /// <summary>
        /// Each cloud gets a random scale: Next(90, 120) yields 90 to 119, so 0.90 to 1.19.
        /// Initialize overrides it for two clouds, and the replacement path copies the old cloud's
        /// scale.
        /// </summary>
        public Cloud Get()
        {
            var cloud = new Cloud(_eventAggregator);
            cloud.ScaleCustom = new System.Random().Next(90, 120) / 100.0f;
            Clouds.Add(cloud);
            return cloud;
        }

        /// <summary>
        /// Four clouds start at 20%, 40%, 60% and 100% of the width. The two smaller ones (scale
        /// 0.6 and 0.7) sit on the RainbowAndStars layer and the others on Clouds; all head left.
        /// </summary>
        public void Initialize()
        {
            var cloud = Get();
            cloud.Position = new CocosSharp.CCPoint(_gs.MaxX * 0.2f, _gs.MaxY * 0.75f);
            _eventAggregator.PublishEvent(new AddGameLayerChild(cloud, LayerOrder.Clouds));
            cloud.MoveToTheBound(Enums.Direction.Left);

            cloud = Get();
            cloud.Position = new CocosSharp.CCPoint(_gs.MaxX * 0.4f, _gs.MaxY * 0.95f);
            cloud.ScaleCustom = 0.6f;
            _eventAggregator.PublishEvent(new AddGameLayerChild(cloud, LayerOrder.RainbowAndStars));
            cloud.MoveToTheBound(Enums.Direction.Left);

            cloud = Get();
            cloud.Position = new CocosSharp.CCPoint(_gs.MaxX * 0.6f, _gs.MaxY * 0.8f);
            _eventAggregator.PublishEvent(new AddGameLayerChild(cloud, LayerOrder.Clouds));
            cloud.MoveToTheBound(Enums.Direction.Left);

            cloud = Get();
            cloud.Position = new CocosSharp.CCPoint(_gs.MaxX, _gs.MaxY * 0.8f);
            cloud.ScaleCustom = 0.7f;
            _eventAggregator.PublishEvent(new AddGameLayerChild(cloud, LayerOrder.RainbowAndStars));
            cloud.MoveToTheBound(Enums.Direction.Left);

            _eventAggregator.PublishEvent(new AddGameLayerChild(_rainbow, LayerOrder.RainbowAndStars));
        }

        public void OnEventHandler(CloudStartsRaining e)
        {
            ShowRainbow();
        }

        public void OnEventHandler(CloudBoundReached e)
        {
            CreateNewCloudAndDissmisOld(e.Sender);
        }

        public void OnEventHandler(CloudMoveDone e)
        {
            RemoveCloud(e.Sender);
        }

        private void CreateNewCloudAndDissmisOld(Cloud cloudOld)
        {
            var cloud = Get();
            // Starting one scaled width past the right edge, at the old cloud's height, keeps the
            // newcomer off-screen until it drifts in.
            cloud.Position = new CocosSharp.CCPoint(_gs.MaxX + cloud.ScaledContentSize.Width, cloudOld.Position.Y);
            cloud.ScaleCustom = cloudOld.ScaleCustom;
            // Replacement clouds always go on the Clouds layer, whatever layer the old cloud was on.
            _eventAggregator.PublishEvent(new AddGameLayerChild(cloud, LayerOrder.Clouds));
            cloud.MoveToTheBound(Enums.Direction.Left);
            // The old cloud stays in Clouds until a CloudMoveDone for it reaches RemoveCloud.
            cloudOld.MoveOutside(Enums.Direction.Left);
        }

        private void RemoveCloud(Cloud cloud)
        {
            Clouds.Remove(cloud);
            cloud.RemoveFromParent();
            cloud.Dispose();
        }

        private void ShowRainbow()
        {
            // A rainbow needs at least two tracked clouds flagged as having rained; with only one,
            // its flag stays set and waits for a second. After showing, every flag is cleared, so
            // the next rainbow needs a new pair.
            if (Clouds.Count(x => x.ItWasRaining) >= 2)
            {
                _rainbow.ShowForTime();
                foreach (var cloud in Clouds)
                {
                    cloud.ItWasRaining = false;
                }
            }
        }

        public void OnEventHandler(GameInitialized e)
        {
            Initialize();
        }
    }
}
