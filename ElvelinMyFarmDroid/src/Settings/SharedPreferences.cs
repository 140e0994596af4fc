using System;
using System.Globalization;
using Android.Content;

namespace Elvelin.MyFarm.Droid.Settings
{
    /// <summary>
    /// Keeps the run count, the first-run date and the total play time in Android's shared
    /// preferences, and hands the run values to GlobalSettings before the game loads.
    /// </summary>
    public class SharedPreferences
    {
        private const string FileName = "ElvelinMyFarm";
        private const string RunCntKey = "RunCnt";
        private const string FirstRunDateKey = "FirstRunDate";
        private const string PlayTimeKey = "PlayTimeSeconds";

        private readonly Context _context;
        private DateTime _runStart = DateTime.UtcNow;

        public SharedPreferences(Context context)
        {
            _context = context;
        }

        private ISharedPreferences Preferences => _context.GetSharedPreferences(FileName, FileCreationMode.Private);

        public void SetActivityOnAppStart()
        {
            _runStart = DateTime.UtcNow;
            var preferences = Preferences;
            var editor = preferences.Edit();

            var runCnt = preferences.GetInt(RunCntKey, 0) + 1;
            editor.PutInt(RunCntKey, runCnt);

            // The first-run date is stored only at the first start; its absence marks that start.
            var firstRunDate = preferences.GetString(FirstRunDateKey, null);
            GlobalSettings.FirstRun = firstRunDate == null;
            if (firstRunDate == null)
            {
                firstRunDate = DateTime.Now.ToString("o", CultureInfo.InvariantCulture);
                editor.PutString(FirstRunDateKey, firstRunDate);
            }
            editor.Apply();

            GlobalSettings.RunCntValue = runCnt;
            GlobalSettings.FirstRunDate = DateTime.Parse(firstRunDate, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        /// <summary>
        /// Adds this run's play time, in seconds, to the stored total.
        /// </summary>
        public void SavePlayTime()
        {
            var preferences = Preferences;
            var seconds = (long)(DateTime.UtcNow - _runStart).TotalSeconds;
            preferences.Edit().PutLong(PlayTimeKey, preferences.GetLong(PlayTimeKey, 0) + seconds).Apply();
        }
    }
}
