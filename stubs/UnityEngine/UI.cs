// Stand-in for the Unity engine's UI, events and scene namespaces (not to be had here). UI
// graphics hold their values; the EventSystems and SocialPlatforms namespaces are there only for
// the scripts' using lines.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> mListeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => mListeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in mListeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame the scene is destroyed and built again.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.miPendingScene = sceneBuildIndex;
    }
}

namespace UnityEngine.EventSystems { }
namespace UnityEngine.SocialPlatforms { }
