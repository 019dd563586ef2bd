/*
 * Tests player input by faking Unity's key, axis and mouse state and then running frames. Start
 * builds a scene where Bob is the camera target and Ann carries the Talk and Attack icons. It goes
 * through the title menu before EnableInput and waits for Bob to stand. Click aims the main camera
 * straight down at a world point and clicks the screen's middle, so the ray lands on that point.
 * Each test then checks the input lines written to Em, Bob's movement, the radial menu, the
 * outlines or the active camera.
 */
using System.Linq;
using cakeslice;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Input = Renlavex.Controls.Input;

namespace Renlavex.Tests
{
    /// <summary>
    /// Job 14: the player's keys, clicks, radial menu, highlighting, camera modes and mouse look.
    /// </summary>
    public class InputTests
    {
        // Bob (the camera's target, standing) at the Inn's bar, Ann at its spawn, with talk (the default) and attack; input enabled after the title menu
        static Em Start()
        {
            Em em = Game.Start();
            // Talk is enabled with true as Ann's default action. The menu is shown and hidden
            // before EnableInput, matching the order the helper's comment requires.
            Game.Succeed("CreatePlace(Inn, Tavern)", "CreateCharacter(Bob, B)", "CreateCharacter(Ann, A)", "SetPosition(Bob, Inn.Bar)", "SetPosition(Ann, Inn)",
                "SetCameraFocus(Bob)", "EnableIcon(Talk, talk, Ann, Talk to her, true)", "EnableIcon(Attack, attack, Ann, Attack her)", "ShowMenu()", "HideMenu()", "EnableInput()");
            Character bob = Game.Find("Bob").GetComponent<Character>();
            // Waits up to 100 frames for Bob to stand, because the movement tests need a standing
            // character.
            Assert.True(Game.Frames(100, () => bob.Standing));
            return em;
        }

        // the main camera put above the point, looking down (the stand-in's Cinemachine moves no camera), the mouse at the screen's middle, and a click of the button
        static void Click(Vector3 point, int button = -1)
        {
            // The camera sits 10 units above the point, and Euler(90, 0, 0) turns its forward axis
            // straight down, so the middle of the screen looks at the point.
            CameraControl.MainCamera.transform.position = point + Vector3.up * 10;
            CameraControl.MainCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
            // The point (960, 540) is the middle of a 1920 by 1080 screen.
            UnityEngine.Input.mousePosition = new Vector3(960, 540);
            UnityEngine.Input.ClickMouse(button);
            // One frame lets the input code see the click.
            Game.Frames(1);
        }

        [Fact]
        public void Keys_SendTheirNames_AndEscapePausesTheInput()
        {
            Em em = Start();
            foreach (KeyCode key in new[] { KeyCode.I, KeyCode.E, KeyCode.Escape })
            {
                UnityEngine.Input.PressKey(key);
                Game.Frames(1);
            }
            Assert.Equal(new[] { "input Key Inventory", "input Key Interact", "input Key Pause" }, em.Lines.Where(z => z.StartsWith("input Key")));
            // Pause also turns the input off.
            Assert.False(Input.isEnabled);
        }

        [Fact]
        public void EnableInput_AfterTheTitleMenu_LetsAHeldKeyWalkTheCameraTarget()
        {
            Start();
            Assert.True(Input.isEnabled);
            Vector3 from = Game.Find("Bob").transform.position;
            // The forward axis is held for 30 frames, and Bob must cover more than 0.5 units in
            // that time.
            UnityEngine.Input.SetAxis("Vertical", 1);
            Game.Frames(30);
            Assert.True(Vector3.Distance(from, Game.Find("Bob").transform.position) > 0.5f);
        }

        [Fact]
        public void LeftClickOnTheGround_WalksTheCameraTarget()
        {
            Start();
            Vector3 point = Game.Find("Inn").transform.position + new Vector3(-2, 0, -3);
            Click(point, 0);
            // Allows up to 300 frames for Bob to reach within 0.5 units of the clicked ground
            // point.
            Assert.True(Game.Frames(300, () => Vector3.Distance(Game.Find("Bob").transform.position, point) < 0.5f));
        }

        [Fact]
        public void ClicksOnAnInteractable_SendItsDefaultAction_OrOpenTheRadialMenuOfItsButtons()
        {
            Em em = Start();
            Vector3 ann = Game.Find("Ann").transform.position;
            // A left click on Ann sends her default action, Talk, without opening a menu.
            Click(ann, 0);
            Assert.Contains("input Talk Ann", em.Lines);
            Click(ann, 1);
            RadialMenuScript menu = UIManager.radialMenu;
            Assert.True(menu.gameObject.activeSelf);
            // The radial buttons appear in the order the icons were enabled.
            Assert.Equal(new[] { "Talk", "Attack" }, menu.container.transform.Cast<Transform>().Select(z => z.name));
            menu.container.transform.Find("Attack").GetComponent<RadialMenuButton>().OnPointerClick(new PointerEventData(null));
            Assert.Contains("input Attack Ann", em.Lines);
            // Choosing a button closes the menu and gives the input back.
            Assert.False(menu.gameObject.activeSelf);
            Assert.True(Input.isEnabled);
        }

        [Fact]
        public void DisableIcon_TakesTheButtonOutOfTheRadialMenu()
        {
            Start();
            // DisableIcon removes only Attack, so Ann keeps Talk.
            Game.Succeed("DisableIcon(Attack, Ann)");
            Click(Game.Find("Ann").transform.position, 1);
            Assert.Equal(new[] { "Talk" }, UIManager.radialMenu.container.transform.Cast<Transform>().Select(z => z.name));
        }

        [Fact]
        public void MouseOver_HighlightsOnlyAnInteractableWithButtons()
        {
            Start();
            Outline ann = Game.Find("Ann").GetComponent<Outline>(), bob = Game.Find("Bob").GetComponent<Outline>();
            // Bob has no icons, so a mouse-over does not enable his outline.
            Game.Find("Bob").GetComponent<Interactable>().OnMouseOver();
            Assert.False(bob.enabled);
            Click(Game.Find("Ann").transform.position);
            Assert.True(ann.enabled);
            // Pointing at bare ground afterwards turns Ann's outline off again.
            Click(Game.Find("Inn").transform.position + new Vector3(-2, 0, -3));
            Assert.False(ann.enabled);
        }

        [Fact]
        public void CameraModes_MakeTheirCameraActive_AndMouseLookTurnsTheFollowCamera()
        {
            Start();
            Character bob = Game.Find("Bob").GetComponent<Character>();
            // After SetCameraFocus(Bob), Bob's follow rig starts as the active camera.
            Assert.Same(bob.CameraRig, CameraControl.ActiveCamera);
            // Mode names are matched regardless of case: "track", "Focus" and "FOLLOW" are all
            // accepted.
            Game.Succeed("SetCameraMode(track)");
            Assert.Same(Game.Find("Inn").GetComponent<Place>().Camera, CameraControl.ActiveCamera);
            Game.Succeed("SetCameraMode(Focus)");
            Assert.Same(bob.FocusCamera, CameraControl.ActiveCamera);
            // An unknown mode answers error rather than failed.
            Assert.Equal("error SetCameraMode(sideways) \"Specified camera mode does not exist\"", Game.Run("SetCameraMode(sideways)"));
            Game.Frames(1);
            // The mouse axis is set before switching back to follow mode, so the follow camera
            // turns Bob's LookX transform a frame later.
            UnityEngine.Input.SetAxis("Mouse X", 1);
            Game.Succeed("SetCameraMode(FOLLOW)");
            Game.Frames(1);
            Assert.NotEqual(Quaternion.identity, bob.transform.Find("LookX").localRotation);
        }
    }
}
