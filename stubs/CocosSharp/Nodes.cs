// Stands in for CocosSharp: CCNode (tree, transforms, scheduling, actions, listeners), CCScene, CCLayer, CCLayerColor, CCDrawNode.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CocosSharp
{
    public class CCNode : IDisposable
    {
        static long arrivalCounter;

        readonly List<CCNode> children = new List<CCNode>();
        readonly List<Timer> timers = new List<Timer>();
        readonly List<CCActionState> actions = new List<CCActionState>();
        internal readonly List<CCEventListener> Listeners = new List<CCEventListener>();
        long arrival;
        CCScene scene;
        int zOrder;

        internal bool IgnoreAnchorPointForPosition;
        internal bool IsOpacityCascaded;

        public CCNode()
        {
            Visible = true;
            Opacity = 255;
            Color = CCColor3B.White;
            ScaleX = ScaleY = 1;
        }

        public string Name { get; set; }
        public CCNode Parent { get; private set; }
        public virtual CCScene Scene => scene;
        public CCDirector Director => Scene?.GameView?.Director;
        public bool IsRunning { get; private set; }

        // A sorted copy, so callers may enumerate it while children remove themselves.
        public CCRawList<CCNode> Children
        {
            get { lock (children) return new CCRawList<CCNode>(children.OrderBy(c => c.zOrder).ThenBy(c => c.arrival)); }
        }

        public CCPoint Position { get; set; }
        public float PositionX { get => Position.X; set => Position = new CCPoint(value, Position.Y); }
        public float PositionY { get => Position.Y; set => Position = new CCPoint(Position.X, value); }
        public CCPoint AnchorPoint { get; set; }
        public virtual CCSize ContentSize { get; set; }
        public virtual CCSize ScaledContentSize => new CCSize(ContentSize.Width * ScaleX, ContentSize.Height * ScaleY);
        public float ScaleX { get; set; }
        public float ScaleY { get; set; }
        public float Scale { get => ScaleX; set => ScaleX = ScaleY = value; }
        public float Rotation { get; set; }
        public float RotationX { get => Rotation; set => Rotation = value; }
        public bool Visible { get; set; }
        public byte Opacity { get; set; }
        public CCColor3B Color { get; set; }

        public int ZOrder
        {
            get => zOrder;
            set { zOrder = value; arrival = ++arrivalCounter; }
        }

        // Opacity as drawn: cascading parents (menus, menu items) pass theirs on.
        internal int DisplayedOpacity =>
            Parent != null && Parent.IsOpacityCascaded ? Opacity * Parent.DisplayedOpacity / 255 : Opacity;

        #region transforms

        internal CCAffine NodeToParent
        {
            get
            {
                var size = ContentSize;
                float ax = AnchorPoint.X * size.Width, ay = AnchorPoint.Y * size.Height;
                double r = -Rotation * Math.PI / 180;
                float cos = (float)Math.Cos(r), sin = (float)Math.Sin(r);
                var t = new CCAffine { A = cos * ScaleX, B = sin * ScaleX, C = -sin * ScaleY, D = cos * ScaleY, Tx = Position.X, Ty = Position.Y };
                if (IgnoreAnchorPointForPosition)
                {
                    t.Tx += ax;
                    t.Ty += ay;
                }
                t.Tx -= t.A * ax + t.C * ay;
                t.Ty -= t.B * ax + t.D * ay;
                return t;
            }
        }

        internal CCAffine NodeToWorld => Parent == null ? NodeToParent : NodeToParent.Then(Parent.NodeToWorld);

        public CCPoint ConvertToWorldspace(CCPoint point) => NodeToWorld.Apply(point);

        public CCPoint PositionWorldspace => Parent == null ? Position : Parent.ConvertToWorldspace(Position);

        public CCRect BoundingBoxTransformedToWorld => NodeToWorld.Apply(new CCRect(0, 0, ContentSize.Width, ContentSize.Height));

        public CCRect VisibleBoundsWorldspace
        {
            get
            {
                var view = Scene?.GameView;
                return view == null ? CCRect.Zero : new CCRect(0, 0, view.DesignResolution.Width, view.DesignResolution.Height);
            }
        }

        #endregion

        #region tree

        public void AddChild(CCNode child) => AddChild(child, child.ZOrder);

        public void AddChild(CCNode child, int zOrder)
        {
            // A node already placed elsewhere moves here.
            child.Parent?.RemoveChild(child, false);
            child.ZOrder = zOrder;
            child.Parent = this;
            lock (children) children.Add(child);
            if (Scene != null)
                child.SetScene(Scene);
            if (IsRunning)
                child.OnEnter();
        }

        public void RemoveChild(CCNode child, bool cleanup = true)
        {
            lock (children)
            {
                if (child.Parent != this || !children.Remove(child))
                    return;
            }
            if (child.IsRunning)
                child.OnExit();
            if (cleanup)
                child.Cleanup();
            child.Parent = null;
        }

        public void RemoveFromParent(bool cleanup = true) => Parent?.RemoveChild(this, cleanup);

        internal void SetScene(CCScene value)
        {
            if (scene == value)
                return;
            scene = value;
            AddedToScene();
            foreach (var child in Children)
                child.SetScene(value);
        }

        // Runs when the node joins a scene.
        protected virtual void AddedToScene()
        {
        }

        // Runs when the node's scene starts running (or the node joins a running parent).
        public virtual void OnEnter()
        {
            IsRunning = true;
            foreach (var child in Children)
                child.OnEnter();
        }

        public virtual void OnExit()
        {
            IsRunning = false;
            foreach (var child in Children)
                child.OnExit();
        }

        // Stops actions and scheduled work of the node and its children.
        void Cleanup()
        {
            StopAllActions();
            UnscheduleAll();
            foreach (var child in Children)
                child.Cleanup();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                Cleanup();
        }

        #endregion

        #region scheduling

        class Timer
        {
            public Action<float> Selector;
            public float Interval, Delay, Elapsed;
            public int Repeats; // 0: forever
            public bool Fired, Removed;
        }

        public void Schedule(Action<float> selector) => Schedule(selector, 0);

        public void Schedule(Action<float> selector, float interval) => AddTimer(selector, interval, 0, 0);

        public void ScheduleOnce(Action<float> selector, float delay) => AddTimer(selector, 0, delay, 1);

        void AddTimer(Action<float> selector, float interval, float delay, int repeats)
        {
            lock (timers) timers.Add(new Timer { Selector = selector, Interval = interval, Delay = delay, Repeats = repeats });
        }

        public void UnscheduleAll()
        {
            lock (timers)
            {
                timers.ForEach(t => t.Removed = true);
                timers.Clear();
            }
        }

        // One tick of this node's timers and actions (only while its scene runs).
        internal void Update(float dt)
        {
            Timer[] ts;
            lock (timers) ts = timers.ToArray();
            foreach (var t in ts)
            {
                if (t.Removed || !IsRunning)
                    continue;
                t.Elapsed += dt;
                var wait = t.Fired || t.Delay == 0 ? t.Interval : t.Delay; // an interval timer first fires one interval in
                if (wait > 0 && t.Elapsed < wait)
                    continue;
                var passed = t.Elapsed;
                t.Elapsed = 0;
                t.Fired = true;
                if (t.Repeats > 0 && --t.Repeats == 0)
                {
                    t.Removed = true;
                    lock (timers) timers.Remove(t);
                }
                t.Selector(passed);
            }

            CCActionState[] states;
            lock (actions) states = actions.ToArray();
            foreach (var s in states)
            {
                if (s.Stopped || !IsRunning)
                    continue;
                s.Step(dt);
                if (s.IsDone && !s.Stopped)
                {
                    lock (actions) actions.Remove(s);
                    s.Finish();
                }
            }
        }

        #endregion

        #region actions

        public CCActionState RunAction(CCAction action)
        {
            var state = action.StartAction(this);
            lock (actions) actions.Add(state);
            return state;
        }

        // Completes when the action ends; as in the engine, a stopped action's task never completes.
        public Task<CCActionState> RunActionAsync(CCAction action)
        {
            var state = action.StartAction(this);
            var task = state.Completion.Task;
            lock (actions) actions.Add(state);
            return task;
        }

        public CCActionState RepeatForever(params CCFiniteTimeAction[] actions) => RunAction(new CCRepeatForever(actions));

        public void StopAllActions()
        {
            CCActionState[] states;
            lock (actions)
            {
                states = actions.ToArray();
                actions.Clear();
            }
            foreach (var s in states)
                s.Stopped = true;
        }

        #endregion

        public void AddEventListener(CCEventListener listener, CCNode node)
        {
            // The listener is only kept in the node's own list, which TouchDispatcher reads on
            // each touch, whereas the engine registers it with its event dispatcher.
            lock (node.Listeners) node.Listeners.Add(listener);
        }

        // Drawing order: children below zero, the node, then the rest (a layer's colour goes first).
        internal void Visit(List<CCNode> into)
        {
            var list = Children;
            int i = 0;
            if (this is CCLayer)
                into.Add(this);
            for (; i < list.Count && list[i].ZOrder < 0; i++)
                list[i].Visit(into);
            if (!(this is CCLayer))
                into.Add(this);
            for (; i < list.Count; i++)
                list[i].Visit(into);
        }
    }

    public class CCRawList<T> : List<T>
    {
        public CCRawList(IEnumerable<T> items) : base(items)
        {
        }

        public T[] Elements => ToArray();
    }

    public class CCScene : CCNode
    {
        public CCScene(CCGameView gameView)
        {
            GameView = gameView;
            IgnoreAnchorPointForPosition = true;
            ContentSize = (CCSize)gameView.DesignResolution;
        }

        public CCScene(CCScene scene) : this(scene.GameView)
        {
        }

        public CCGameView GameView { get; }
        public override CCScene Scene => this;

        public void AddLayer(CCLayer layer)
        {
            AddChild(layer);
        }
    }

    public class CCLayer : CCNode
    {
        public CCLayer()
        {
            IgnoreAnchorPointForPosition = true;
            AnchorPoint = CCPoint.AnchorMiddle;
        }

        protected override void AddedToScene()
        {
            base.AddedToScene();
            if (ContentSize.Width == 0 && ContentSize.Height == 0)
                ContentSize = Scene.ContentSize;
        }
    }

    public class CCLayerColor : CCLayer
    {
        public CCLayerColor(CCColor4B? color = null)
        {
            var c = color ?? new CCColor4B(0, 0, 0, 0);
            Color = new CCColor3B(c.R, c.G, c.B);
            Opacity = c.A;
        }
    }

    public class CCDrawNode : CCNode
    {
        internal readonly List<(CCRect Rect, CCColor4B Color)> Rects = new List<(CCRect, CCColor4B)>();

        public void DrawRect(CCRect rect, CCColor4B fillColor)
        {
            // The rectangle is only recorded, not drawn as in the engine; CCGameView.Screen lists
            // just the first recorded rectangle of each draw node.
            Rects.Add((rect, fillColor));
        }
    }
}
