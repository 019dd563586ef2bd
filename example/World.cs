/*
 * Registers the Loading, Game and Error scenes with Host as builder methods that create each
 * scene's objects in code. The prefab list is built once in Register and captured by the Game
 * scene's lambda, so every load of that scene hands PrefabManager the same list. GameScene creates
 * the main camera, the managers, day and night lights, and a UI object whose UIManager gets the
 * sky and forest materials, the lights and two sounds. The panels are built by separate helpers,
 * and most start inactive. Menu returns its MainMenu so that Credits can be wired to it, which
 * fixes the order of those two calls.
 */
using System;
using System.Collections.Generic;
using Cinemachine;
using Renlavex.Actions;
using Renlavex.Api;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.UI;
using UnityEngine;
using UnityEngine.UI;
using Input = Renlavex.Controls.Input;

namespace Renlavex.Example
{
    /// <summary>
    /// The scenes, built in code as Unity's scene files would hold them: Loading, Game and Error.
    /// </summary>
    public static class World
    {
        /// <summary>
        /// Registers the prefabs and the scenes with the host. Load "Loading" to start the game.
        /// </summary>
        public static void Register()
        {
            // The prefabs are built before any scene is registered, so the Game scene's builder
            // below can close over the finished list.
            List<GameObject> prefabs = Prefabs.Build();

            Host.AddScene("Loading", LoadingScene);
            // The scene is registered under Loading.gameScene rather than a literal, so both
            // places use one name. The lambda turns GameScene, which takes the prefabs, into a
            // builder without parameters.
            Host.AddScene(Loading.gameScene, () => GameScene(prefabs));
            Host.AddScene("Error", ErrorScene);
        }

        static void LoadingScene()
        {
            new GameObject("ActionManager", typeof(ActionManager));
            new GameObject("Loading", typeof(Loading));

            GameObject canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
            canvas.UI("Status", typeof(Text));
        }

        static void ErrorScene()
        {
            new GameObject("ErrorManager", typeof(ErrorManager));

            GameObject canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
            canvas.UI("Message", typeof(Text));
        }

        static void GameScene(List<GameObject> prefabs)
        {
            MainCamera();

            new GameObject("Input", typeof(Input));
            new GameObject("Limbo");
            new GameObject("TargetBall");
            // The same list object reaches PrefabManager's public field on each load of this
            // scene.
            new GameObject("PrefabManager", typeof(PrefabManager)).GetComponent<PrefabManager>().prefabs = prefabs;
            new GameObject("IconManager", typeof(IconManager));

            GameObject dayLight = new GameObject("DayLight");
            GameObject nightLight = new GameObject("NightLight");
            // Day is the starting state: the day light stays active and the night light is
            // switched off, which matches the day forest material on the Tavern's trees.
            nightLight.SetActive(false);

            GameObject ui = new GameObject("UI", typeof(RectTransform), typeof(Canvas), typeof(UIManager));
            UIManager manager = ui.GetComponent<UIManager>();
            manager.daySky = Art.daySky;
            manager.nightSky = Art.nightSky;
            manager.dayForest = Art.dayForest;
            manager.nightForest = Art.nightForest;
            manager.DayLight = dayLight;
            manager.NightLight = nightLight;

            GameObject fadeScreen = ui.UI("FadeScreen");
            // Color.clear has zero alpha, so the fade image starts invisible, and the whole fade
            // screen is also inactive.
            fadeScreen.UI("Image", typeof(Image)).GetComponent<Image>().color = Color.clear;
            fadeScreen.SetActive(false);

            GameObject narration = ui.UI("Narration");
            narration.UI("Parchment", typeof(Image)).UI("Text", typeof(Text));
            narration.SetActive(false);

            // Menu must run before Credits, because Credits keeps a reference to the MainMenu that
            // Menu returns.
            Dialog(ui);
            List(ui);
            RadialMenu(ui);
            MainMenu menu = Menu(ui);
            Credits(ui, menu);

            List<AudioClip> clips = new List<AudioClip>();
            // One clip is made for each SFX.Sounds value, named after the value in lower case.
            // Clips are added in the order Enum.GetValues gives, which is sorted by value.
            foreach (SFX.Sounds sound in Enum.GetValues(typeof(SFX.Sounds)))
            {
                clips.Add(Build.Clip(sound.ToString().ToLower()));
            }
            ui.UI("SFX", typeof(SFX)).GetComponent<SFX>().SetField("list", clips);
            // Indexing clips by (int)SFX.Sounds works only while the enum's values run from zero
            // in steps of one: if BUTTON were 2, it would pick the third clip added. SetField
            // returns its target, so both fields are set in one chain.
            manager.SetField("buttonSound", clips[(int)SFX.Sounds.BUTTON]).SetField("menuSound", clips[(int)SFX.Sounds.MENU]);

            ui.UI("Console", typeof(Text), typeof(InGameConsole));
        }

        static void MainCamera()
        {
            // The MainCamera tag is what Camera.main looks up. The CinemachineBrain on this object
            // drives it from the active virtual camera, such as the Tavern's or a character's.
            GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(CinemachineBrain), typeof(Sound), typeof(CameraControl));
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0, 3, -6);
            // CameraControl's brain field is set to the brain on its own object.
            camera.GetComponent<CameraControl>().SetField("brain", camera.GetComponent<CinemachineBrain>());
        }

        // the dialog: its lines (Dialogue/Scroller), the speakers' pictures, and their names (Left/LeftBox, Right/RightBox)
        static void Dialog(GameObject ui)
        {
            GameObject dialog = ui.UI("Dialog", typeof(DialogueScript));

            // The dialogue lines get a nested Canvas of their own inside the UI object, with a
            // Scroller child, and they start hidden.
            GameObject lines = dialog.UI("Dialogue", typeof(Canvas), typeof(Image));
            lines.UI("Scroller");
            lines.SetActive(false);

            GameObject pictures = dialog.UI("Pictures");
            RawImage leftImage = pictures.UI("LeftImage", typeof(RawImage)).GetComponent<RawImage>();
            RawImage rightImage = pictures.UI("RightImage", typeof(RawImage)).GetComponent<RawImage>();
            pictures.SetActive(false);

            dialog.UI("Left").UI("LeftBox", typeof(Image)).UI("Name", typeof(Text));
            dialog.UI("Right").UI("RightBox", typeof(Image)).UI("Name", typeof(Text));

            DialogueScript script = dialog.GetComponent<DialogueScript>();
            script.leftImage = leftImage;
            script.rightImage = rightImage;
            // The chained assignment gives the RawImage and the script the same texture object, so
            // a change the script makes to its texture shows in the image. The right side is built
            // the same way.
            leftImage.texture = script.leftTexture = Build.Picture();
            rightImage.texture = script.rightTexture = Build.Picture();
        }

        // the inventory list: the focus's name, description and picture, the buttons' container and the item details
        static void List(GameObject ui)
        {
            GameObject list = ui.UI("List", typeof(ListScript));
            ListScript script = list.GetComponent<ListScript>();

            script.nameText = list.UI("Name", typeof(Text)).GetComponent<Text>();
            script.descriptionText = list.UI("Description", typeof(Text)).GetComponent<Text>();
            script.focusImage = list.UI("Focus", typeof(RawImage)).GetComponent<RawImage>();
            script.container = list.UI("Container");
            script.detailImage = list.UI("Detail", typeof(RawImage)).GetComponent<RawImage>();
            script.itemTitle = list.UI("ItemTitle", typeof(Text)).GetComponent<Text>();
            script.itemDescription = list.UI("ItemDescription", typeof(Text)).GetComponent<Text>();
            // As in the dialog, focusImage shows renderTexture and detailImage shows
            // detailTexture, each the same object as the script's field.
            script.focusImage.texture = script.renderTexture = Build.Picture();
            script.detailImage.texture = script.detailTexture = Build.Picture();

            list.SetActive(false);
        }

        // the radial menu: a background, the buttons' list (in Main, with the title and the target's picture) and two descriptions
        static void RadialMenu(GameObject ui)
        {
            GameObject menu = ui.UI("RadialMenu", typeof(RadialMenuScript));
            RadialMenuScript script = menu.GetComponent<RadialMenuScript>();

            script.background = menu.UI("Background", typeof(Image));
            GameObject main = menu.UI("Main");
            // The button list is built under Main, and Container is a child of that list rather
            // than of the menu.
            script.list = main.UI("List", typeof(Image));
            script.container = script.list.UI("Container");
            script.title = main.UI("Title", typeof(Text)).GetComponent<Text>();
            script.renderTexture = main.UI("Picture", typeof(RawImage)).GetComponent<RawImage>();
            script.renderTexture.texture = Build.Picture();
            script.description = menu.UI("Description", typeof(Image)).UI("Text", typeof(Text)).GetComponent<Text>();
            script.description2 = menu.UI("Description2", typeof(Image)).UI("Text", typeof(Text)).GetComponent<Text>();

            menu.SetActive(false);
        }

        // the title menu: the title and the Start/Resume, Credits and Quit buttons
        static MainMenu Menu(GameObject ui)
        {
            GameObject menu = ui.UI("Menu", typeof(MainMenu));
            MainMenu script = menu.GetComponent<MainMenu>();

            Text title = menu.UI("Title", typeof(Text)).GetComponent<Text>();
            // Only the Start button's label is kept; it goes to MainMenu as its resume field,
            // while the Credits and Quit labels are discarded.
            Text resume = MenuButton(menu, "Start", script.OnStart);
            MenuButton(menu, "Credits", script.OnCredits);
            MenuButton(menu, "Quit", script.OnQuit);
            script.SetField("title", title).SetField("resume", resume);

            menu.SetActive(false);
            return script;
        }

        /// <summary>
        /// Adds an Image and Button child named after the button and adds the click listener to it.
        /// It labels the button with the same name and returns that label's Text.
        /// </summary>
        static Text MenuButton(GameObject menu, string name, UnityEngine.Events.UnityAction onClick)
        {
            GameObject button = menu.UI(name, typeof(Image), typeof(Button));
            button.GetComponent<Button>().onClick.AddListener(onClick);
            Text text = button.UI("Text", typeof(Text)).GetComponent<Text>();
            text.text = name;
            return text;
        }

        // the credits: the menu's title and the content
        static void Credits(GameObject ui, MainMenu menu)
        {
            // Credits gets its own Title and Content texts and the MainMenu built earlier, all set
            // by name in one SetField chain.
            GameObject credits = ui.UI("Credits", typeof(Credits));
            credits.GetComponent<Credits>()
                .SetField("title", credits.UI("Title", typeof(Text)).GetComponent<Text>())
                .SetField("content", credits.UI("Content", typeof(Text)).GetComponent<Text>())
                .SetField("menu", menu);

            credits.SetActive(false);
        }
    }
}
