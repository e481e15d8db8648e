// Part of the engine stand-in: UnityEngine.Component, Behaviour and MonoBehaviour
// (enabled state, coroutines, Invoke by method name).
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.tr;
        internal override string GetName() => go.name;
        internal override void SetName(string value) => go.name = value;

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(System.Type type) => go.GetComponent(type);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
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

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);
        /// <summary>
        /// Here a repeatRate of 0 is accepted, and Invoke passes exactly that, whereas Unity's
        /// InvokeRepeating throws for a rate of 0.00001 or less.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Runtime.invokes.Add(new Runtime.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        public void StopCoroutine(IEnumerator routine) => Runtime.StopCoroutines(c => c.owner == this && c.routine == routine);
        public void StopCoroutine(Coroutine routine) => Runtime.StopCoroutines(c => c == routine);
        public void CancelInvoke(string methodName) => Runtime.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
    }
}
