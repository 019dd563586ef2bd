/*
 * Contract for holders of position slots of type T accepting entities E.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Entities
{
    public interface IOccupiable<T, E> where T : OccupiedPosition<E> where E:Entity
    {
        List<T> Positions { get; }
        T GetPosition(Transform transform);
    }

}
