// Stand-in for UnityEngine.Animations (Unity can't be had here): the namespace, with its Axis flags.
using System;

namespace UnityEngine.Animations
{
    [Flags]
    public enum Axis
    {
        None = 0,
        X = 1,
        Y = 2,
        Z = 4
    }
}
