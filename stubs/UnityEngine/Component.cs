// Part of the engine stand-in: UnityEngine.Component, Behaviour and MonoBehaviour
// (enabled state, coroutines, Invoke by method name).
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.tr;
        public string tag { get => go.tag; set => go.tag = value; }
        internal override string GetName() => go.name;
        internal override void SetName(string value) => go.name = value;
        public bool CompareTag(string tag) => go.tag == tag;

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(System.Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awoken, live, started;
        public bool enabled
        {
            get => on;
            set { if (on != value) { on = value; Runtime.Refresh(this); } }
        }
        public bool isActiveAndEnabled => on && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Runtime.Start(this, routine);
        }
        public void StopCoroutine(IEnumerator routine) => Runtime.StopCoroutines(c => c.owner == this && c.routine == routine);
        public void StopCoroutine(Coroutine routine) => Runtime.StopCoroutines(c => c == routine);
        public void StopAllCoroutines() => Runtime.StopCoroutines(c => c.owner == this);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Runtime.invokes.Add(new Runtime.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        public void CancelInvoke() => Runtime.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string methodName) => Runtime.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        public bool IsInvoking(string methodName) => Runtime.invokes.Any(i => i.owner == this && i.method == methodName);

        public static void print(object message) => Debug.Log(message);
    }
}
