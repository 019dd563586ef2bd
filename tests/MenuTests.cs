/*
 * Tests the narration panel, the title menu and the credits through script commands and direct
 * button clicks. Click finds a Button under the UI object and calls its click handler. The menu
 * test then checks the order of the "input Selected" lines written to Em.
 */
using Renlavex.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Input = Renlavex.Controls.Input;

namespace Renlavex.Tests
{
    /// <summary>
    /// Job 11: the narration, the title menu and its buttons, and the credits.
    /// </summary>
    public class MenuTests
    {
        /// <summary>
        /// Calls the button's handler directly, so no EventSystem or real pointer is needed.
        /// </summary>
        static void Click(string path) => GameObject.Find("UI").transform.Find(path).GetComponent<Button>().OnPointerClick(new PointerEventData(null));

        [Fact]
        public void Narration_IsWrittenShownAndHidden()
        {
            Game.Start();
            // The menu is hidden first, so the input toggling seen below comes from the narration
            // alone.
            Game.Succeed("HideMenu()", "SetNarration(Once upon a time)", "ShowNarration()");
            GameObject narration = UIManager.narration;
            Assert.True(narration.activeSelf);
            // Showing narration turns the player's input off, and hiding it turns input back on.
            Assert.False(Input.isEnabled);
            Assert.Equal("Once upon a time", narration.transform.Find("Parchment/Text").GetComponent<Text>().text);
            Game.Succeed("HideNarration()");
            Assert.False(narration.activeSelf);
            Assert.True(Input.isEnabled);
        }

        [Fact]
        public void Menu_ShowsTheTitle_AndItsButtonsSendTheirChoice()
        {
            Em em = Game.Start();
            Game.Succeed("SetTitle(" + new string('x', 50) + ")", "ShowMenu()");
            Assert.True(UIManager.menu.gameObject.activeSelf);
            // A 50-character title is cut to 42 characters.
            Assert.Equal(new string('x', 42), UIManager.menu.GetTitle());
            Click("Menu/Start");
            Click("Menu/Credits");
            Click("Menu/Quit");
            Game.Succeed("HideMenu()");
            Assert.False(UIManager.menu.gameObject.activeSelf);
            Game.Succeed("ShowMenu()");
            // Start on a menu that is shown again is reported as Resume instead of Start.
            Click("Menu/Start");
            Assert.Equal(new[] { "input Selected Start", "input Selected Credits", "input Selected Quit", "input Selected Resume" }, em.Lines.FindAll(z => z.StartsWith("input Selected")));
        }

        [Fact]
        public void Credits_ShowTheMenusTitleAndTheContentOnItsLines()
        {
            Game.Start();
            // A verbatim string, so the command contains a backslash followed by n. The credits
            // text is expected to show a real line break.
            Game.Succeed("SetTitle(Camelot)", @"SetCredits(Made by\nUs)", "ShowCredits()");
            // Waits one frame before the credits' text is read.
            Game.Frames(1);
            Transform credits = UIManager.credits.transform;
            Assert.True(credits.gameObject.activeSelf);
            Assert.Equal("Camelot", credits.Find("Title").GetComponent<Text>().text);
            Assert.Equal("Made by\nUs", credits.Find("Content").GetComponent<Text>().text);
            Game.Succeed("HideCredits()");
            Assert.False(credits.gameObject.activeSelf);
        }
    }
}
