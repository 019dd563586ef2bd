/*
 * Drives a character's look: facial expressions through blend-shape weights, outfits and hair
 * styles by switching serialized groups of GameObjects on and off, and hair and eye colour.
 * Expression changes run as coroutines that step weights up and down over several frames, and a
 * new request stops any transition still running. Outfit and hair state depend on each other:
 * changing the outfit reapplies the current hair style, which checks the active outfit's name to
 * decide whether hair may show. Each hair change then reapplies the stored hair colour to the hair
 * objects now visible.
 */
using Renlavex.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Renlavex.Entities
{
    [Serializable]
    public class Customization : MonoBehaviour
    {
        /* ==================== public ==================== */

        [Serializable]
        public class HairGroup
        {
            /// <summary>
            /// Inspector label; the constructor below fills it from the enum's default value,
            /// because style is unset when it runs.
            /// </summary>
            public string name;
            public HairStyles style;
            public GameObject hair;
            /// <summary>
            /// Beard or moustache objects switched on together with this style; they may be empty.
            /// </summary>
            public List<GameObject> facialHair = new List<GameObject>();

            public HairGroup()
            {
                // Runs before serialized values are applied, so it reads the enum's default
                // member.
                name = style.ToString();
            }

            public bool hasFacialHair => facialHair.Count > 0;
        }

        [Serializable]
        public class OutfitGroup
        {
            public string name;
            public Outfits outfit;
            public List<GameObject> gameObjects;
        }

        public enum Expressions
        {
            ANGRY, DISGUSTED, SCARED, HAPPY, SAD, ASLEEP, SURPRISED, NEUTRAL
        }

        /// <summary>
        /// Runs in the editor, so the EyeColor reference is cached from this GameObject whenever
        /// the component is changed in the inspector.
        /// </summary>
        private void OnValidate()
        {
            eyeColor = GetComponent<EyeColor>();
        }

        /************************************************************ EYE EXPRESSION */

        internal void Set(string expression)
        {
            // Re-requesting the current expression is ignored so a finished transition is not
            // restarted.
            if (expression == activeEx.ToString())
            {
                return;
            }

            // Stops a half-finished transition; the fade step in UpdateBlendshapes then clears any
            // weights it left behind.
            StopAllCoroutines();

            StartCoroutine(UpdateBlendshapes(expression));
        }

        /// <summary>
        /// Blend-shape indexes are taken straight from the Expressions ordinals, so every renderer
        /// in blendshapeObjects must order its shapes ANGRY, DISGUSTED, SCARED, HAPPY, SAD, ASLEEP,
        /// SURPRISED. Enum.Parse is case sensitive and throws on a name that is not a member.
        /// </summary>
        IEnumerator UpdateBlendshapes(string expression)
        {
            // Blend-shape weights run from 0 to 100.
            int max = 100;
            Expressions previousEx = activeEx;
            activeEx = (Expressions)Enum.Parse(typeof(Expressions), expression);

            // value rises 0 to 100 and value2 falls 100 to 0 in steps of 5, so both conditions
            // stay true for the same 21 steps and the transition ends with value at 100 and value2
            // at 0.
            for (float value = 0, value2 = max; value <= max || value2 >= 0; value += 5, value2 -= 5)
            {
                int activeExId = (int)Enum.Parse(typeof(Expressions), expression);
                // SAD's shape is added at half strength to SCARED, so it has its own index here.
                int faceId = (int)Expressions.SAD;

                foreach (var obj in blendshapeObjects)
                {
                    var renderer = obj.GetComponent<SkinnedMeshRenderer>();

                    // set new expression
                    if (expression != Expressions.NEUTRAL.ToString())
                    {
                        renderer.SetBlendShapeWeight(activeExId, value);

                        if (expression == Expressions.SCARED.ToString())
                        {
                            // For SCARED the SAD shape ends at 100 / 2 = 50.
                            renderer.SetBlendShapeWeight(faceId, value / 2);
                        }
                    }

                    // unset the previous expression, and what a stopped transition left
                    foreach (Expressions other in Enum.GetValues(typeof(Expressions)))
                    {
                        // Every other shape is capped at value2, which falls to 0. A shape already
                        // below the cap is left as it is and is never raised. SAD is left out
                        // while SCARED is being applied.
                        if (other != Expressions.NEUTRAL && (int)other != activeExId && !((int)other == faceId && expression == Expressions.SCARED.ToString()))
                        {
                            renderer.SetBlendShapeWeight((int)other, Mathf.Min(value2, renderer.GetBlendShapeWeight((int)other)));
                        }
                    }

                    // After SCARED, the SAD shape it added is lowered by 5 a step, not below 0,
                    // unless SAD is the new expression and is being raised anyway.
                    if (previousEx == Expressions.SCARED)
                    {
                        if (expression != Expressions.SAD.ToString())
                        {
                            renderer.SetBlendShapeWeight(faceId, Mathf.Max(0, renderer.GetBlendShapeWeight(faceId) - 5));
                        }
                    }
                }

                // Short real-time pause between steps, so timeScale does not slow the transition.
                yield return new WaitForSecondsRealtime(0.001f);
            }
        }

        /// <summary>
        /// Walks every blend shape on each renderer: the target shape rises to value, SAD is set to
        /// half for SCARED, and any other shape loses 5 a step, floored at 0. The loop stops at
        /// value 95.
        /// </summary>
        IEnumerator UpdateBlendshapes2(string expression)
        {
            int max = 100;

            for (float value = 0; value < max; value += 5)
            {
                foreach (var obj in blendshapeObjects)
                {
                    var renderer = obj.GetComponent<SkinnedMeshRenderer>();
                    int activeEx = (int)Enum.Parse(typeof(Expressions), expression);
                    int faceId = (int)Expressions.SAD;

                    for (int i = 0; i < renderer.sharedMesh.blendShapeCount; i++)
                    {
                        // set new expression
                        if (i == activeEx)
                        {
                            if (expression != Expressions.NEUTRAL.ToString())
                            {
                                renderer.SetBlendShapeWeight(i, value);
                        
                                continue;
                            }
                        }

                        if (i == faceId)
                        {
                            if (expression == Expressions.SCARED.ToString())
                            {
                                renderer.SetBlendShapeWeight(i, value / 2);
                        
                                continue;
                            }
                        }
                    
                        // unset active expression
                        renderer.SetBlendShapeWeight(i, Mathf.Max(0, renderer.GetBlendShapeWeight(i) - 5));
                    }
                }

                yield return new WaitForSecondsRealtime(0.001f);
            }
        }

        /// <summary>
        /// Sets every blend shape on each renderer to the same weight, starting at 100 and dropping
        /// by 2 after each end of frame, giving 50 steps. The last weight written is 2, because the
        /// loop ends once value reaches 0.
        /// </summary>
        IEnumerator ResetBlendshapes()
        {
            int max = 100;
            
            for (var value = (float)max; value > 0;)
            {
                foreach (var obj in blendshapeObjects)
                {
                    var renderer = obj.GetComponent<SkinnedMeshRenderer>();

                    for (int i = 0; i < renderer.sharedMesh.blendShapeCount; i++)
                    {
                        // unset active landmark
                        renderer.SetBlendShapeWeight(i, value);
                    }
                }

                yield return new WaitForEndOfFrame();

                value -= 2;
            }
        }
        
        /************************************************************ OUTFIT */

        internal bool OutfitExists(string outfit)
        {
            // Exact, case-sensitive comparison with the enum name.
            return outfits.Any(z => z.outfit.ToString().Equals(outfit));
        }

        /************************************************************ HAIR */

        internal bool HairStyleExists(string hairStyle)
        {
            return hairStyles.Any(z => z.style.ToString().Equals(hairStyle));
        }

        /// <summary>
        /// First throws if no OutfitGroup has this outfit. The current hair style is reapplied at
        /// the end so the new outfit's hair rules apply.
        /// </summary>
        public void Set(Outfits name)
        {
            // deactive current
            Hide(activeOutfit);

            // apply outfit
            foreach (var outfit in outfits.First(z => z.outfit.Equals(name)).gameObjects)
            {
                outfit.SetActive(true);
            }

            activeOutfit = name;

            Set(activeHairStyle);
        }

        public void Set(HairStyles name)
        {
            // First throws if no HairGroup has this style.
            var style = hairStyles.First(z => z.style.Equals(name));
            var nohairInducingOutfits = new List<string> { "priest", "warlock", "witch" };
            var noHairOutfits = new List<string> { "bandit", "heavyarmour" };

            // Under these outfits all hair is hidden but the requested style is still recorded, so
            // a later outfit change shows it through Set(activeHairStyle).
            if (noHairOutfits.Contains(activeOutfit.ToString().ToLower()))
            {
                Hide(activeHairStyle);
                HideFacialHair();
                activeHairStyle = name;

                return;
            }
        
            // turn off current
            if (!style.style.Equals(HairStyles.SHAVED))
            {
                if (style.hair || style.style.Equals(HairStyles.BALD))
                {
                    Hide(activeHairStyle);
                }
            }

            // Facial hair is cleared for styles that bring their own and for SHAVED. BALD keeps
            // the current facial hair.
            if (!style.style.Equals(HairStyles.BALD))
            {
                if (style.hasFacialHair || style.style.Equals(HairStyles.SHAVED))
                {
                    HideFacialHair();
                }
            }

            // These outfits keep head hair off; the previous hair object was already hidden above.
            if (style.hair && !nohairInducingOutfits.Contains(activeOutfit.ToString().ToLower()))
            {
                activeHairObject = style.hair;
                style.hair.SetActive(true);
            }

            foreach (var hair in style.facialHair)
            {
                // Recorded so HideFacialHair and SetColor can reach these objects later.
                activeFacialHair.Add(hair);
                hair.SetActive(true);
            }

            // apply color
            var color = Actions.SetHairColor.GetColor(activeColor);

            // Reapplies the stored colour so newly shown hair matches the old.
            SetColor(color, activeColor);

            activeHairStyle = name;
        }

        private void Hide(HairStyles hairStyle)
        {
            // Always hides the tracked hair object; the style argument is not read.
            var hair = activeHairObject;

            if (hair)
            {
                hair.SetActive(false);
            }
        }

        private void Hide(Outfits outfit)
        {
            // FirstOrDefault lets an outfit with no group, such as the initial NAKED, hide nothing
            // and not throw.
            var current = outfits.FirstOrDefault(z => z.outfit.Equals(outfit));

            if (current != null)
            {
                foreach (var gameObject in current.gameObjects)
                {
                    gameObject.SetActive(false);
                }
            }
        }

        // hide all facial hair
        public void HideFacialHair()
        {
            foreach (var hair in activeFacialHair)
            {
                hair.SetActive(false);
            }

            activeFacialHair.Clear();
        }

        public void SetColor(Color color, Actions.SetHairColor.HairColors colorName)
        {
            activeColor = colorName;

            // Takes a copy so the hair object can be added without changing activeFacialHair.
            var current = new List<GameObject>(activeFacialHair);

            if (activeHairObject)
            {
                current.Add(activeHairObject);
            }

            foreach (var obj in current)
            {
                var renderer = obj.GetComponent<Renderer>();
                // Each object gets its own copy of its first material, so tinting one object does
                // not change others that share the asset.
                var mat = new Material(renderer.materials[0]);

                mat.color = color;
                renderer.material = mat;
            }
        }

        public void SetColor(Actions.SetEyeColor.EyeColors colorName)
        {
            eyeColor.Set(colorName);
        }

        /* ==================== private ==================== */

        [SerializeField] private List<GameObject> activeFacialHair = new List<GameObject>();
        // active hair style
        [Header("Active Groups"), SerializeField] private HairStyles activeHairStyle;
        /// <summary>
        /// The single head-hair object that Hide(HairStyles) switches off; it is set only when hair
        /// is actually shown.
        /// </summary>
        [SerializeField] private GameObject activeHairObject;
        [SerializeField] private Outfits activeOutfit = Outfits.NAKED;
        [SerializeField] private Actions.SetHairColor.HairColors activeColor = Actions.SetHairColor.HairColors.BLACK;
        [SerializeField] private Expressions activeEx = Expressions.NEUTRAL;

        [SerializeField] private List<HairGroup> hairStyles = new List<HairGroup>();// list of hair styles
        [SerializeField] private List<OutfitGroup> outfits = new List<OutfitGroup>();

        [Header("Mappings"), Space(10)]
        [SerializeField] private EyeColor eyeColor;

        /// <summary>
        /// Each object needs a SkinnedMeshRenderer whose shapes follow the Expressions order.
        /// </summary>
        [SerializeField] private List<GameObject> blendshapeObjects = new List<GameObject>();
    }
}
