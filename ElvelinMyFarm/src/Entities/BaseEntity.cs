/*
 * Base sprite for every entity here. It takes the shared global settings and offers one scale
 * value for both axes. It has an optional sound played through a SoundService it creates when
 * needed, and a hit test that also counts children. Each entity raises a Disposed event when it is
 * disposed. Subclasses use the play helpers to start, restart or skip sounds, depending on whether
 * a sound is already playing.
 */
using Elvelin.MyFarm.Helpers;
using Elvelin.MyFarm.Sounds;
using CocosSharp;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Elvelin.MyFarm.Entities
{
    public class BaseEntity : CCSprite
    {
        public GlobalSettings Gs;

        private float _scaleCustom;
        /// <summary>
        /// ScaleCustom writes the same value to ScaleX and ScaleY, so the sprite always scales
        /// uniformly through it.
        /// </summary>
        public float ScaleCustom
        {
            get { return _scaleCustom; }
            set
            {
                _scaleCustom = value;
                ScaleX = _scaleCustom;
                ScaleY = _scaleCustom;
            }
        }
        private BaseSound _sound;
        private SoundService _soundService;
        public BaseSound Sound
        {
            get { return _sound; }
            set
            {
                _sound = value;
                // Each non-null assignment builds a new SoundService; assigning null keeps the
                // previous service.
                if (value != null) { _soundService = new SoundService(_sound); }
            }
        }

        public CCPoint StartPoint { get; set; }

        public int ClickPriority { get; set; }

        public event EventHandler Disposed;

        public BaseEntity()
        {
            Gs = GlobalSettings.Instance;
        }

        public BaseEntity(string fileName) : base(fileName)
        {
            Gs = GlobalSettings.Instance;
        }

        /// <summary>
        /// A point inside any child's adjusted world box counts as a hit, so children that stick
        /// out of the parent are hit-testable; only then is the entity's own box checked.
        /// </summary>
        public virtual bool ContainsPoint(CCPoint point, float factor = 1, float minSize = 100)
        {
            if (Children != null && Children
                .Any(child => child.BoundingBoxTransformedToWorld.Resize(factor).ResizeToMinimum(minSize, minSize).ContainsPoint(point)))
            {
                return true;
            }

            return BoundingBoxTransformedToWorld.Resize(factor).ResizeToMinimum(minSize, minSize).ContainsPoint(point);
        }

        protected override void Dispose(bool disposing)
        {
            // Handlers run before the base disposal, while the sprite still exists; they receive
            // null event arguments.
            Disposed?.Invoke(this, null);
            base.Dispose(disposing);
        }

        public async Task PlaySound(BaseSound sound = null, float delaySeconds = 0f)
        {
            sound = sound ?? _sound;
            if (sound != null)
            {
                // An entity without a Sound of its own gets its service with the first sound.
                _soundService = _soundService ?? new SoundService(sound);
                _soundService.Sound = sound;
                // Play gives null while the service still plays; the call then ends at once.
                await (_soundService.Play(delaySeconds) ?? Task.CompletedTask);
            }
        }

        public async Task PlayAndStopBefore(BaseSound sound = null, float delaySeconds = 0)
        {
            // A passed sound is assigned through the Sound property, so it replaces the entity's
            // own sound, and the setter builds a new service for it.
            Sound = sound ?? _sound;
            if (Sound != null)
            {
                // Stopping first makes a repeated call restart the sound instead of overlapping
                // it.
                if (Sound.IsPlaying) { _soundService.Stop(); }
                _soundService.Sound = Sound;
                await _soundService.Play(delaySeconds);
            }
        }

        public async Task PlayIfIsNotPlaying(BaseSound sound = null, float delaySeconds = 0)
        {
            sound = sound ?? _sound;
            if (sound != null)
            {
                // This checks the entity's own _sound, or the sound passed in when it has none. It
                // returns without playing if that one is playing.
                if ((_sound ?? sound).IsPlaying) { return; }
                await PlaySound(sound, delaySeconds);
            }
        }
    }
}
