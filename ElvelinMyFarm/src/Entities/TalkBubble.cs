/*
 * A speech bubble sprite that starts hidden and is shown or hidden with a half-second exponential
 * scale. Talk plays a voice clip chosen from the caller's type and the current language while the
 * bubble pulses. A flag drops calls made while a clip is still running.
 */
using System;
using System.Threading.Tasks;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Helpers;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Sounds;
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    public class TalkBubble : BaseEntity
    {
      
        private bool _isTalking;
        private bool _isSoundOn;

        public LayerOrder LayerOrder { get; set; }

        public DayTime DayTimeAllowed { get; set; }

        public TalkBubble()
            : base(@"Images/TalkBubble/talkBubble.png")
        {
            AnchorPoint = CCPoint.AnchorMiddle;
            DayTimeAllowed = DayTime.DayAndNight;
            BlendFunc = CCBlendFunc.NonPremultiplied;
            Visible = false;
        }

        public void SetPositionToHead(BaseEntitySheet head, float offsetX = 30, float offsetY = 30)
        {
            if (head != null)
            {
                // Places the bubble at the top centre of the head plus scaled offsets. A head at
                // (100, 200) sized 60 by 80, with default offsets and scale 1, gives (160, 310). A
                // null head leaves the position unchanged.
                Position = new CCPoint(head.PositionX + head.ContentSize.Width / 2,
                    (head.PositionY + head.ContentSize.Height)).Offset(offsetX * GlobalSettings.Scale, offsetY * GlobalSettings.Scale);
            }
        }

        public void Dismiss()
        {
            //nothing to do
        }

        public async Task ShowUp()
        {
            Visible = true;
            // Starting from scale 0 makes the bubble grow out of nothing.
            Scale = 0;
            await RunActionAsync(new CCEaseExponentialIn(new CCScaleTo(0.5f, 1, 1)));
        }

        public async Task Hide()
        {
            await RunActionAsync(new CCEaseExponentialOut(new CCScaleTo(0.5f, 0, 0)));
            // Visibility is cleared only after the shrink finishes.
            Visible = false;
        }

        public async Task Talk(Type type)
        {
            // A second call during a talk returns at once instead of queueing.
            if (_isTalking)
            {
                return;
            }
            _isTalking = true;
            _isSoundOn = true;
            var lang = GlobalSettings.CurrentLanguage.ToString().ToLower();
            // Portuguese is mapped to the Brazilian clip name.
            if (lang == Enums.Language.Portuguese.ToString().ToLower())
            {
                lang = Enums.Language.Brazilian.ToString().ToLower();
            }

            // For a type named Boar under Portuguese, the file is Sounds/Talks/boar_brazilian.wav.
            // A null type leaves the name part before the underscore empty.
            var soundService = new SoundService(new BaseSound("Sounds/Talks/" + type?.Name.ToLower() + "_" + lang + ".wav", 1f));
            var soundTask = soundService.Play().ContinueWith(x => {
                _isSoundOn = false;
            });
            // A quick pulse to 0.9 and back to 1.0 over 0.2 s runs while the clip plays.
            await RunActionAsync(new CCScaleTo(0.1f, 0.9f, 0.9f));
            await RunActionAsync(new CCScaleTo(0.1f, 1, 1));

            await soundTask;
            // Reset only after the clip ends, so the guard covers the whole sound.
            _isTalking = false;
        }
    }
}
