/*
 * Shows a reusable particle burst: the system is built once and kept after it finishes, and each
 * Show publishes an AddGameLayerChild event with it at Buttons order, moves it to the point and
 * restarts emission.
 */
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Events;
using Elvelin.MyFarm.Enums;
using CocosSharp;
using EventAggregatorPortable;

namespace Elvelin.MyFarm.Animations.Particle
{
    class Explosion
    {
        private CCParticleSystemQuad _explosion;
        private EventAggregator _eventAggregator;

        public Explosion(string fileName = null)
        {
            _explosion = new CCParticleSystemQuad("Images/Explosion/ExplodingBanana.plist");
            if (fileName == null)
            { 
                // With no file name the particles use the star image's texture.
                _explosion.Texture = new BaseEntity("Images/Star/star.png").Texture;
            }
            // Kept after finishing so that later Show calls can restart the same system.
            _explosion.AutoRemoveOnFinish = false;
            _eventAggregator = EventAggregator.Instance;
            _eventAggregator.SubscribeEvent(this);
        }

        public void Show(CCPoint point)
        {
            _explosion.StopSystem();
            _explosion.Visible = false;
            _eventAggregator.PublishEvent(new AddGameLayerChild(_explosion, LayerOrder.Buttons));
            _explosion.Visible = true;
            _explosion.Position = point;
            _explosion.ResetSystem();
        }
    }
}
