/*
 * A night-sky moon with an owl sitting on it; the node takes the moon's size and starts in the
 * top-left corner with a margin. A click shows a second owl frame while the owl's sound plays,
 * then restores the first frame. Clicks that arrive while the sound is still playing are ignored.
 */
using System.Runtime.CompilerServices;

using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    using Elvelin.MyFarm.Sounds;
    using global::System.Threading.Tasks;

    public class MoonWithOwl : SunMoon
    {
        #region ctor

        public MoonWithOwl()
        {
            AnchorPoint = CCPoint.AnchorMiddle;
            Moon = new BaseEntity("Images/Moon/moon.png");
            Owl = new BaseEntity("Images/Owl/owlBlue1.png");
            Owl.Sound = new BaseSound("Sounds/owl01.wav", 1.7f);

            // The moon is placed at half its own size, inside the node's box.
            Moon.Position = new CCPoint(Moon.ScaledContentSize.Width / 2f,
                                        Moon.ScaledContentSize.Height / 2f);

            Owl.Position = new CCPoint(Owl.ScaledContentSize.Width * 1.5f, Owl.ScaledContentSize.Height * 0.8f);
            // The content size must be set before the next lines read ScaledContentSize.
            ContentSize = Moon.ContentSize;
            // The margin is 10% of the width. For a width of 200 it is 20, giving X = 100 + 20 =
            // 120 and Y = MaxY - 100 - 20.
            var indent = 0.1f * ScaledContentSize.Width;
            StartPoint = new CCPoint(ScaledContentSize.Width / 2f + indent,
                                     Gs.MaxY - ScaledContentSize.Height / 2f - indent);
            Position = StartPoint;
            AddChild(Moon);
            AddChild(Owl);
            Moon.BlendFunc = CCBlendFunc.NonPremultiplied;
        }

        public BaseEntity Moon
        {
            get; private set;
        }

        public BaseEntity Owl
        {
            get; private set;
        }

        Task _soundTask;

        #endregion

        #region overr

        public override async void OnClick()
        {
            // This is true when no sound has started yet (null) or the last one has completed.
            if (_soundTask?.IsCompleted != false)
            {
                // A throwaway entity is built only to borrow its sprite frame.
                Owl.SpriteFrame = new BaseEntity("Images/Owl/owlBlue2.png").SpriteFrame;
                _soundTask = Owl.PlaySound();
                await _soundTask;
                Owl.SpriteFrame = new BaseEntity("Images/Owl/owlBlue1.png").SpriteFrame;
            }
        }

        #endregion
    }
}
