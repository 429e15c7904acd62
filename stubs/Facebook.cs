// Stand-in for the Facebook SDK (Facebook.Unity): Init calls back and marks it initialised;
// ActivateApp counts and logs.
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static int activations { get; private set; }

        internal static void Reset()
        {
            IsInitialized = false;
            activations = 0;
        }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => Debug.Log("Facebook: ActivateApp " + ++activations);
    }
}
