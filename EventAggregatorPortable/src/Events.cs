namespace EventAggregatorPortable
{
    /// <summary>
    /// The user confirmed leaving the app.
    /// </summary>
    public class ExitRequest
    {
    }

    /// <summary>
    /// The activity is stopping: music and scheduled work stop.
    /// </summary>
    public class StopRequest
    {
    }

    /// <summary>
    /// The game scene has been built.
    /// </summary>
    public class GameInitialized
    {
    }

    /// <summary>
    /// The game view runs again after the app was away.
    /// </summary>
    public class GameResumed
    {
    }

    /// <summary>
    /// GlobalSettings changed (sound, music, premium).
    /// </summary>
    public class GlobalSettingsChanged
    {
    }

    /// <summary>
    /// Asks the activity to hide the system bars again.
    /// </summary>
    public class FullScreenReq
    {
    }

    /// <summary>
    /// A full-screen ad covers the game.
    /// </summary>
    public class FullScreenAdOpened
    {
    }

    /// <summary>
    /// The full-screen ad was closed.
    /// </summary>
    public class FullScreenAdClosed
    {
    }

    public enum AdType
    {
        Interstitial
    }

    /// <summary>
    /// Asks for a full-screen ad of the given type; Source names who asked.
    /// </summary>
    public class ShowFullScreenAd
    {
        public ShowFullScreenAd(AdType type, string source)
        {
            Type = type;
            Source = source;
        }

        public AdType Type { get; set; }

        public string Source { get; set; }
    }

    /// <summary>
    /// The walking animal changed; Time is how long the previous one was on screen.
    /// </summary>
    public class WalkingAnimalChanged
    {
        public WalkingAnimalChanged(string prevAnimal, string currentAnimal, long time)
        {
            PrevAnimal = prevAnimal;
            CurrentAnimal = currentAnimal;
            Time = time;
        }

        public string PrevAnimal { get; set; }

        public string CurrentAnimal { get; set; }

        public long Time { get; set; }
    }

    /// <summary>
    /// The day time changed; Time is how long the previous one lasted.
    /// </summary>
    public class DayTimeChanged
    {
        public DayTimeChanged(string prev, string current, long time)
        {
            Prev = prev;
            Current = current;
            Time = time;
        }

        public string Prev { get; set; }

        public string Current { get; set; }

        public long Time { get; set; }
    }

    /// <summary>
    /// The lock was switched on or off.
    /// </summary>
    public class LockToggled
    {
        public LockToggled(bool value)
        {
            Value = value;
        }

        public bool Value { get; set; }
    }

    public enum BuyPremiumEnum
    {
        PremiumShow,
        PremiumBuyRequest,
        PremiumRestore,
        PremiumBought
    }

    /// <summary>
    /// A step of buying the premium version.
    /// </summary>
    public class BuyPremiumRequest
    {
        public BuyPremiumRequest(BuyPremiumEnum type)
        {
            Type = type;
        }

        public BuyPremiumEnum Type { get; set; }
    }

    /// <summary>
    /// Asks to open the app's store page.
    /// </summary>
    public class ShowRateApp
    {
    }

    /// <summary>
    /// The menu has been shown.
    /// </summary>
    public class MenuLoaded
    {
    }

    /// <summary>
    /// The menu has been left for the game.
    /// </summary>
    public class MenuHidden
    {
    }

    /// <summary>
    /// Asks to open the maker's Facebook page.
    /// </summary>
    public class OpenFbRequest
    {
    }

    /// <summary>
    /// Asks to open the developer's store page.
    /// </summary>
    public class ShowDeveloperPage
    {
    }

    /// <summary>
    /// The box of the given name is to be removed.
    /// </summary>
    public class BoxRemoveReq
    {
        public BoxRemoveReq(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
    }
}
