// Stand-in for Unity's scene management (UnityEngine.SceneManagement). It is not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The host registers here the builder of each scene by build index.
        /// </summary>
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static int? pending;

        /// <summary>
        /// The scene is loaded at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        /// <summary>
        /// Unloads every object but those kept by DontDestroyOnLoad, builds the scene, then wakes
        /// its active objects.
        /// </summary>
        internal static bool LoadPending()
        {
            if (pending is not int index)
            {
                return false;
            }
            pending = null;
            Engine.objects.Where(o => !o.kept).ToList().ForEach(Engine.Kill);
            List<GameObject> kept = Engine.objects.ToList();
            Engine.loading = true;
            scenes[index]();
            Engine.loading = false;
            Engine.objects.Except(kept).Where(o => o.active).ToList().ForEach(o => o.Wake());
            return true;
        }
    }
}
