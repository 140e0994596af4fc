/*
 * Shows a sun made of a background disc that rotates forever under a static face, placed in the
 * upper-left corner. A click swaps in a laughing face, plays the laugh sound and restores the
 * normal face when the sound ends; clicks during the laugh are ignored through _isLaughing.
 * Hit-testing uses only the face, so the rotating background does not catch taps.
 */
using System.Threading.Tasks;

using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Sounds;
using Elvelin.MyFarm.Enums;

using PointF = CocosSharp.CCPoint;

namespace Elvelin.MyFarm.Entities
{
    public class Sun: SunMoon
    {
        private BaseEntity _background;
        private BaseEntity _face;
        private Task _soundTask;
        private bool _isLaughing;

        public Sun()
        {
            AnchorPoint = CocosSharp.CCPoint.AnchorMiddle;

            _background = new BaseEntity("Images\\Sun\\sunBackground.png"){AnchorPoint=CocosSharp.CCPoint.AnchorMiddle};
            _face = new BaseEntity("Images\\Sun\\sunFace.png"){AnchorPoint=CocosSharp.CCPoint.AnchorMiddle};

            // Both children are centered in a box the size of the face, which becomes this node's
            // content size below.
            _background.Position = new PointF(_face.ScaledContentSize.Height/2,_face.ScaledContentSize.Width/2); 
            _face.Position = new PointF(_face.ScaledContentSize.Height / 2, _face.ScaledContentSize.Width / 2); 

            ContentSize = _face.ContentSize;

            AddChild(_background);
            AddChild(_face);
            //placement
            float spaceX = 0.1f * ScaledContentSize.Width;

            // With a center anchor, X is half the width plus a margin of 10% of the width, and Y
            // is the top minus half the height minus the same margin. For example, a 200 by 200
            // sun gets X 120 and Y MaxY - 120.
            StartPoint = new PointF(ScaledContentSize.Width / 2 + spaceX, Gs.MaxY - ScaledContentSize.Height / 2 - spaceX);

            Position = StartPoint;

            Sound = new BaseSound("Sounds/laugh02.wav", 2.3f);

            //rotation
            var rotate = new CocosSharp.CCRotateBy(15, 360);
            // The background turns 360 degrees every 15 seconds, repeated forever.
            _background.RepeatForever(rotate);

            _background.BlendFunc = CocosSharp.CCBlendFunc.NonPremultiplied;
            _face.BlendFunc = CocosSharp.CCBlendFunc.NonPremultiplied;
        }

        public override bool ContainsPoint(PointF point, float facotr = 1, float minSize = 100)
        {
            return _face.ContainsPoint(point);
        }
        public override async void OnClick()
        {
            if (_isLaughing)
                return;

            _face.SpriteFrame = new BaseEntity("Images\\Sun\\sunFace02.png").SpriteFrame;
            // The blend mode is set again after each frame swap, matching the constructor.
            _face.BlendFunc = CocosSharp.CCBlendFunc.NonPremultiplied;
            _isLaughing = true;

            _soundTask = PlaySound();
            await _soundTask;

            _face.SpriteFrame = new BaseEntity("Images\\Sun\\sunFace.png").SpriteFrame;
            _face.BlendFunc = CocosSharp.CCBlendFunc.NonPremultiplied;
            _isLaughing = false;

        }
    }
}
