/*
 * Shows a mole popping out of a dirt mound. StartMainAnimation runs the dirt appear action and
 * then the mole appear action, one after the other. OnClick plays a sound and loops the mole's
 * frames for at least three seconds. Dismiss hides the mole, then the dirt, before removing and
 * disposing the whole node. The mole sprite starts at zero horizontal scale, so it has no width
 * until an action changes it.
 */
using System.Threading.Tasks;
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Sounds;
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    public class Mole : BaseEntity,IDynamicLandObject
    {
        public BaseEntity Dirt { get; private set; }
        public BaseEntitySheet MoleAnimal { get; private set; }

        public Mole()
        {
            MoleAnimal = new BaseEntitySheet("Images/Mole/mole.plist")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom,
                ScaleX = 0,
                Position = PointFactory.GetScaled(7, 12),
            };
            AddChild(MoleAnimal);

            Dirt = new BaseEntity("Images/Mole/moleDirt.png")
            {
                AnchorPoint = CCPoint.AnchorMiddleBottom,
            };
            AddChild(Dirt);
            
            AnchorPoint = CCPoint.AnchorMiddleBottom;
            // Places the node one scaled width left of X zero, at a third of Gs.GrassMaxY. This is
            // read after both children are added and the anchor is set.
            StartPoint = new CCPoint(0 - ScaledContentSize.Width, Gs.GrassMaxY / 3);
            Position = StartPoint;
            DayTimeAllowed = DayTime.DayAndNight;
            LayerOrder = LayerOrder.OnGrass2;
            IsMoving = true;
            Sound = new BaseSound("Sounds/appear07.wav", 1.7f);
        }

        public DayTime DayTimeAllowed { get; set; }
        public bool IsMoving { get; set; }

        public LayerOrder LayerOrder { get; set; }

        public async void Dismiss()
        {
            // The mole hides over 0.3 seconds, then the dirt over 0.1 seconds. Each is awaited, so
            // they run in sequence.
            var moleDisappearAction = new DisappearAction(MoleAnimal, 0.3f, Direction.Vertical);
            await moleDisappearAction.Run();
            var dirtDisappearAction = new DisappearAction(Dirt, 0.1f, Direction.Vertical);
            await dirtDisappearAction.Run();
            RemoveFromParent(true);
            Dispose();
        }

        public async void OnClick()
        {
            BaseSound ahoj = new BaseSound("Sounds/ahoj.wav", 1.7f);
            // The sound task starts before the frame loop, so audio and animation overlap.
            Task soundTask = PlayAndStopBefore(ahoj);

            FramesAction framesAction = new FramesAction(MoleAnimal, speed: 0.5f);
            MoleAnimal.RunAction(framesAction.RepeatForever);

            // The loop lasts as long as the longer of the 3000 ms delay and the sound, because
            // StopAllActions waits for both.
            await Task.Delay(3000);
            await soundTask;

            MoleAnimal.StopAllActions();
        }

        public async void StartMainAnimation()
        {
            var dirtAppearAction = new AppearAction(Dirt, 0.5f, Direction.Vertical);
            await dirtAppearAction.Run();
            var moleAppearAction = new AppearAction(MoleAnimal, 0.5f, Direction.Vertical);
            await moleAppearAction.Run();
        }
    }
}
