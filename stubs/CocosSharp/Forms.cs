// Stands in for CocosSharp.Forms: the Xamarin.Forms view that hosts a CCGameView.
using System;

namespace CocosSharp.Forms
{
    public class CocosSharpView : Xamarin.Forms.View
    {
        bool paused;

        public EventHandler ViewCreated { get; set; }

        public CCGameView GameView { get; private set; }

        public bool Paused
        {
            get => paused;
            set
            {
                paused = value;
                if (GameView != null)
                    GameView.Paused = value;
            }
        }

        // Called by the platform when the page is rendered: creates the game view once and raises ViewCreated.
        public CCGameView Render()
        {
            lock (CCGameView.SyncRoot)
            {
                if (GameView == null)
                {
                    GameView = new CCGameView { Paused = paused };
                    using (GameView.Context.Enter())
                        ViewCreated?.Invoke(GameView, EventArgs.Empty);
                }
                return GameView;
            }
        }
    }
}
