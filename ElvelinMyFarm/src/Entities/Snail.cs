/*
 * Shows a snail that crawls on the grass day and night and hides in its shell when tapped. OnClick
 * swaps to the hidden image, waits five seconds, swaps back and walks on toward Destination; taps
 * while it is hidden only play a searching sound. Dismiss stops the snail, shows the hidden image,
 * fades it after a second, then removes and disposes it. HideShow loads the needed image by path
 * on each swap.
 */
using System.Threading.Tasks;

using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Sounds;

namespace Elvelin.MyFarm.Entities
{
    public class Snail: BaseDynamicLandObject, IDynamicLandObject
    {
        private FramesAction _walkAction;
        private MoveAction _moveAction;
        private const string BaseSpriteUrl = "Images/Snail/SnailNoAnim.png";
        private const string HiddenSpriteUrl = "Images/Snail/SnailNoAnimHidden.png";
        private bool _isHidden;

        public Snail():base(BaseSpriteUrl)
        {
            AnchorPoint = CocosSharp.CCPoint.AnchorMiddleBottom;
            // The start X is one scaled width left of zero, so with a bottom-middle anchor the
            // snail begins off the left edge, at a third of the grass height.
            StartPoint = new CocosSharp.CCPoint(-ScaledContentSize.Width, Gs.GrassMaxY/3);

            Position = StartPoint;

            MoveAction = new MoveAction(this, 20);
            DayTimeAllowed = DayTime.DayAndNight;
            IsMoving = true;
            LayerOrder = LayerOrder.OnGrass2;
            Sound = new BaseSound("Sounds/appear02_silent.wav", 1.6f);
        }

        public override async void Dismiss()
        {
            //stop
            RunAction(new StopAction(this));

            //sink
            HideShow(true);

            // Gives the sunken sprite one second on screen before the fade.
            await Task.Delay(1000);

            //fade
            Animations.DisappearAction da = new DisappearAction(this, 0.2f);
            await da.Run();

            //remove
            RemoveFromParent(true);
            Dispose();
        }

        public override async void OnClick()
        {
            //If entity is hidden play sound of looking for snail
            if (_isHidden)
            {
                var nunuSound = new BaseSound("Sounds/nunu.wav", 1.2f);
                PlaySound(nunuSound); 
                return;
            }

            //stop
            RunAction(new StopAction(this));

            //sink
            PlayAndStopBefore(new BaseSound("Sounds/appear03.wav", 1.6f));
            HideShow(true);

            //hide for some time
            _isHidden = true;

            // While this delay runs, _isHidden is true, so further taps take the sound-only branch
            // instead of restarting the hide cycle.
            await Task.Delay(5000);

            HideShow(false);

            //start walking
            Walk(Destination);
            _isHidden = false;
        }

        private void HideShow(bool hide)
        {
            if (hide)
            {
                // A temporary sprite loads the image; only its frame is assigned before the sprite
                // is disposed.
                var spriteHidden = new CocosSharp.CCSprite(HiddenSpriteUrl);
                SpriteFrame = spriteHidden.SpriteFrame;
                spriteHidden.Dispose();
            }
            else
            {
                var sprite = new CocosSharp.CCSprite(BaseSpriteUrl);
                SpriteFrame = sprite.SpriteFrame;
                sprite.Dispose();
            }
        }
    }
}
