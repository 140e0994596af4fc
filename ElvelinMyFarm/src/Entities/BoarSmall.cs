/*
 * Builds the small boar from its own body and head sprites, with no talk bubble, at the same
 * default start point as the big boar. It talks with a piglet sound. Its size is the body's, which
 * BoarsGroup uses to offset it.
 */
using CocosSharp;
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Sounds;

namespace Elvelin.MyFarm.Entities
{
	public class BoarSmall : WalkingAnimal
	{
		#region Private Fields

		private int? _soundMainId;

		private MoveAction _moveAction;

		#endregion

		public BoarSmall ()
		{
			AnchorPoint = CCPoint.AnchorLowerLeft;

			Body = new WalkingAnimalBody (@"Images/Boar/boarSmallBody.plist") { AnchorPoint = CCPoint.AnchorMiddleBottom };

			Head = new WalkingAnimalHead (@"Images/Boar/boarSmallHead.plist") { AnchorPoint = CCPoint.AnchorMiddleBottom };

			AddChild (Body);
			AddChild (Head);

			_moveAction = new MoveAction (this, 350);
			StartPoint = new CCPoint (Gs.MaxX * 0.6f, Gs.GrassMaxY * 0.5f);
			Position = StartPoint;

			TalkSound = new BaseSound (@"Sounds/pigSmall01.wav", 0.6f);

            Body.BlendFunc = CCBlendFunc.NonPremultiplied;
            Head.BlendFunc = CCBlendFunc.NonPremultiplied;
        }

        /// <summary>
        /// Reports Body's size, because this container node holds only the body and head sprites.
        /// </summary>
        public override CCSize ScaledContentSize
		{
			get { return Body.ScaledContentSize; }
		}

	}
}
