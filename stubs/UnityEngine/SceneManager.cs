// Stand-in for UnityEngine.SceneManagement: a scene is only a name. Loading one (Single mode) destroys the root
// GameObjects not kept with DontDestroyOnLoad, makes it the active scene and raises sceneLoaded. LoadScene
// takes effect on the next frame; LoadSceneAsync rises to 0.9 over a few frames, holds there while
// allowSceneActivation is false, then activates. Scene content is not built.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public partial struct Scene
    {
        internal string m_Name;

        public string name { get { return m_Name; } }
    }

    public static partial class SceneManager
    {
        static Scene s_Active;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        static SceneManager() { ResetState(); }

        static void ResetState()
        {
            s_Active = NewScene(string.Empty);
        }

        static Scene NewScene(string name) { return new Scene { m_Name = name }; }

        public static Scene GetActiveScene() { return s_Active; }

        // Loads on the next frame, as the engine does.
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation.Start(new SceneLoad(sceneName, mode, false));
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            SceneLoad op = new SceneLoad(sceneName, mode, true);
            AsyncOperation.Start(op);
            return op;
        }

        // Single mode: the old scene goes (with every root not kept by DontDestroyOnLoad), then the new one is
        // active; either mode announces it.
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
                s_Active = scene;
                Time.MarkLevelLoaded();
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
