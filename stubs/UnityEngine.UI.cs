// Stand-in for UnityEngine.UI, UnityEngine.Events, UnityEngine.SceneManagement and the
// HorizontalScrollSnap carousel of UnityEngine.UI.Extensions: only what the game calls.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ToList().ForEach(l => l());
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
        public Image image => GetComponent<Image>();
    }
}

namespace UnityEngine.UI.Extensions
{
    // A carousel: its screens are the children of content; showing screen i moves content so
    // that screen stands where the carousel is.
    public class HorizontalScrollSnap : MonoBehaviour
    {
        static HorizontalScrollSnap inst;
        public Transform content;
        public int CurrentPage { get; private set; }

        public static HorizontalScrollSnap Inst()
        {
            return inst;
        }

        void Awake()
        {
            inst = this;
        }

        public void SetScreen(int screen)
        {
            CurrentPage = screen;
            content.localPosition = new Vector3(-content.children[screen].localPosition.x, content.localPosition.y);
        }

        public void NextScreen()
        {
            if (CurrentPage < content.childCount - 1)
            {
                SetScreen(CurrentPage + 1);
            }
        }
    }
}
