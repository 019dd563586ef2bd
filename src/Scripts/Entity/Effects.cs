/*
 * Enumerates effect kinds, from hearts and death to flames, poison and blood, numbered implicitly
 * from zero in declaration order.
 */
using UnityEngine;

namespace Assets.Scripts.Entities
{
    public enum Effects
    {
        heartbroken,
        heart,
        death,
        poof,
        diamond,
        explosion,
        aura,
        resurrection,
        skulls,
        magic,
        brew,
        force,
        flame,
        campfire,
        blackflame,
        spiralflame,
        wildfire,
        smallwildfire,
        poison,
        blood
    }
}
