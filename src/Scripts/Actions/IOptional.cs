/*
 * Declares an internal contract whose single member returns a Type.
 */
using System;
using UnityEngine;

namespace Renlavex.Actions
{
    internal interface IOptional
    {
        Type Get();
    }

}
