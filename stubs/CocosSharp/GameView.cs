// Stands in for CocosSharp: CCGameView, the view that runs the game loop, takes touches and prints its screen.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace CocosSharp
{
    public enum CCViewResolutionPolicy
    {
        ShowAll
    }

    public class CCGameView
    {
        public static readonly object SyncRoot = new object();

        // false: each view runs its own loop thread, about 60 ticks a second; true: only Step advances it.
        public static bool SteppedByCaller;

        // Runs each tick of the own loop (the Android stand-in points it at its UI thread).
        public static Action<Action> Dispatcher = a => { lock (SyncRoot) a(); };

        readonly ConcurrentQueue<(int Kind, CCPoint Point)> touches = new ConcurrentQueue<(int, CCPoint)>();
        readonly TouchDispatcher touchDispatcher = new TouchDispatcher();

        public CCGameView()
        {
            if (!SteppedByCaller)
                new Thread(Loop) { IsBackground = true, Name = "CCGameView loop" }.Start();
        }

        public CCDirector Director { get; } = new CCDirector();
        public CCSizeI DesignResolution { get; set; }
        /// <summary>
        /// The policy is only stored: nothing here scales between screen and design coordinates, so
        /// the points passed to the touch methods are used as design coordinates, whereas the
        /// engine's view fits the design resolution to the screen by this policy.
        /// </summary>
        public CCViewResolutionPolicy ResolutionPolicy { get; set; }
        bool paused;

        public bool Paused
        {
            get => paused;
            set
            {
                if (value != paused)
                    Console.WriteLine(value ? "[view] paused" : "[view] resumed");
                paused = value;
            }
        }
        internal ViewContext Context { get; } = new ViewContext();

        public void RunWithScene(CCScene scene) => Director.RunWithScene(scene);

        public void TouchBegan(float x, float y) => touches.Enqueue((0, new CCPoint(x, y)));
        public void TouchMoved(float x, float y) => touches.Enqueue((1, new CCPoint(x, y)));
        public void TouchEnded(float x, float y) => touches.Enqueue((2, new CCPoint(x, y)));

        // One tick: touches, posted work, then timers and actions of the running scene.
        public void Step(float seconds)
        {
            if (Paused)
            {
                while (touches.TryDequeue(out _)) { }
                return;
            }
            using (Context.Enter())
            {
                Director.SwitchScene();
                while (touches.TryDequeue(out var t))
                {
                    Director.SwitchScene();
                    var scene = Director.RunningScene;
                    if (t.Kind == 0) touchDispatcher.Began(scene, t.Point);
                    else if (t.Kind == 1) touchDispatcher.Moved(scene, t.Point);
                    else touchDispatcher.Ended(scene, t.Point);
                }
                Context.RunPosted();
                var nodes = new List<CCNode>();
                Director.RunningScene?.Visit(nodes);
                foreach (var node in nodes)
                    if (node.IsRunning)
                        node.Update(seconds);
                Director.SwitchScene();
            }
        }

        void Loop()
        {
            var clock = Stopwatch.StartNew();
            var last = clock.Elapsed.TotalSeconds;
            while (true)
            {
                // Ticks come from this sleeping background thread about every 16 ms, with each
                // step capped at 0.25 s (a 1 s stall gives one 0.25 s step, not four), whereas the
                // engine's view is ticked by its platform render loop.
                Thread.Sleep(16);
                var now = clock.Elapsed.TotalSeconds;
                var dt = (float)Math.Min(now - last, 0.25);
                last = now;
                Dispatcher(() => Step(dt));
            }
        }

        // The running scene's name, then one line per visible node in drawing order: type, art or
        // text, centre of its world box, size.
        public string Screen()
        {
            var text = new StringBuilder();
            var scene = Director.RunningScene;
            text.AppendLine(scene?.Name ?? "(no scene)");
            var nodes = new List<CCNode>();
            scene?.Visit(nodes);
            foreach (var node in nodes)
            {
                if (!Shown(node))
                    continue;
                string what = null;
                var box = node.BoundingBoxTransformedToWorld;
                switch (node)
                {
                    case CCSprite sprite when sprite.SpriteFrame != null:
                        what = sprite.SpriteFrame.TextureFilename + (sprite.FlipX ? " flipped" : "");
                        break;
                    case CCLabel label when !string.IsNullOrEmpty(label.Text):
                        what = "\"" + label.Text + "\"";
                        break;
                    case CCLayerColor layer when layer.Opacity > 0:
                        what = layer.Color.ToString();
                        break;
                    case CCParticleSystemQuad particles when particles.Active:
                        what = particles.File;
                        var p = particles.PositionWorldspace;
                        var half = CCTexture2D.PlaceholderPixels / 2f;
                        box = new CCRect(p.X - half, p.Y - half, 2 * half, 2 * half);
                        break;
                    case CCDrawNode draw when draw.Rects.Count > 0:
                        what = draw.Rects[0].Color.ToString();
                        box = draw.NodeToWorld.Apply(draw.Rects[0].Rect);
                        break;
                }
                // Empty and off-screen nodes are not listed (a label shows its text whatever its size).
                if (what == null || !(node is CCLabel) && (box.Size.Width == 0 || box.Size.Height == 0) || box.MaxX < 0 || box.MaxY < 0 || box.MinX > DesignResolution.Width || box.MinY > DesignResolution.Height)
                    continue;
                var opacity = node.DisplayedOpacity;
                text.AppendLine($"{node.GetType().Name} {what} at ({box.MidX:0},{box.MidY:0}) size {box.Size.Width:0}x{box.Size.Height:0}"
                    + (opacity < 255 ? $" opacity {opacity}" : ""));
            }
            return text.ToString();
        }

        static bool Shown(CCNode node)
        {
            for (var n = node; n != null; n = n.Parent)
                if (!n.Visible)
                    return false;
            return node.DisplayedOpacity > 0;
        }
    }

    // Work posted here (await continuations) runs on the view's next tick.
    internal class ViewContext : SynchronizationContext
    {
        readonly ConcurrentQueue<(SendOrPostCallback, object)> posted = new ConcurrentQueue<(SendOrPostCallback, object)>();

        public override void Post(SendOrPostCallback d, object state) => posted.Enqueue((d, state));

        public override void Send(SendOrPostCallback d, object state) => d(state);

        public override SynchronizationContext CreateCopy() => this;

        public void RunPosted()
        {
            for (int n = posted.Count; n > 0 && posted.TryDequeue(out var work); n--)
                work.Item1(work.Item2);
        }

        // Installs this context while a tick runs (also over a test runner's own), then restores the old one.
        public IDisposable Enter()
        {
            var old = Current;
            SetSynchronizationContext(this);
            return new Leave(old);
        }

        class Leave : IDisposable
        {
            readonly SynchronizationContext old;

            public Leave(SynchronizationContext old) => this.old = old;

            public void Dispose() => SetSynchronizationContext(old);
        }
    }
}
