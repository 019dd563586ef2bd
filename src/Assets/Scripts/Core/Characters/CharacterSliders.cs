/*
 * Drives blend shape weights on every child SkinnedMeshRenderer from named sliders, using
 * keyframes loaded from a CSV of slider name, slider value, blend shape and blend value. Slot i in
 * values belongs to the i-th distinct slider name. Each frame, Update compares values with
 * previousValues and recomputes the weights of each slider whose slot changed. For each blend
 * shape linked to a slider, the weight is interpolated piecewise-linearly between that pair's
 * keyframes, sorted by slider value, and held at the end values outside their range.
 * PopulateValues has to fill the keyframes before any slider exists, and Refresh reapplies every
 * current value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Renlavex.Entities {
    [ExecuteInEditMode]
    public class CharacterSliders : MonoBehaviour {
        public string path = "Assets/Models/Characters/BlendSliders.csv";

        [Serializable]
        public class SliderBlendValue {
            public string sliderName;
            public float sliderValue;
            public string blendShape;
            public float blendValue;

            public SliderBlendValue(string sliderName, float sliderValue, string blendShape, float blendValue) {
                this.sliderName = sliderName;
                this.sliderValue = sliderValue;
                this.blendShape = blendShape;
                this.blendValue = blendValue;
            }

            /// <summary>
            /// Maps sliderValue to a 0..1 position between a and b, then lerps the blend values;
            /// for a=(0,0), b=(1,100) and slider 0.25, t=0.25 gives 25. Mathf.Lerp clamps t.
            /// </summary>
            public static float LerpBlendValue(SliderBlendValue a, SliderBlendValue b, float sliderValue) {
                var result = (sliderValue - a.sliderValue) / (b.sliderValue - a.sliderValue);
                return Mathf.Lerp(a.blendValue, b.blendValue, result);
            }
        }

        public List<SliderBlendValue> sliderBlendValues = new List<SliderBlendValue>();
        /// <summary>
        /// Only the first 100 sliders are polled by Update, and because previousValues starts at
        /// zero, a slot left at 0 is not applied until it changes or Refresh runs.
        /// </summary>
        public float[] values = new float[100];
        [HideInInspector] public float[] previousValues = new float[100];

        /// <summary>
        /// Rebuilt from the keyframes on every access; the position of a name in this sequence is
        /// its slot in values.
        /// </summary>
        public IEnumerable<string> sliders { get => sliderBlendValues.Select(keyframe => keyframe.sliderName).Distinct(); }

        void Update() {
            int count = sliders.Count();
            for (int i = 0; i < values.Length && i < count; i++) {
                if (values[i] != previousValues[i]) {
                    previousValues[i] = values[i];

                    CalculateAndSetBlendValues(sliders.ElementAt(i), values[i]);
                }
            }
        }

        public void CalculateAndSetBlendValues(string slider, float sliderValue) {
            var index = 0;
            for (int i = 0; i < sliders.Count(); i++) {
                if (sliders.ElementAt(i) == slider)
                    index = i;
            }
            // Writing the value back keeps values in step when the method is called from outside
            // Update.
            values[index] = sliderValue;

            foreach (var blendShape in sliderBlendValues.Where(keyFrame => keyFrame.sliderName == slider).Select(keyFrame => keyFrame.blendShape).Distinct()) {
                foreach (SkinnedMeshRenderer s in GetComponentsInChildren<SkinnedMeshRenderer>()) {
                    // Returns -1 when the mesh has no shape of exactly this name.
                    var bsi = s.sharedMesh.GetBlendShapeIndex(blendShape);

                    // Genesis 3 blend shapes are named with two underscores
                    // When they are, we need to search the string on the right hand side of the __
                    if (blendShape.Contains("__") && blendShape.Contains("Genesis3")) {
                        // PopulateValues turns dots into "__", so the last "__" segment is matched
                        // as a substring of each mesh shape name; the first match replaces the
                        // exact-name lookup.
                        var parts = blendShape.Split(new string[] { "__" }, StringSplitOptions.RemoveEmptyEntries);
                        var lastString = parts[parts.Length - 1];

                        for (int i = 0; i < s.sharedMesh.blendShapeCount; i++) {
                            if (s.sharedMesh.GetBlendShapeName(i).Contains(lastString)) {
                                bsi = i;
                                break;
                            }
                        }
                    }

                    if (bsi >= 0) {
                        // Keyframes for this slider and shape only, in ascending slider order, so
                        // neighbouring entries bound each interval.
                        var orderedData = sliderBlendValues.Where(keyFrame => (keyFrame.sliderName == slider) && (keyFrame.blendShape == blendShape)).OrderBy(keyFrame => keyFrame.sliderValue).ToArray();

                        var bv = 0.0f;
                        // With keys (0,0),(0.5,40),(1,100): slider 0.75 falls in [0.5,1] at t=0.5
                        // and gives 70; slider -1 takes the first branch and gives 0; slider 2
                        // reaches the last key and gives 100.
                        for (int i = 0; i < orderedData.Length; i++) {
                            if (i + 1 >= orderedData.Length) {
                                bv = orderedData[i].blendValue;
                            } else {
                                if (i == 0 && sliderValue <= orderedData[i].sliderValue) {
                                    bv = orderedData[i].blendValue;
                                    break;
                                }

                                if (orderedData[i].sliderValue <= sliderValue && sliderValue <= orderedData[i + 1].sliderValue) {
                                    bv = SliderBlendValue.LerpBlendValue(orderedData[i], orderedData[i + 1], sliderValue);
                                    break;
                                }
                            }
                        }

                        // Applied to every child renderer that has the shape, so meshes sharing
                        // shape names move together.
                        s.SetBlendShapeWeight(bsi, bv);
                    }
                }
            }
        }

        public void PopulateValues() {
            sliderBlendValues.Clear();
            foreach(var line in File.ReadAllLines(path)) {
                // Any line identical to the first line, the header, is skipped.
                if (line == File.ReadAllLines(path)[0])
                    continue;

                // Each row needs at least four comma-separated columns; invariant culture makes
                // '.' the decimal separator, and a malformed number makes Convert.ToSingle throw.
                var parts = line.Split(new char[] { ',' });
                var sn = parts[0];
                var sv = Convert.ToSingle(parts[1], CultureInfo.InvariantCulture);
                var bs = parts[2].Replace(".", "__");
                var bv = Convert.ToSingle(parts[3], CultureInfo.InvariantCulture);

                sliderBlendValues.Add(new SliderBlendValue(sn, sv, bs, bv));
            }
        }

        public void Refresh() {
            for (int i = 0; i < sliders.Count(); i++) {
                // Needs values to have a slot for each slider.
                CalculateAndSetBlendValues(sliders.ElementAt(i), values[i]);  
            }
        }
    }
}
