using System;
using System.Globalization;
using System.IO;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Events;
using CocosSharp;
using EventAggregatorPortable;
using Newtonsoft.Json;

namespace Elvelin.MyFarm.Language
{
    public class LanguageService
    {
        /// <summary>
        /// Receives the object that ReadJson deserializes on each language change.
        /// </summary>
        private static LanguageTexts _txt;
        private IEventAggregator _eventAggregator;


        public LanguageService(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _eventAggregator.SubscribeEvent(this);
        }

        /// <summary>
        /// Order matters here. ReadJson reads GlobalSettings.CurrentLanguage, so the language must
        /// be set first, and the event is published only after the texts are loaded.
        /// </summary>
        public void ChangeLanguage(Enums.Language language)
        {
            GlobalSettings.CurrentLanguage = language;
            ReadJson();
            _eventAggregator.PublishEvent(new LanguageChanged(GlobalSettings.CurrentLanguage.Value));
        }

        public void Initialize()
        {
            // A saved language wins over the device culture. It is reapplied through
            // ChangeLanguage so that its texts get loaded.
            if (GlobalSettings.CurrentLanguage != null)
            {
                ChangeLanguage(GlobalSettings.CurrentLanguage.Value);
                return;
            }

            SetDefaultLanguage();
        }

        private void SetDefaultLanguage()
        {
            // Leaves an already chosen language untouched.
            if (GlobalSettings.CurrentLanguage != null)
            {
                return;
            }
            // Matching uses only the two-letter ISO code of the UI culture; for example, de-AT
            // gives de and so German.
            var currentUiLanguageShortName = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            if (currentUiLanguageShortName.ToLower() == "pl")
            {
                ChangeLanguage(Enums.Language.Polish);
                return;
            }

            if (currentUiLanguageShortName.ToLower() == "ru")
            {
                ChangeLanguage(Enums.Language.Russian);
                return;
            }

            if (currentUiLanguageShortName.ToLower() == "de")
            {
                ChangeLanguage(Enums.Language.German);
                return;
            }

            if (currentUiLanguageShortName.ToLower() == "es")
            {
                ChangeLanguage(Enums.Language.Spanish);
                return;
            }

            if (currentUiLanguageShortName.ToLower() == "hi")
            {
                ChangeLanguage(Enums.Language.Hindi);
                return;
            }

            if (currentUiLanguageShortName.ToLower() == "ar")
            {
                ChangeLanguage(Enums.Language.Arabic);
                return;
            }

            if (currentUiLanguageShortName.ToLower() == "pt")
            {
                // Portuguese splits on the full culture name: pt-BR contains br and selects
                // Brazilian, while pt-PT selects Portuguese.
                if (CultureInfo.CurrentUICulture.ToString().ToLower().Contains("br"))
                {
                    ChangeLanguage(Enums.Language.Brazilian);
                    return;
                }
                ChangeLanguage(Enums.Language.Portuguese);
                return;
            }

            if (currentUiLanguageShortName.ToLower() == "it")
            {
                ChangeLanguage(Enums.Language.Italian);
                return;
            }
            // Any culture not matched above falls back to English.
            ChangeLanguage(Enums.Language.English);
        }


        private static void ReadJson()
        {
            // Starts with pl, so Polish and any language without a branch below load pl.json. Each
            // matching check overwrites the file name.
            var file = "pl";

            if (GlobalSettings.CurrentLanguage == Enums.Language.English)
            {
                file = "eng";
            }
            if (GlobalSettings.CurrentLanguage == Enums.Language.Russian)
            {
                file = "rus";
            }
            if (GlobalSettings.CurrentLanguage == Enums.Language.German)
            {
                file = "de";
            }
            if (GlobalSettings.CurrentLanguage == Enums.Language.Spanish)
            {
                file = "es";
            }
            if (GlobalSettings.CurrentLanguage == Enums.Language.Hindi)
            {
                file = "hi";
            }
            if (GlobalSettings.CurrentLanguage == Enums.Language.Arabic)
            {
                file = "ar";
            }
            if (GlobalSettings.CurrentLanguage == Enums.Language.Brazilian)
            {
                file = "br";
            }
            // Portuguese and Brazilian both load br.json.
            if (GlobalSettings.CurrentLanguage == Enums.Language.Portuguese)
            {
                file = "br";
            }
            if (GlobalSettings.CurrentLanguage == Enums.Language.Italian)
            {
                file = "it";
            }
            // The file is opened through CocosSharp's file utilities under Language/; for example,
            // German reads Language/de.json. Both readers are disposed after deserialization.
            using (var sr = new StreamReader(CCFileUtils.GetFileStream("Language/" + file + ".json")))
            using (JsonReader reader = new JsonTextReader(sr))
            {
                var serializer = new JsonSerializer();
                // Malformed JSON makes the serializer throw here. ChangeLanguage then publishes no
                // LanguageChanged, although CurrentLanguage has already been set.
                _txt = serializer.Deserialize<LanguageTexts>(reader);
            }
        }
    }


    /// <summary>
    /// Text strings for menus, rating prompts and dialogs. Each JsonProperty gives the key used in
    /// the language files.
    /// </summary>
    public class LanguageTexts
    {
        [JsonProperty("menu_MusicOff")]
        public static string MenuMusicOff;
        [JsonProperty("menu_MusicOn")]
        public static string MenuMusicOn;
        [JsonProperty("menu_SoundOff")]
        public static string MenuSoundOff;
        [JsonProperty("menu_SoundOn")]
        public static string MenuSoundOn;
        [JsonProperty("menu_LockOff")]
        public static string MenuLockOff;
        [JsonProperty("menu_LockOn")]
        public static string MenuLockOn;
        /// <summary>
        /// Child3TimesClickLock shows this text as its tip toast on taps short of three.
        /// </summary>
        [JsonProperty("menu_OpenTip")]
        public static string MenuOpenTip;
        [JsonProperty("menu_NoAds")]
        public static string MenuNoAds;
        [JsonProperty("menu_BuyPremiumLbl")]
        public static string MenuBuyPremiumLbl;
        [JsonProperty("menu_BuyPremiumLbl1")]
        public static string MenuBuyPremiumLbl1;
        [JsonProperty("menu_BuyPremiumLbl2")]
        public static string MenuBuyPremiumLbl2;
        [JsonProperty("menu_BuyPremiumLbl3")]
        public static string MenuBuyPremiumLbl3;
        [JsonProperty("menu_BuyPremiumLbl4")]
        public static string MenuBuyPremiumLbl4;
        [JsonProperty("menu_BuyPremiumLbl5")]
        public static string MenuBuyPremiumLbl5;
        [JsonProperty("menu_BuyPremiumLbl6")]
        public static string MenuBuyPremiumLbl6;
        [JsonProperty("menu_BuyPremiumBtn")]
        public static string MenuBuyPremiumBtn;
        [JsonProperty("menu_RestorePremiumBtn")]
        public static string MenuRestorePremiumBtn;
        [JsonProperty("menu_MoreGames")]
        public static string MenuMoreGames;

        [JsonProperty("rate_MainLbl")]
        public static string RateMainLbl;
        [JsonProperty("rate_InGoogle")]
        public static string RateinGoogle;
        [JsonProperty("rate_ItsUs")]
        public static string RateItsUs;
        [JsonProperty("rate_Programmer")]
        public static string RateProgrammer;
        [JsonProperty("rate_Graphic")]
        public static string RateGraphic;
        [JsonProperty("rate_Boss")]
        public static string RateBoss;
        [JsonProperty("rate_NoThxLbl")]
        public static string RateNoThxLbl;
        [JsonProperty("rate_HelpUs")]
        public static string RateHelpUs;
        [JsonProperty("rate_DoYouEnjoy")]
        public static string RateDoYouEnjoy;
        [JsonProperty("rate_WhatsWrong")]
        public static string RateWhatsWrong;
        [JsonProperty("rate_ContactUs")]
        public static string RateContactUs;
        [JsonProperty("rate_No_Ask")]
        public static string RateNoAsk;
        [JsonProperty("rate_No_0")]
        public static string RateNo0;
        [JsonProperty("rate_No_1")]
        public static string RateNo1;
        [JsonProperty("rate_No_2")]
        public static string RateNo2;
        [JsonProperty("rate_No_3")]
        public static string RateNo3;

        [JsonProperty("box_days")]
        public static string BoxDays;
        [JsonProperty("box_remove")]
        public static string BoxRemove;

        [JsonProperty("banner_NewGame")]
        public static string BannerNewGame;

        [JsonProperty("yes")]
        public static string Yes;
        [JsonProperty("no")]
        public static string No;
        [JsonProperty("back")]
        public static string Back;
    }
}
