/*
 * Builds the big boar as a walking animal made of separate body and head sprites plus a talk
 * bubble, all added as children of this node. It starts at 60% of Gs.MaxX and half of
 * Gs.GrassMaxY. It talks with its own boar sound.
 */
using CocosSharp;
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Sounds;

namespace Elvelin.MyFarm.Entities
{
    public class Boar : WalkingAnimal
    {
        #region Private Fields

        private int? _soundMainId;

       private MoveAction _moveAction;

        #endregion

        public Boar()
        {
            AnchorPoint = CCPoint.AnchorLowerLeft;

            Body = new WalkingAnimalBody(@"Images/Boar/boarBody.plist") {AnchorPoint = CCPoint.AnchorMiddleBottom};

            Head = new WalkingAnimalHead(@"Images/Boar/boarHead.plist") {AnchorPoint = CCPoint.AnchorMiddleBottom};

            TalkBubble = new TalkBubble() {Position = PointFactory.GetScaled(-20, 350)};

            AddChild(TalkBubble);
            AddChild(Body);
            AddChild(Head);

            _moveAction = new MoveAction(this, 350);
            StartPoint = new CCPoint(Gs.MaxX*0.6f, Gs.GrassMaxY*0.5f);
            Position = StartPoint;

            TalkSound = new BaseSound(@"Sounds/boarSound.wav", 1.3f);

            Body.BlendFunc = CCBlendFunc.NonPremultiplied;
            Head.BlendFunc = CCBlendFunc.NonPremultiplied;
        }


        /// <summary>
        /// The size comes from Body alone, not from the bubble or head; BoarsGroup uses it to space
        /// the two boars apart.
        /// </summary>
        public override CCSize ScaledContentSize
        {
            get { return Body.ScaledContentSize; }
        }

    }
}
