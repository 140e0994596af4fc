/*
 * Defines a decorative bubble in the RainbowAndStars layer, allowed only by day. It gets a random
 * rotation of 0 to 179 degrees and a random scale of 0.50 to 0.79. Dismiss waits for the disappear
 * action built in the constructor to finish, and only then removes and disposes the bubble.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Sounds;
using CocosSharp;
using System;

namespace Elvelin.MyFarm.Entities
{
    public class Bubble : BaseEntity, IDynamicObject, IAutoDismiss
    {
        DisappearAction _disappearAction;
        public LayerOrder LayerOrder { get; set; }
        public DayTime DayTimeAllowed { get; set; }
        public bool IsMoving { get; set; }

        public Bubble() : base("Images/Bubble/bubble.png")
        {
            this.AnchorPoint = CCPoint.AnchorMiddle;
            this.Rotation = new Random().Next(0, 180);
            ScaleCustom = new Random().Next(50, 80) / 100f;
            LayerOrder = LayerOrder.RainbowAndStars;
            DayTimeAllowed = DayTime.Day;
            _disappearAction = new DisappearAction(this, 3);
            Sound = new BaseSound("Sounds/appear02_silent.wav", 0.1f);
        }

        public async void Dismiss()
        {
            await _disappearAction.Run();
            this.Parent.RemoveChild(this, true);
            this.Dispose();
        }

        public void StartMainAnimation()
        {
        }

    }
}
