/*
 * Defines a sprite that flies once across the upper part of the screen, at three quarters of
 * screen height, playing its sound while it moves. It starts just off the left edge.
 * StartMainAnimation computes an off-screen target to the right, stores it and awaits Move. Move
 * runs the fly action and the sound together and stops all actions once both finish. Dismiss goes
 * through MoveOut, which stops current actions, quadruples speed and flies to the stored target.
 * Both paths end by removing the sprite from its parent and disposing it.
 */
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Language;
using Elvelin.MyFarm.Sounds;
using CocosSharp;
using System;
using System.Threading.Tasks;

namespace Elvelin.MyFarm.Entities
{
    public class Aeroplane : BaseEntity, IDynamicObject
    {
        public LayerOrder LayerOrder { get; set; }
        public DayTime DayTimeAllowed { get; set; }

        public bool FlyDone { get; set; }
        public MoveAction FlyAction { get; set; }

        public bool IsMoving { get; set; }

        private CCPoint _hiddenPoint;

        public bool HasBanner;

        public AeroplaneBanner Banner { get; }

        public Aeroplane() : base("Images/Aeroplane/aeroplane.png")
        {
            AnchorPoint = CCPoint.AnchorMiddle;
            FlyDone = true;
            FlyAction = new MoveAction(this, 200);
            IsMoving = true;
            DayTimeAllowed = DayTime.Day;
            LayerOrder = LayerOrder.Clouds;

            ScaleCustom = 0.8f;

            // With the middle anchor, an x of minus the scaled width starts the whole sprite left
            // of the visible area.
            StartPoint = new CCPoint(-ScaledContentSize.Width, Gs.MaxY * 0.75f);
            Position = StartPoint;

            Sound = new BaseSound("Sounds/plane01.wav", 1.7f);

            HasBanner = false;

            if (HasBanner)
            {
                FlyAction.Speed = FlyAction.Speed / 2;
                Banner = new AeroplaneBanner(LanguageTexts.BannerNewGame);
                Banner.Position = new CCPoint(-ContentSize.Width * 0.04f, ContentSize.Height * 0.5f);
                AddChild(Banner, 0);
            }
        }

        public void Dismiss()
        {
            MoveOut();
        }

        public async Task Move(CCPoint location)
        {
            var stopAction = new StopAction(this);

            // The sound starts before the flight is awaited so both run at the same time; Move
            // returns only after both have finished.
            var soundTask = PlayAndStopBefore();
            await FlyAction.Run(location);

            await soundTask;

            RunAction(stopAction);
        }

        public async void MoveOut()
        {
            var stopAction = new StopAction(this);
            RunAction(stopAction);

            // MoveOut relies on _hiddenPoint being set by StartMainAnimation; before that call it
            // still holds the default point.
            FlyAction.Speed *= 4;

            await Move(_hiddenPoint);

            Parent.RemoveChild(this);
            Dispose();
        }

        public async void StartMainAnimation()
        {
            // The target lies one scaled width past the right edge, or five widths when a banner
            // trails the plane, so everything leaves the screen before removal.
            _hiddenPoint = new CCPoint(Gs.MaxX + ScaledContentSize.Width * (HasBanner ? 5 : 1), Gs.MaxY * 0.75f);
            await Move(_hiddenPoint);

            Parent.RemoveChild(this);
            Dispose();
        }
    }
}
