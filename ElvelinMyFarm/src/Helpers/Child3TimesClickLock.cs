/*
 * Guards an action behind three quick taps. The first tap opens a 1.5 second window. A third tap
 * inside that window runs the action and clears the toasts, and every other tap shows the menu tip
 * toast.
 */
using System.Threading.Tasks;
using Elvelin.MyFarm.Factories;
using Elvelin.MyFarm.Language;
using CocosSharp;

namespace Elvelin.MyFarm.Helpers
{
    public class Child3TimesClickLock
    {
        private int _clickNo;

        // Counts the windows, so a window's timer resets only its own taps.
        private int _window;

        public void TestLock(System.Action whenUnlockedAction, CCNode parent)
        {
            if (_clickNo == 0)
            {
                var window = ++_window;
                Task.Delay(1500)
                    .ContinueWith(t =>
                    {
                        // Only the timer of the latest window clears the count. After an unlock,
                        // the next tap opens a new window, so the earlier timer finds a newer
                        // number and does nothing.
                        if (window == _window) { _clickNo = 0; }
                    });
            }

            _clickNo++;
            if (_clickNo >= 3)
            {
                whenUnlockedAction();
                _clickNo = 0;
                ToastService.DismissToasts(parent);
            }
            else
            {
                ToastService.Add(LanguageTexts.MenuOpenTip, 40, 3f, parent, false, CCColor4B.White);
            }
        }
    }
}
