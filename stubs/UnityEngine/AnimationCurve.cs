// Part of the Unity engine stand-in: UnityEngine.AnimationCurve (evaluated linearly between its keys,
// clamped outside them), Keyframe and the WrapMode enum.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Clamp = 1, Loop = 2, PingPong = 4 }

    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        readonly List<Keyframe> list = new List<Keyframe>();

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get => list.ToArray();
            set { list.Clear(); foreach (Keyframe k in value) AddKey(k); }
        }

        public int AddKey(Keyframe key)
        {
            int i = list.FindIndex(k => k.time >= key.time);
            if (i >= 0 && list[i].time == key.time) return -1;
            if (i < 0) i = list.Count;
            list.Insert(i, key);
            return i;
        }

        public float Evaluate(float time)
        {
            if (list.Count == 0) return 0f;
            if (time <= list[0].time) return list[0].value;
            for (int i = 1; i < list.Count; i++)
                if (time <= list[i].time)
                {
                    Keyframe a = list[i - 1], b = list[i];
                    // The value changes in a straight line between keys, whereas Unity
                    // interpolates cubically by each key's tangents, so only curves built by
                    // Linear give the same values as Unity.
                    return Mathf.LerpUnclamped(a.value, b.value, (time - a.time) / (b.time - a.time));
                }
            return list[list.Count - 1].value;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
    }
}
