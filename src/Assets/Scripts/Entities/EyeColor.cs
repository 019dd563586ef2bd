/*
 * Colours every listed eye renderer with the RGB value of a named eye colour; an empty list
 * changes nothing.
 */
using Renlavex.Actions;
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Entities
{
    /// <summary>
    /// Colours a character's eyes.
    /// </summary>
    public class EyeColor : MonoBehaviour
    {
        public List<Renderer> eyes = new List<Renderer>();

        public void Set(SetEyeColor.EyeColors colorName)
        {
            foreach (var renderer in eyes)
            {
                // Reading material gives the renderer its own material instance.
                renderer.material.color = SetEyeColor.GetColor(colorName);
            }
        }
    }
}
