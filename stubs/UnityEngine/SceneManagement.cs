// Stand-in for UnityEngine.SceneManagement: scenes are not written, so loading one switches the active
// scene's name, removes what is not kept by DontDestroyOnLoad, and raises sceneLoaded.
using System;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "Main" };
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            // As in Unity, the switch happens at the start of the next frame.
            var op = LoadSceneAsync(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            int frame = StandIn.Player.FrameCount;
            var op = new AsyncOperation { ready = () => StandIn.Player.FrameCount > frame };
            op.onDone = () => Switch(sceneName, mode);
            StandIn.Player.Pending.Add(op);
            return op;
        }

        static void Switch(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single) StandIn.Player.ClearScene();
            active = new Scene { name = sceneName };
            Debug.Log("[scene] " + sceneName);
            sceneLoaded?.Invoke(active, mode);
        }

        /// <summary>The stand-in's own: the scene the player starts in.</summary>
        public static void SetStartScene(string sceneName) => active = new Scene { name = sceneName };
        internal static void Reset() { active = new Scene { name = "Main" }; sceneLoaded = null; }
    }
}
