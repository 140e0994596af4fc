// Stands in for CocosSharp: the director; the last pushed scene runs from the next tick on.
namespace CocosSharp
{
    public class CCDirector
    {
        CCScene next;

        public CCScene RunningScene { get; private set; }

        public void RunWithScene(CCScene scene) => PushScene(scene);

        public void PushScene(CCScene scene)
        {
            next = scene;
        }

        // Called by the view's tick: the old scene stops, the new one starts.
        internal void SwitchScene()
        {
            var scene = next;
            if (scene == null)
                return;
            next = null;
            RunningScene?.OnExit();
            RunningScene = scene;
            scene.OnEnter();
        }
    }
}
