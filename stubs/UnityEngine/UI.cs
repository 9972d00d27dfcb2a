// Stand-in for the Unity engine (not Unity's code): scene management, UI, events and the event
// system. Scenes are built by the host's code, as the editor's scene files would be.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex;

        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }

        /// <summary>The roots of the loaded scene, with those kept from earlier scenes.</summary>
        public GameObject[] GetRootGameObjects() { return Player.objects.Where(go => go.transform.parent == null).ToArray(); }
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> buildList = new List<(string, Action)>();
        static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        static Scene active = new Scene { buildIndex = -1 };
        static int pending = -1;

        /// <summary>Adds a scene to the build list; its build index is its place in the list.</summary>
        public static void AddToBuild(string name, Action build) { buildList.Add((name, build)); }

        internal static void Reset()
        {
            buildList.Clear();
            loading.Clear();
            active = new Scene { buildIndex = -1 };
            pending = -1;
        }

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(int sceneBuildIndex) { pending = sceneBuildIndex; }

        public static void LoadScene(string sceneName) { LoadScene(IndexOf(sceneName)); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation { sceneIndex = IndexOf(sceneName) };
            loading.Add(operation);
            return operation;
        }

        static int IndexOf(string sceneName) { return buildList.FindIndex(s => s.name == sceneName); }

        /// <summary>The end of a frame: a scene asked for is loaded in place of the active one; true if one was.</summary>
        internal static bool LoadPending()
        {
            AsyncOperation ready = loading.FirstOrDefault(o => o.allowSceneActivation);
            if (ready != null)
            {
                loading.Remove(ready);
                pending = ready.sceneIndex;
            }
            if (pending < 0) return false;
            int index = pending;
            pending = -1;
            foreach (GameObject go in Player.objects.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad) Player.Remove(go);
            loading.Clear();
            active = new Scene { buildIndex = index, name = buildList[index].name };
            Time.timeSinceLevelLoad = 0;
            Player.Build(buildList[index].build);
            return true;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }

        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { calls.Add(call); }

        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        bool on = true;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        /// <summary>A change calls the listeners, as the engine's toggle does.</summary>
        public bool isOn
        {
            get { return on; }
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public class CanvasScaler : Behaviour { }
}
