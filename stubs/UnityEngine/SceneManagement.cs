// Stand-in for the Unity engine's scene manager, not the engine: scenes are built by builders
// that the host registers under their names, since engine scene files aren't written here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static Scene active;
        static string next;

        public static Scene GetActiveScene() => active;
        public static void Register(string sceneName, Action build) => builders[sceneName] = build;
        public static void LoadScene(string sceneName) => next = sceneName;

        // Runs after the frame's updates.
        internal static void LoadNext()
        {
            if (next == null) return;
            Engine.objects.Where(o => !o.kept).ToList().ForEach(Object.Destroy);
            active = new Scene { name = next };
            next = null;
            builders[active.name]();
            foreach (var o in Engine.objects.Where(o => o.activeSelf).ToArray()) Engine.Wake(o);
        }
    }
}
