using System;
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using Renlavex.Actions.Basic;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.UI;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace Renlavex.Example
{
    /// <summary>
    /// Blank placeholders for the art that the scenes and prefabs share.
    /// </summary>
    static class Art
    {
        public static readonly Material standard = Build.Material("Standard");
        public static readonly Material daySky = Build.Material("DaySky");
        public static readonly Material nightSky = Build.Material("NightSky");
        public static readonly Material dayForest = Build.Material("DayForest");
        public static readonly Material nightForest = Build.Material("NightForest");
    }

    /// <summary>
    /// The prefabs, built in code as Unity's prefab files would hold them: the place, the eight bodies of CreateCharacter,
    /// the items, the projectiles and the UI parts.
    /// </summary>
    static class Prefabs
    {
        /// <summary>
        /// Builds every prefab (each an asset) for the PrefabManager's list.
        /// </summary>
        public static List<GameObject> Build()
        {
            // the characters' animations, and the callback that tells CharacterAnimation of their ends
            RuntimeAnimatorController controller = Controller(Enum.GetNames(typeof(Character.Animations)).Where(z => z != Character.Animations.None.ToString()));
            controller.AddStateMachineBehaviour<AnimationCallback>();

            return new List<GameObject>
            {
                Host.Prefab("Tavern", Tavern),

                Body("Female16", true, 1.6f, controller),
                Body("Male16", false, 1.7f, controller),
                Body("Female25", true, 1.7f, controller),
                Body("Male25", false, 1.8f, controller),
                Body("Female40", true, 1.7f, controller),
                Body("Male40", false, 1.8f, controller),
                Body("Female70", true, 1.6f, controller),
                Body("Male70", false, 1.7f, controller),

                CreateItem("Cup", new Vector3(0.1f, 0.15f, 0.1f)),
                CreateItem("Apple", new Vector3(0.1f, 0.1f, 0.1f)),

                Host.Prefab(Projectile.Projectiles.Fireball.ToString(), Fireball),
                Host.Prefab(Projectile.Projectiles.Fireball1.ToString(), Fireball),

                Host.Prefab("Line", root => root.AddComponent<RectTransform>()),
                Host.Prefab("Label", root =>
                {
                    root.AddComponent<RectTransform>();
                    root.AddComponent<Text>();
                }),
                Host.Prefab("ListButton", IconButton),
                Host.Prefab(nameof(RadialMenuButton), IconButton),
                Host.Prefab("ClickParticle", root => { })
            };
        }

        // an animator's controller: a clip of a second for each state, named after it
        static RuntimeAnimatorController Controller(IEnumerable<string> states)
        {
            RuntimeAnimatorController controller = new RuntimeAnimatorController();
            controller.animationClips = states.Select(z => new AnimationClip { name = z, length = 1f }).ToArray();
            return controller;
        }

        /* ==================== place ==================== */

        // a place: its spawn, camera, day and night, the floor, a spot, a chair, a bed, a table and a door that opens
        static void Tavern(GameObject root)
        {
            Place place = root.AddComponent<Place>();
            place.Camera = root.Child("Camera", typeof(CinemachineVirtualCamera)).At(0, 4, -8).GetComponent<CinemachineVirtualCamera>();

            root.Child("Spawn");
            root.Child("DayTime");
            root.Child("NightTime").SetActive(false);
            root.Child("Trees", typeof(MeshRenderer)).GetComponent<MeshRenderer>().sharedMaterial = Art.dayForest;

            BoxCollider floor = root.Child("Floor", typeof(BoxCollider)).GetComponent<BoxCollider>();
            floor.center = new Vector3(0, -0.05f, 0);
            floor.size = new Vector3(20, 0.1f, 20);

            Spot(root, "Bar", null).At(4, 0, 4);

            AddFurniture<Seat>(root, "Chair").At(-3, 0, 2).Child("Seat", typeof(SeatPosition)).At(0, 0.5f, 0);
            AddFurniture<Seat>(root, "Bed").At(-6, 0, 5).Child("Pillow", typeof(SeatPosition)).At(0, 0.6f, 0);

            GameObject table = AddFurniture<Surface>(root, "Table").At(3, 0, -2);
            SurfacePosition top = table.Child("Top", typeof(SurfacePosition)).At(0, 1, 0).GetComponent<SurfacePosition>();
            top.groundLevelPositions = new[] { table.Child("Front").At(0, 0, -1).transform, table.Child("Back").At(0, 0, 1).transform };

            GameObject door = AddFurniture<Portal>(root, "Door").At(0, 0, 8);
            door.GetComponent<Portal>()
                .SetField("inPosition", Spot(door, "In", door).At(0, 0, -1).transform)
                .SetField("outPosition", Spot(door, "Out", door).At(0, 0, 1).transform);
            door.transform.Find("Mesh").gameObject.AddComponent<Animator>().runtimeAnimatorController = Controller(new[] { "Open", "Close" });
        }

        // a spot that tells of arrivals: a Position with a trigger; named after its place, or after the entity that it belongs to
        static GameObject Spot(GameObject parent, string name, GameObject entity)
        {
            GameObject spot = parent.Child(name, typeof(Position), typeof(BoxCollider));
            spot.GetComponent<Position>().SetField("associatedObject", entity);

            BoxCollider trigger = spot.GetComponent<BoxCollider>();
            trigger.isTrigger = true;
            trigger.center = new Vector3(0, 1, 0);
            trigger.size = new Vector3(1, 2, 1);
            return spot;
        }

        // a piece of furniture: its mesh and collider, where a character stands to use it (Arrow and Default), its cameras
        static GameObject AddFurniture<T>(GameObject place, string name) where T : Furniture
        {
            GameObject furniture = place.Child(name, typeof(T));

            BoxCollider collider = furniture.AddComponent<BoxCollider>();
            collider.center = new Vector3(0, 0.5f, 0);
            collider.size = Vector3.one;

            Part(furniture, "Mesh");
            furniture.Child("Arrow", typeof(Arrow)).At(0, 0, -1);
            Spot(furniture, "Default", furniture).At(0, 0, -1);
            Cameras(furniture.GetComponent<T>(), 0.5f);

            return furniture;
        }

        // an entity's icon (a focus camera that renders it into the UI) and the virtual camera that the Focus mode uses
        static void Cameras(Entity entity, float height)
        {
            GameObject icon = entity.gameObject.Child("Icon", typeof(Camera), typeof(FocusCamera)).At(0, height, 1.5f);
            icon.transform.localEulerAngles = new Vector3(0, 180, 0);
            entity.SetField("icon", icon.GetComponent<Camera>());

            entity.FocusCamera = entity.gameObject.Child("FocusCamera", typeof(CinemachineVirtualCamera)).At(0, height, 2).GetComponent<CinemachineVirtualCamera>();
            entity.FocusCamera.transform.localEulerAngles = new Vector3(0, 180, 0);
        }

        /* ==================== characters ==================== */

        // a body of CreateCharacter
        static GameObject Body(string name, bool female, float height, RuntimeAnimatorController controller)
        {
            return Host.Prefab(name, root =>
            {
                Character character = root.AddComponent<Character>();
                root.AddComponent<Animator>().runtimeAnimatorController = controller;
                root.AddComponent<NavMeshAgent>();
                root.AddComponent<NavMeshObstacle>().enabled = false;
                root.AddComponent<Sound>();
                root.AddComponent<CharacterIK>();
                root.AddComponent<CharacterSliders>();

                CapsuleCollider body = root.AddComponent<CapsuleCollider>();
                body.center = new Vector3(0, height / 2, 0);
                body.radius = 0.3f;
                body.height = height;

                // where others arrive at the character
                BoxCollider reach = root.AddComponent<BoxCollider>();
                reach.isTrigger = true;
                reach.center = new Vector3(0, height / 2, 0);
                reach.size = new Vector3(1.5f, height, 1.5f);

                GameObject eyes = Part(root, "Eyes").At(0, height - 0.1f, 0.1f);
                root.AddComponent<EyeColor>().eyes.Add(eyes.GetComponent<MeshRenderer>());

                root.Child("hand_l").At(-0.3f, height * 0.55f, 0).Child("palm");
                root.Child("hand_r").At(0.3f, height * 0.55f, 0).Child("palm");
                if (female)
                {
                    root.Child("Female");
                }

                // the follow camera and the two mouse looks that turn it: up and down ([0]), left and right ([1])
                root.Child("CameraRig", typeof(CinemachineStateDrivenCamera)).At(0, height, -2);
                MouseLook lookY = root.Child("LookY", typeof(MouseLook)).At(0, height, 0).GetComponent<MouseLook>();
                lookY.axes = MouseLook.RotationAxes.MouseY;
                lookY.enabled = false;
                MouseLook lookX = root.Child("LookX", typeof(MouseLook)).GetComponent<MouseLook>();
                lookX.axes = MouseLook.RotationAxes.MouseX;
                lookX.enabled = false;

                // the body's mesh, with the blend shapes that CharacterSliders sets from BlendSliders.csv
                Mesh shape = new Mesh { name = "Body" };
                shape.AddBlendShapeFrame("Body__Thin", 100f, new Vector3[0], null, null);
                shape.AddBlendShapeFrame("Body__Heavy", 100f, new Vector3[0], null, null);
                root.Child("Body", typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>().sharedMesh = shape;

                Cameras(character, height - 0.1f);
                Customize(root);
            });
        }

        // a face with the expressions' blend shapes, an object for each outfit, and the hair styles
        static void Customize(GameObject root)
        {
            Customization customization = root.AddComponent<Customization>();

            Mesh mesh = new Mesh { name = "Face" };
            foreach (string expression in Enum.GetNames(typeof(Customization.Expressions)))
            {
                mesh.AddBlendShapeFrame(expression, 100f, new Vector3[0], null, null);
            }
            SkinnedMeshRenderer face = root.Child("Face", typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>();
            face.sharedMesh = mesh;
            customization.SetField("blendshapeObjects", new List<GameObject> { face.gameObject });

            List<Customization.OutfitGroup> outfits = new List<Customization.OutfitGroup>();
            foreach (Outfits outfit in Enum.GetValues(typeof(Outfits)))
            {
                GameObject clothes = Part(root, "Outfit_" + outfit);
                clothes.SetActive(false);
                outfits.Add(new Customization.OutfitGroup { name = outfit.ToString(), outfit = outfit, gameObjects = new List<GameObject> { clothes } });
            }
            customization.SetField("outfits", outfits);

            // a hair object for each style's first word, a beard and a moustache: SHORT_BEARD is short hair and a beard, SHORT_FULL adds the moustache
            Dictionary<string, GameObject> hair = new Dictionary<string, GameObject>();
            GameObject beard = Part(root, "Beard");
            GameObject moustache = Part(root, "Moustache");
            beard.SetActive(false);
            moustache.SetActive(false);

            List<Customization.HairGroup> hairStyles = new List<Customization.HairGroup>();
            foreach (HairStyles style in Enum.GetValues(typeof(HairStyles)))
            {
                string cut = style.ToString().Split('_')[0];
                Customization.HairGroup group = new Customization.HairGroup { name = style.ToString(), style = style };
                if (style != HairStyles.BALD && style != HairStyles.SHAVED)
                {
                    if (!hair.ContainsKey(cut))
                    {
                        hair[cut] = Part(root, "Hair_" + cut);
                        hair[cut].SetActive(false);
                    }
                    group.hair = hair[cut];
                }
                if (style.ToString().EndsWith("_BEARD") || style.ToString().EndsWith("_FULL"))
                {
                    group.facialHair.Add(beard);
                }
                if (style.ToString().EndsWith("_FULL"))
                {
                    group.facialHair.Add(moustache);
                }
                hairStyles.Add(group);
            }
            customization.SetField("hairStyles", hairStyles);

            // the style that the body wears, as the prefab was saved: short hair
            hair["SHORT"].SetActive(true);
            customization.SetField("activeHairStyle", HairStyles.SHORT).SetField("activeHairObject", hair["SHORT"]);
        }

        // a visible part: a mesh renderer with the blank material
        static GameObject Part(GameObject parent, string name)
        {
            GameObject gameObject = parent.Child(name, typeof(MeshRenderer));
            gameObject.GetComponent<MeshRenderer>().sharedMaterial = Art.standard;
            return gameObject;
        }

        /* ==================== items ==================== */

        // an item: its mesh, where it sits in a hand and on a surface, its collider and cameras
        static GameObject CreateItem(string name, Vector3 size)
        {
            return Host.Prefab(name, root =>
            {
                Item item = root.AddComponent<Item>();
                Part(root, "Mesh");
                root.Child("HandPosition");
                root.Child("SurfacePosition");

                BoxCollider collider = root.AddComponent<BoxCollider>();
                collider.center = new Vector3(0, size.y / 2, 0);
                collider.size = size;

                Cameras(item, size.y / 2);
            });
        }

        /* ==================== effects and UI ==================== */

        // a projectile: the curve that it flies along (its default, 0 to 1), and its look
        static void Fireball(GameObject root)
        {
            root.AddComponent<AnimationCurveInstance>();
            Part(root, "Mesh");
        }

        // a button of the list or of the radial menu, whose icon shows a picture
        static void IconButton(GameObject root)
        {
            root.AddComponent<RectTransform>();
            root.AddComponent<Image>();
            root.AddComponent<RadialMenuButton>().icon = root.UI("Icon", typeof(RawImage));
        }
    }
}
