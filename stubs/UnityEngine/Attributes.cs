// Part of the Unity engine stand-in: UnityEngine's [SerializeField] attribute; it marks the fields the
// engine copies and fills on placeholders.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
