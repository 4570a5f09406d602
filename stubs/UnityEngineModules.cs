// The stand-in's UnityEngine.UI and UnityEngine.SceneManagement: see UnityEngine.cs.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string value;

        public string text
        {
            get => value;
            // Setting text also prints it, unlike Unity.
            set => Console.WriteLine("[" + gameObject.name + "] " + (this.value = value));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.nextScene = sceneBuildIndex;
    }
}
