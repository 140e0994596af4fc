/*
 * Builds a walking cow from separate body and head sprite sheets, an extra image placed by the
 * head, and a talk bubble, and sets it on the grass. The extra image and the bubble are registered
 * in AddOns, so WalkingAnimal.FlipX negates their X positions together with the head's; the layout
 * size comes from the body alone.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Sounds;

namespace Elvelin.MyFarm.Entities
{
    public class Cow : WalkingAnimal
    {
        private BaseEntity _beal;
        private int? _soundMainId;

        public Cow():base()
        {
            AnchorPoint = CocosSharp.CCPoint.AnchorLowerLeft;

            Body = new WalkingAnimalBody("Images/Cow/cowBody.plist") { AnchorPoint = CocosSharp.CCPoint.AnchorMiddleBottom };
            Head = new WalkingAnimalHead("Images/Cow/cowHead.plist") { AnchorPoint = CocosSharp.CCPoint.AnchorMiddleBottom, Position = PointFactory.GetScaled(-190, 150) };
            // Placed by the head; as an add-on it is mirrored along with the head when FlipX
            // changes.
            _beal = new BaseEntity("Images\\Cow\\cowBeal1.png") { AnchorPoint = CocosSharp.CCPoint.AnchorMiddleTop, Position = PointFactory.GetScaled(-170, 158) };

            TalkBubble = new TalkBubble();
            TalkBubble.SetPositionToHead(Head, 50, 30);

            AddOns.Add(_beal);
            AddOns.Add(TalkBubble);

            AddChild(TalkBubble);

            // Children are added in this order at the same z, so the head draws over the add-on
            // and the add-on over the body.
            AddChild(Body);
            AddChild(_beal);
            AddChild(Head);

            // placement
            StartPoint = new CocosSharp.CCPoint(Gs.MaxX * 0.6f, Gs.GrassMaxY * 0.5f);

            Position = StartPoint;

            TalkSound = new BaseSound("Sounds/cow01.wav", 0.85f);
            // NonPremultiplied blending is set on the body, the head and the add-on; the bubble's
            // blending is not touched here.
            Body.BlendFunc = CocosSharp.CCBlendFunc.NonPremultiplied;
            Head.BlendFunc = CocosSharp.CCBlendFunc.NonPremultiplied;
            _beal.BlendFunc = CocosSharp.CCBlendFunc.NonPremultiplied;
        }

        public override CocosSharp.CCSize ScaledContentSize => Body.ScaledContentSize;
    }
}
