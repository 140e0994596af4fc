/*
 * Builds a lion as a walking animal from body and head sprites, with a talk bubble above and to
 * the right. It starts at 60% of Gs.MaxX and half of Gs.GrassMaxY, talks with a lion sound and is
 * drawn at a custom scale of 0.9.
 */
using CocosSharp;
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Entities.Features;
using Elvelin.MyFarm.Sounds;

namespace Elvelin.MyFarm.Entities
{
	public class LionBox : WalkingAnimal
	{
		#region Private Fields

		private int? _soundMainId;

		private MoveAction _moveAction;

		#endregion

		public LionBox ()
		{
			AnchorPoint = CCPoint.AnchorLowerLeft;

			Body = new WalkingAnimalBody (@"Images/Lion/lionBody.plist") { AnchorPoint = CCPoint.AnchorMiddleBottom };

			Head = new WalkingAnimalHead (@"Images/Lion/lionHead.plist") { AnchorPoint = CCPoint.AnchorMiddleBottom };
			TalkBubble = new TalkBubble() { Position = PointFactory.GetScaled(80, 350) };
			
			AddChild(TalkBubble);
            AddChild (Body);
			AddChild (Head);

			Box = new BoxEntity (@"Images/Lion/lionBox.png", new BoxRemoval ("lion"), 15) { AnchorPoint = CCPoint.AnchorMiddleBottom };
			Box.Position = Box.Position.Offset (0, 70 * GlobalSettings.Scale);

			Box = null;

			_moveAction = new MoveAction (this, 350);
			StartPoint = new CCPoint (Gs.MaxX * 0.6f, Gs.GrassMaxY * 0.5f);
			Position = StartPoint;

			TalkSound = new BaseSound (@"Sounds/lion01.wav", 2.3f);

			ScaleCustom = 0.9f;

            Head.BlendFunc = CCBlendFunc.NonPremultiplied;
            Body.BlendFunc = CCBlendFunc.NonPremultiplied;
        }

		/// <summary>
		/// The size comes from Body alone, so the talk bubble and head are not counted.
		/// </summary>
		public override CCSize ScaledContentSize
		{
			get { return Body.ScaledContentSize; }
		}

	}
}
