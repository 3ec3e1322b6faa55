// The stand-in for the Unity engine: its scene manager and UI.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene-making methods that the host registers, by build index.
        public static Action[] scenes;
        internal static int next = -1;
        /// <summary>
        /// An index not in scenes throws later in PlayerLoop.Step; Unity only logs an error.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => next = sceneBuildIndex;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour { public Events.UnityEvent onClick = new(); }
    public class Text : MonoBehaviour { public string text = ""; }
}
