/*
 * A bird-radio sprite that fades in, plays a song with a beak animation when clicked, and fades
 * out when dismissed. Talk keeps a guard flag set for the whole song. Its frame loop runs
 * alongside the sound and stops early once the sound task's continuation clears _isSoundOn.
 */
using System;
using System.Threading.Tasks;
using Elvelin.MyFarm.Animations;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Helpers;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Sounds;
using CocosSharp;

namespace Elvelin.MyFarm.Entities
{
    public class TalkingBirdRadio : BaseEntitySheet, IDynamicLandObject
    {
        private bool _isTalking;

        private bool _isSoundOn;

        public LayerOrder LayerOrder { get; set; }

        public DayTime DayTimeAllowed { get; set; }

        public bool IsMoving { get; set; }

        public TalkingBirdRadio()
          : base(@"Images/TalkingBirdRadio/bird_radio.plist")
        {
            AnchorPoint = CCPoint.AnchorMiddleBottom;
            DayTimeAllowed = DayTime.DayAndNight;
            StartPoint = new CCPoint(Gs.MaxX * 0.1f, Gs.GrassMaxY * 0.7f);
            Position = StartPoint;
            BlendFunc = CCBlendFunc.NonPremultiplied;
        }

        /// <summary>
        /// After a 0.2 s disappear action, the node is removed from its parent and disposed;
        /// callers do not wait for this.
        /// </summary>
        public async void Dismiss()
        {
            await new DisappearAction(this, 0.2f).Run();
            RemoveFromParent(true);
            Dispose();
        }

        public async Task Talk()
        {
            if (_isTalking)
            {
                return;
            }
            // Frame 1 is shown during the 400 ms lead-in before the loop.
            ShowFrame(1);
            _isTalking = true;
            _isSoundOn = true;

            var soundService = new SoundService(new BaseSound(@"Sounds/brotherJohn.wav", 5.65f));

            var soundTask = soundService.Play().ContinueWith(x => {
                _isSoundOn = false;
            });
            await Task.Delay(400);//0,4

            // Each pass shows frame 2 and then frame 0 for 200 ms each. Ten passes cap the loop at
            // 4 s, and the check after each pass ends it once the song has finished. The loop
            // always leaves frame 0 showing.
            for (var i = 0; i < 10; i++)
            {
                ShowFrame(2);
                await Task.Delay(200);
                ShowFrame(0);
                await Task.Delay(200);
                if (!_isSoundOn)
                {
                    break;
                }
            }
            // Awaiting here keeps _isTalking set until the song ends, even when the loop finishes
            // first.
            await soundTask;
            _isTalking = false;
        }

        public async void OnClick()
        {
            await Talk();
        }

        public async void StartMainAnimation()
        {
            await new AppearAction(this, 0.5f).Run();
        }
    }
}
