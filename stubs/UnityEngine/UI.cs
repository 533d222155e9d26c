// Stand-in for the Unity engine: the UI parts that src/ uses, which keep their values, and scene loading.
using System;

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text;
    }

    public class Slider : Behaviour {
        public float value;
    }

    public class Toggle : Behaviour {
    }

    public class CanvasScaler : Behaviour {
        public Vector2 referenceResolution;
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        /// <summary>Takes effect at the end of the frame. The name must have a builder, as a scene must be in the build settings.</summary>
        public static void LoadScene(string sceneName) {
            if (!Engine.scenes.ContainsKey(sceneName)) throw new ArgumentException("Scene '" + sceneName + "' has no builder");
            Engine.pendingScene = sceneName;
        }
    }
}
