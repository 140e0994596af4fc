/*
 * A hedgehog drawn from a single image that starts off the left edge of the screen, one third up
 * the grass. It moves with a MoveAction at 50, is allowed day and night, and swaps to a different
 * sound when clicked.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Sounds;
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    public class Hedgehog : BaseDynamicLandObject, IDynamicLandObject, IDynamicObject
    {
        #region ctor

        public Hedgehog()
            : base("Images/Hedgehog/hedgehog.png")
        {
            AnchorPoint = CCPoint.AnchorMiddleBottom;
            // Centred one width left of zero with a middle-bottom anchor, its right edge sits at
            // minus half a width, fully off screen.
            StartPoint = new CCPoint(-ScaledContentSize.Width, Gs.GrassMaxY/3f);
            Position = StartPoint;
            MoveAction = new MoveAction(this, 50f);
            DayTimeAllowed = DayTime.DayAndNight;
            LayerOrder = LayerOrder.OnGrass2;
            IsMoving = true;
            Sound = new BaseSound("Sounds/appear03.wav", 0.2f);
            BlendFunc = CCBlendFunc.NonPremultiplied;
        }

        #endregion

        #region overr

        public override void OnClick()
        {
            // The sound is replaced before base.OnClick runs, so anything the base does with Sound
            // uses the click sound. The replacement also stays for every later use.
            this.Sound = new BaseSound("Sounds/appear04.wav", 0.4f);
            base.OnClick();
        }

        #endregion
    }
}
