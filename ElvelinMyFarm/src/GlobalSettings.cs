/*
 * Holds game-wide settings. A lazily created single instance carries the screen extents, the day
 * time and the sound and music toggles, which start enabled. Static properties hold the scale,
 * language, premium flag and first-run data.
 */
using System;
using Elvelin.MyFarm.Enums;

namespace Elvelin.MyFarm
{
    public class GlobalSettings
    {
        private static GlobalSettings _instance;
        /// <summary>
        /// Baseline resolution that GamePage.LoadGame measures Scale against.
        /// </summary>
        internal const float WBaseline = 1280f;
        internal const float HBaseline = 720f;

        GlobalSettings()
        {
            SoundOn = true;
            MusicOn = true;
        }

        public static GlobalSettings Instance
        {
            get
            {
                return _instance ?? (_instance = new GlobalSettings());
            }
        }
        public float MaxX { get; set; }
        public float MaxY { get; set; }
        /// <summary>
        /// Recomputed on each read as a fifth of MaxY, so it is 0 until MaxY is set; with MaxY 720
        /// it is 144.
        /// </summary>
        public float GrassMaxY { get { return 0.2f * MaxY; } }
        public static float Scale { get; set; }
        public DayTime DayTime { get; set; }

        public bool Lock { get; set; }
        public bool SoundOn { get; set; }
        public bool MusicOn { get; set; }
        public static Enums.Language? CurrentLanguage { get; set; }
        public static bool PremiumVersion { get; set; }
        public static bool FirstRun { get; set; }
        public static DateTime? FirstRunDate { get; set; }
        public static int? RunCntValue { get; set; }
        public static bool AllowedToServeFullScreenAd { get; internal set; }
        public static bool MenuShown { get; set; }

    }
}
