/*
 * Menu-scene tests through the Phone harness: the play button, music and sound toggles, run-count
 * gated buttons, the language picker, buy and restore flows, the child lock, rate and exit
 * dialogs, back-key handling, the three-tap click lock and the choice of language. TapLog and
 * PressBuy mark the log length before an action and return only what that action printed. Nodes
 * walks the running scene depth-first for PressBuy. Several tests reuse one data folder across
 * Phone instances so stored run counts, purchases and preferences carry over between starts.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using CocosSharp;
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Entities.Features;
using Elvelin.MyFarm.Factories;
using Elvelin.MyFarm.Helpers;
using Elvelin.MyFarm.Language;
using EventAggregatorPortable;
using Xamarin.InAppBilling;
using Xunit;
using Lang = Elvelin.MyFarm.Enums.Language;

namespace Elvelin.MyFarm.Tests
{
    public class MenuTests
    {
        // What the stand-ins print while the text on screen is tapped.
        static string TapLog(Phone phone, string text, int times = 1)
        {
            var mark = phone.Log.Length;
            phone.Tap(text, times);
            return phone.Log.Substring(mark);
        }

        // With the stand-in's same-size placeholder art the restore text's box covers the buy
        // button, so the buy item is pressed through its own handler.
        static string PressBuy(Phone phone)
        {
            var mark = phone.Log.Length;
            // The first image item in a depth-first walk of the scene is taken as the buy button,
            // and its handler is run directly.
            Nodes(phone.View.Director.RunningScene).OfType<CCMenuItemImage>().First().Target(null);
            return phone.Log.Substring(mark);
        }

        /// <summary>
        /// Pre-order walk: each node comes before all of its descendants.
        /// </summary>
        static System.Collections.Generic.IEnumerable<CCNode> Nodes(CCNode node) =>
            new[] { node }.Concat(node.Children.SelectMany(Nodes));

        [Fact]
        public void MenuStartsTheGameTogglesMusicAndSoundAndShowsRateAndMoreGamesAfterFiveRuns()
        {
            var data = Phone.NewDataFolder();
            // A fresh data folder shows neither button; four more starts and then this one make
            // six starts on the folder.
            var first = new Phone(data);
            Assert.DoesNotContain("buttonRate.png", first.Screen);
            Assert.DoesNotContain("buttonMoreGames.png", first.Screen);
            first.Play();
            for (var i = 0; i < 4; i++)
                new Phone(data);

            var phone = new Phone(data);
            Assert.Contains("buttonRate.png", phone.Screen);
            Assert.Contains("buttonMoreGames.png", phone.Screen);
            // Every check appends NewLine so that a volume of 0 is not matched by a line such as
            // 0.5.
            Assert.Contains("music volume 0" + System.Environment.NewLine, TapLog(phone, "buttonMusicOn.png"));
            Assert.Contains("buttonMusicOff.png", phone.Screen);
            Assert.Contains("\"Music off\"", phone.Screen);
            Assert.Contains("effects volume 0" + System.Environment.NewLine, TapLog(phone, "buttonSoundOn.png"));
            Assert.Contains("\"Sound off\"", phone.Screen);
            // With sound off, the music-off button does not bring music back: sound on still
            // writes music volume 0, and the music-off button is still there to tap.
            phone.Tap("buttonMusicOff.png");
            Assert.Contains("\"Sound off\"", phone.Screen);
            var soundOn = TapLog(phone, "buttonSoundOn.png");
            Assert.Contains("effects volume 1", soundOn);
            Assert.Contains("music volume 0" + System.Environment.NewLine, soundOn);
            Assert.Contains("music volume 0.5", TapLog(phone, "buttonMusicOff.png"));
            Assert.Contains("\"Music on\"", phone.Screen);
            // Sound off also silences music, and sound on restores music to 0.5 once music is on.
            var soundOff = TapLog(phone, "buttonSoundOn.png");
            Assert.Contains("effects volume 0" + System.Environment.NewLine, soundOff);
            Assert.Contains("music volume 0" + System.Environment.NewLine, soundOff);
            Assert.Contains("music volume 0.5", TapLog(phone, "buttonSoundOn.png"));

            // Tapping the cow on the menu starts the game.
            phone.Tap("cowFront.plist");
            Assert.Equal("Game", phone.Scene);
        }

        [Fact]
        public void FlagButtonOpensLanguagesWhereAFlagChangesTextsAndArtEverywhere()
        {
            var phone = new Phone(culture: "pl-PL");
            Assert.Contains("TxtNamePl.png", phone.Screen);
            Assert.Contains("\"WYŁ.REKLAMY\"", phone.Screen);
            // Two taps keep the menu; the third tap opens the language list.
            phone.Tap("buttonFlagPl.png", 2);
            Assert.Equal("Menu", phone.Scene);
            phone.Tap("buttonFlagPl.png");
            Assert.Equal("Menu-Language", phone.Scene);
            phone.Tap("buttonCancel.png");
            Assert.Equal("Menu", phone.Scene);
            Assert.Contains("buttonFlagPl.png", phone.Screen);

            // Outlasts the 1.5 second three-tap window so the earlier taps cannot count toward the
            // next three.
            Thread.Sleep(2000);
            phone.Tap("buttonFlagPl.png", 3);
            phone.Tap("buttonFlagDe.png");
            Assert.Equal("Menu", phone.Scene);
            Assert.Contains("TxtNameDe.png", phone.Screen);
            Assert.Contains("buttonFlagDe.png", phone.Screen);
            Assert.Contains("\"OHNE WERBUNG\"", phone.Screen);
            // Back on the menu opens the exit screen, now in German art and texts, and NEIN closes
            // it.
            phone.Back();
            Assert.Contains("exitScreenDe1.png", phone.Screen);
            Assert.Contains("\"JA\"", phone.Screen);
            phone.Tap("\"NEIN\"");
            phone.Tap("buttonBuy.png");
            Assert.Contains("buyScreenDe.png", phone.Screen);
        }

        [Fact]
        public void BuyScreenIsTrackedGoesToBillingAndOnceOwnedClosesAndDropsBannerBoxesAndAds()
        {
            var data = Phone.NewDataFolder();
            // The first start on the folder is thrown away, so the tested phone is past its first
            // run.
            new Phone(data);
            var phone = new Phone(data);
            phone.Tap("buttonBuy.png");
            phone.Tap("buttonCancel.png");
            phone.Tap("buttonBuy.png");
            Assert.Equal("Menu-BuyPremium", phone.Scene);
            Assert.Contains("event BuyPremiumShow", phone.Log);
            // With nothing owned, restore lists no products and leaves the buy screen open.
            Assert.Contains("[billing] owned products: none", TapLog(phone, "\"Restore purchase\""));
            Assert.Contains("[billing] purchase cancelled", PressBuy(phone));
            Assert.Equal("Menu-BuyPremium", phone.Scene);
            Assert.False(GlobalSettings.PremiumVersion);

            InAppBillingServiceConnection.MarkOwnedByTest("premium_version");
            var mark = phone.Log.Length;
            Assert.Contains("[billing] purchased premium_version", PressBuy(phone));
            // The screen closes only after a delay, so the test waits 2.2 seconds and steps the
            // view once.
            Thread.Sleep(2200);
            phone.Step(0.1f);
            Assert.Equal("Menu", phone.Scene);
            // Only the open buy screen closes; the one left before does not answer.
            Assert.Single(Regex.Matches(phone.Log.Substring(mark), "buttonMenu.wav"));
            Assert.DoesNotContain("banner visible", phone.Log.Substring(mark));
            Assert.DoesNotContain("buttonBuy.png", phone.Screen);
            // Under premium even a box with a day left is dismissed.
            Assert.True(new BoxEntity("Images/Fox/foxBox.png", new BoxRemoval("fox"), 1).IsDismissed());
            // Three menu-icon taps still open the menu, but with premium they request no ad.
            phone.Play().Tap("menuIcon.png", 3);
            Assert.Equal("Menu", phone.Scene);
            Assert.DoesNotContain("AdReq", phone.Log);
        }

        [Fact]
        public void LockOpensTheBuyScreenWithoutPremiumAndTogglesLockTaskWithIt()
        {
            var phone = new Phone();
            // Without premium the lock sends the player to the buy screen and never asks for lock
            // task.
            phone.Tap("buttonLockOff.png");
            Assert.Equal("Menu-BuyPremium", phone.Scene);
            Assert.DoesNotContain("lock task", phone.Log);

            phone = new Phone(premium: true);
            Assert.Contains("lock task on", TapLog(phone, "buttonLockOff.png"));
            Assert.Contains("\"Child lock on\"", phone.Screen);
            Assert.Contains("lock task off", TapLog(phone, "buttonLockOn.png"));
            Assert.Contains("\"Child lock off\"", phone.Screen);
        }

        [Fact]
        public void RateFlowsExitRateMoreGamesAndFbOpenTheirPages()
        {
            var phone = new Phone(premium: true);
            // The rate button also needs three taps on the menu; YES then offers the store page.
            phone.Tap("buttonRate.png", 3);
            Assert.Equal("Menu-Rate", phone.Scene);
            phone.Tap("\"YES\"");
            Assert.Contains("start activity android.intent.action.VIEW market://details?id=", TapLog(phone, "\"RATE US\""));
            phone.Tap("buttonCancel.png");

            // Waits out the three-tap window before the next three taps.
            Thread.Sleep(2000);
            phone.Tap("buttonRate.png", 3);
            phone.Tap("\"NO\"");
            phone.Tap("\"TOO FEW ANIMALS\"");
            Assert.Contains("Rate_1_Clicked", phone.Log);
            // Contact needs three taps: the first two open nothing, and the third opens mail.
            Assert.DoesNotContain("mailto:", TapLog(phone, "\"CONTACT US\"", 2));
            Assert.Contains("open mailto:", TapLog(phone, "\"CONTACT US\""));
            phone.Tap("\"BACK\"");
            Assert.Equal("Menu", phone.Scene);

            // Back opens the exit screen, whose rate button needs one tap, and NO closes it.
            phone.Back();
            Assert.Contains("market://details?id=", TapLog(phone, "buttonRate.png"));
            phone.Tap("\"NO\"");
            Assert.Contains("VIEW https://play.google.com/store/apps/developer?id=", TapLog(phone, "buttonMoreGames.png", 3));
            Assert.Contains("open https://www.facebook.com/", TapLog(phone, "buttonFB.png", 3));
        }

        [Fact]
        public void BackKeyActsPerSceneAndExitYesReleasesLockSavesPlayTimeAndEnds()
        {
            var data = Phone.NewDataFolder();
            var phone = new Phone(data).Play();
            // In the game, two back presses do nothing and the third returns to the menu.
            phone.Back();
            phone.Back();
            Assert.Equal("Game", phone.Scene);
            phone.Back();
            Assert.Equal("Menu", phone.Scene);
            // Without premium this opens the buy screen, and Back returns to the menu.
            phone.Tap("buttonLockOff.png");
            phone.Back();
            Assert.Equal("Menu", phone.Scene);
            phone.Back();
            Assert.Equal("Menu-Exit", phone.Scene);
            // A back press on the exit screen keeps it open and does not end the app.
            phone.Back();
            Assert.Equal("Menu-Exit", phone.Scene);
            Assert.Null(phone.ExitCode);

            var exit = TapLog(phone, "\"YES\"");
            Assert.Contains("lock task off", exit);
            Assert.Contains("activity finishes", exit);
            Assert.Equal(0, phone.ExitCode);
            // The play time is written to the preferences file in the data folder before the app
            // ends.
            Assert.Contains("PlayTimeSeconds", File.ReadAllText(Path.Combine(data, "shared_prefs", "ElvelinMyFarm.xml")));
        }

        [Fact]
        public void Child3TimesClickLockRunsOnTheThirdTapWithinOneAndAHalfSeconds()
        {
            new ToastService(new EventAggregator());
            var clickLock = new Child3TimesClickLock();
            var runs = 0;
            // Each tap goes through TestLock with the same counter, so runs counts how often the
            // action fired.
            void Tap() => clickLock.TestLock(() => runs++, new CCNode());
            Tap();
            Tap();
            Assert.Equal(0, runs);
            Tap();
            Assert.Equal(1, runs);

            // Two taps, then a wait longer than the window, so the third tap starts a new count of
            // one, and two more taps fire the action again.
            Tap();
            Tap();
            Thread.Sleep(3000); // the window's 1.5 s timer runs on the thread pool, which a busy machine delays
            Tap();
            Assert.Equal(1, runs);
            Tap();
            Tap();
            Assert.Equal(2, runs);
        }

        [Theory]
        [InlineData("pl-PL", null, Lang.Polish, "TAK")]
        [InlineData("ru-RU", null, Lang.Russian, null)]
        [InlineData("de-DE", null, Lang.German, "JA")]
        [InlineData("es-ES", null, Lang.Spanish, null)]
        [InlineData("hi-IN", null, Lang.Hindi, null)]
        [InlineData("ar-SA", null, Lang.Arabic, null)]
        [InlineData("pt-BR", null, Lang.Brazilian, null)]
        [InlineData("pt-PT", null, Lang.Portuguese, null)]
        [InlineData("it-IT", null, Lang.Italian, null)]
        [InlineData("fr-FR", null, Lang.English, "YES")]
        [InlineData("de-DE", Lang.Italian, Lang.Italian, null)]
        public void LanguageServicePicksTheDeviceLanguageUnlessOneIsStored(string culture, Lang? stored, Lang expected, string yes)
        {
            // The device culture is set and the stored choice is written before the service picks
            // a language.
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            GlobalSettings.CurrentLanguage = stored;
            new LanguageService(new EventAggregator()).Initialize();
            Assert.Equal(expected, GlobalSettings.CurrentLanguage);
            // The yes text is checked only where the case gives one; fr-FR, which has no entry of
            // its own, falls back to English.
            if (yes != null)
                Assert.Equal(yes, LanguageTexts.Yes);
        }
    }
}
