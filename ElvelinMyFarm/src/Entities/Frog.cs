/*
 * Defines a frog that enters as a moving land object just off the left edge at a third of
 * Gs.GrassMaxY, in the OnGrass2 layer, by day and night. Its look switches between three frames by
 * taking the SpriteFrame of a freshly built BaseEntity. OnClick shows the second frame while its
 * sound plays and then restores the first. Dismiss shows the third frame and flies off as a
 * rocket, and the frog leaves the scene only after both the flight and the sound have ended.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Sounds;
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    public class Frog : BaseEntity, IDynamicLandObject
    {
        public Frog() : base("Images/Frog/frog1.png")
        {
            this.AnchorPoint = CCPoint.AnchorMiddleBottom;
            StartPoint = new CCPoint(0 - this.ScaledContentSize.Width, Gs.GrassMaxY / 3);
            this.Position = StartPoint;
            DayTimeAllowed = DayTime.DayAndNight;
            LayerOrder = LayerOrder.OnGrass2;
            IsMoving = true;
            Sound = new BaseSound("Sounds/appear07.wav", 1.7f);
        }

        public DayTime DayTimeAllowed
        { get; set; }
        public bool IsMoving
        { get; set; }
        public LayerOrder LayerOrder
        { get; set; }

        public async void Dismiss()
        {
            this.SpriteFrame = new BaseEntity("Images/Frog/frog3.png").SpriteFrame;
            var sound = new BaseSound("Sounds/frog03.wav", 0.5f);
            var soundTask = PlayIfIsNotPlaying(sound);
            var action = new FlyAsRocket(this, 10, 90, 20, 0.5f);
            action.SetDuration(5);
            await action.Run();
            await soundTask;
            this.RemoveFromParent(true);
            this.Dispose();
        }

        public async void OnClick()
        {
            this.SpriteFrame = new BaseEntity("Images/Frog/frog2.png").SpriteFrame;
            var sound = new BaseSound("Sounds/frog03.wav", 0.5f);
            await PlayAndStopBefore(sound);
            this.SpriteFrame = new BaseEntity("Images/Frog/frog1.png").SpriteFrame;
        }

        public async void StartMainAnimation()
        {
            var action = new AppearAction(this, 0.5f);
            await action.Run();
        }
    }
}
