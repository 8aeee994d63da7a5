// Stand-in for the game engine's UI, scene manager and navigation modules (UnityEngine.UI,
// UnityEngine.SceneManagement, UnityEngine.AI). UI types hold values only.
using System;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1f;

        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1, 1);
        public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = string.Empty;
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Scrollbar : Behaviour
    {
        public float value { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.RequestScene(sceneBuildIndex, null);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return Engine.RequestScene(sceneBuildIndex, new AsyncOperation());
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Moves straight toward its destination while enabled; there is no path-finding.</summary>
    public class NavMeshAgent : Behaviour
    {
        bool hasDestination;

        // Host-facing: the speed it moves at and where it is going.
        public float speed { get; set; } = 3.5f;
        public Vector3 destination { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
            return true;
        }

        internal void Move(float deltaTime)
        {
            if (!hasDestination)
            {
                return;
            }
            var to = destination - transform.position;
            float distance = to.N.Length();
            transform.position = distance <= speed * deltaTime ? destination : transform.position + to * (speed * deltaTime / distance);
        }
    }
}
