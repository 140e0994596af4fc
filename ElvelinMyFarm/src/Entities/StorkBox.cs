/*
 * Builds a stork walking animal whose talk plays a sound while the head loops its beak frames.
 * Talk stops any earlier stork sound by its stored id, starts the new one, waits for its length,
 * then stops the head animation. The stork's body frames run at half their default speed. Its size
 * is taken from the head, scaled by the node's own scale.
 */
using CocosSharp;
using System.Threading.Tasks;
using System.Linq;
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Entities.Features;
using Elvelin.MyFarm.Sounds;

namespace Elvelin.MyFarm.Entities
{
    public class StorkBox : WalkingAnimal
    {
        #region Private Fields

        private int? _soundMainId;

        #endregion

        /// <summary>
        /// Stork with a talk bubble but no box.
        /// </summary>
        public StorkBox()
        {
            AnchorPoint = CCPoint.AnchorLowerLeft;

            Body = new WalkingAnimalBody(@"Images/Stork/storkBody.plist") {AnchorPoint = CCPoint.AnchorMiddleBottom};

            Head = new WalkingAnimalHead(@"Images/Stork/storkHead.plist") { AnchorPoint = CCPoint.AnchorMiddleBottom };

            // The first head frame is dropped from the talk loop, and the remaining frames play at
            // 0.1 s each.
            Head.TalkAction = new FramesAction(Head, Head.TalkAction.AnimationFrames.Skip(1).ToList(), 0.1f);

            TalkBubble = new TalkBubble() { Position = PointFactory.GetScaled(60, 410) };
            AddChild(TalkBubble);

            AddChild(Body);
            AddChild(Head);

            Box = new BoxEntity(@"Images/Stork/storkBox.png", new BoxRemoval("stork"), 10, new global::System.DateTime(2018, 3, 16)) { AnchorPoint = CCPoint.AnchorMiddleBottom };
            Box.Position = Box.Position.Offset(0, 130 * GlobalSettings.Scale);
            Box.BlendFunc = CCBlendFunc.NonPremultiplied;
            Box = null;


            StartPoint = new CCPoint(Gs.MaxX * 0.6f, Gs.GrassMaxY * 0.5f);
            Position = StartPoint;

            TalkSound = new BaseSound(@"Sounds/stork01.wav", 2.1f);

            // Halving the walk action's speed slows the body's leg animation.
            Body.WalkAction.Speed = Body.WalkAction.Speed / 2; // slower stork

            Body.BlendFunc = CCBlendFunc.NonPremultiplied;
            ScaleCustom = 0.9f;
        }

        public override async Task Talk()
        {
            if (TalkSound == null)
            {
                return; //no sound, nothing to do
            }

            // Not awaited: the loop runs forever and ends only through the stop action after the
            // sound.
            Head.RunActionAsync(Head.TalkAction.RepeatForever);
            PublishClickCount();
            Task soundTask = Task.Run(async () =>
            {
                // An effect still playing from an earlier click is stopped first, so a new click
                // restarts the sound instead of layering it.
                if (TalkSoundId.HasValue)
                {
                    CocosSharp.CCAudioEngine.SharedEngine.StopEffect((int)TalkSoundId);
                }
                    TalkSoundId = CocosSharp.CCAudioEngine.SharedEngine.PlayEffect(TalkSound.Url, false);
                    // Waits for the sound's stated length; for example, 2.1 s becomes 2100 ms.
                    await Task.Delay((int)(TalkSound.LengthInSec * 1000));
            });
            // With a single task, WhenAny completes when that task does.
            await Task.WhenAny(soundTask);
            RunAction(new StopAction(Head));
        }

        public override CCSize ScaledContentSize
        {
            // Unlike the other animals, the size comes from Head, multiplied by this node's ScaleX
            // and ScaleY.
            get { return new CCSize(Head.ScaledContentSize.Width * ScaleX, Head.ScaledContentSize.Height * ScaleY); }
        }
    }
}
