// Stand-in for UnityEngine.SceneManagement: a scene is only a name. Loading one (Single mode) destroys the root
// GameObjects not kept with DontDestroyOnLoad, makes it the active scene and raises sceneLoaded. LoadScene
// takes effect on the next frame; LoadSceneAsync rises to 0.9 over a few frames, holds there while
// allowSceneActivation is false, then activates. Scene content is not built.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public partial struct Scene : IEquatable<Scene>
    {
        internal int m_Handle;
        internal string m_Name;

        public int handle { get { return m_Handle; } }
        public string name { get { return m_Name; } }
        public string path { get { return m_Name != null ? "Assets/Scenes/" + m_Name + ".unity" : null; } }
        public int buildIndex { get { return -1; } }
        public bool isLoaded { get { return m_Handle != 0 && SceneManager.IsLoaded(m_Handle); } }
        public int rootCount { get { return isLoaded ? GetRootGameObjects().Length : 0; } }

        public bool IsValid() { return m_Handle != 0; }

        // Every loaded scene shares the one object registry: the live roots, for the active scene only.
        public GameObject[] GetRootGameObjects()
        {
            if (!isLoaded || m_Handle != SceneManager.GetActiveScene().m_Handle) return new GameObject[0];
            return GameObject.GetRootObjects().ToArray();
        }

        public bool Equals(Scene other) { return m_Handle == other.m_Handle; }
        public override bool Equals(object other) { return other is Scene && Equals((Scene)other); }
        public override int GetHashCode() { return m_Handle; }
        public static bool operator ==(Scene a, Scene b) { return a.m_Handle == b.m_Handle; }
        public static bool operator !=(Scene a, Scene b) { return a.m_Handle != b.m_Handle; }
    }

    public static partial class SceneManager
    {
        static readonly List<Scene> s_Loaded = new List<Scene>();
        static Scene s_Active;
        static int s_NextHandle;
        static bool s_Hooked;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        static SceneManager() { ResetState(); }

        static void ResetState()
        {
            s_Loaded.Clear();
            s_NextHandle = 0;
            s_Active = NewScene(string.Empty);
            s_Loaded.Add(s_Active);
        }

        static Scene NewScene(string name) { return new Scene { m_Handle = ++s_NextHandle, m_Name = name }; }

        internal static bool IsLoaded(int handle)
        {
            foreach (Scene s in s_Loaded) if (s.m_Handle == handle) return true;
            return false;
        }

        public static int sceneCount { get { return s_Loaded.Count; } }

        public static Scene GetActiveScene() { return s_Active; }

        public static Scene GetSceneAt(int index) { return s_Loaded[index]; }

        public static Scene GetSceneByName(string name)
        {
            foreach (Scene s in s_Loaded) if (s.m_Name == name) return s;
            return default(Scene);
        }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            Scene old = s_Active;
            s_Active = scene;
            if (old != scene && activeSceneChanged != null) activeSceneChanged(old, scene);
            return true;
        }

        // Loads on the next frame, as the engine does.
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Hook();
            AsyncOperation.Start(new SceneLoad(sceneName, mode, false));
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            Hook();
            SceneLoad op = new SceneLoad(sceneName, mode, true);
            AsyncOperation.Start(op);
            return op;
        }

        static void Hook()
        {
            if (s_Hooked) return;
            s_Hooked = true;
            PlayerLoop.onReset += ResetState;
        }

        // Single mode: the old scenes go (with every root not kept by DontDestroyOnLoad), then the new one is
        // active and announced.
        internal static void Activate(string sceneName, LoadSceneMode mode)
        {
            Scene scene = NewScene(sceneName);
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in GameObject.GetRootObjects())
                {
                    if (go.m_DontDestroyOnLoad || go.m_Destroyed) continue;
                    try { go.DestroyNow(); }
                    catch (Exception e) { Debug.LogException(e); }
                }
                List<Scene> old = new List<Scene>(s_Loaded);
                s_Loaded.Clear();
                s_Loaded.Add(scene);
                foreach (Scene s in old)
                {
                    if (sceneUnloaded != null) Guard(() => sceneUnloaded(s));
                }
                Scene previous = s_Active;
                s_Active = scene;
                if (activeSceneChanged != null) Guard(() => activeSceneChanged(previous, scene));
                Time.MarkLevelLoaded();
            }
            else
            {
                s_Loaded.Add(scene);
            }
            UnityAction<Scene, LoadSceneMode> handler = sceneLoaded;
            if (handler != null) Guard(() => handler(scene, mode));
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        sealed class SceneLoad : AsyncOperation
        {
            const float ProgressPerFrame = 0.3f;
            readonly string m_SceneName;
            readonly LoadSceneMode m_Mode;
            readonly bool m_Async;

            public SceneLoad(string sceneName, LoadSceneMode mode, bool async)
            {
                m_SceneName = sceneName;
                m_Mode = mode;
                m_Async = async;
            }

            internal override bool sequential { get { return m_Async; } }

            internal override bool Step()
            {
                if (m_Async && m_Progress < 0.9f)
                {
                    m_Progress = Math.Min(0.9f, m_Progress + ProgressPerFrame);
                    return false;
                }
                if (m_Async && !allowSceneActivation) return false;
                Activate(m_SceneName, m_Mode);
                return true;
            }
        }
    }
}
