/*
 * Tests the dialog panel by sending script commands through Game.Succeed and then reading the
 * panel's scene objects. The first test checks the speakers' names and portrait textures, and how
 * a line with bracketed choices is split into scroller entries. It then clicks a choice and
 * expects that choice's key to come back as an input line. The second test checks that HideDialog
 * empties and hides the panel and blanks its names, while ClearDialog only empties it.
 */
using Renlavex.Entities;
using Renlavex.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Renlavex.Tests
{
    /// <summary>
    /// Job 9: the dialog's speakers, lines, choices and its showing and hiding.
    /// </summary>
    public class DialogTests
    {
        [Fact]
        public void Dialog_ShowsTheSpeakersAndLinesAndSendsTheChosenKey()
        {
            Em em = Game.Start();
            // Each "[key|text]" piece becomes its own scroller entry showing only its text, so
            // this line is expected to produce four entries: "Hello " followed by one entry per
            // choice.
            Game.Succeed("CreateCharacter(Bob, B)", "CreateCharacter(Ann, A)", "SetLeft(Bob)", "SetRight(Ann)", "ShowDialog()", "SetDialog(Hello [yes|Yes please][maybe|Maybe] [no|No thanks])");
            GameObject dialog = GameObject.Find("Dialog");
            DialogueScript script = dialog.GetComponent<DialogueScript>();
            Assert.Equal("Bob", dialog.transform.Find("Left/LeftBox/Name").GetComponent<Text>().text);
            Assert.Equal("Ann", dialog.transform.Find("Right/RightBox/Name").GetComponent<Text>().text);
            // Assert.Same checks identity, so each portrait must use the very RenderTexture that
            // the speaker's FocusCamera renders into, not a copy.
            Assert.Same(script.leftTexture, Game.Find("Bob").GetComponentInChildren<FocusCamera>().render);
            Assert.Same(script.rightTexture, Game.Find("Ann").GetComponentInChildren<FocusCamera>().render);
            Assert.True(dialog.transform.Find("Dialogue").gameObject.activeSelf);
            Transform scroller = dialog.transform.Find("Dialogue/Scroller");
            Assert.Equal(4, scroller.childCount);
            Assert.Equal("Hello ", scroller.GetChild(0).GetComponentInChildren<Text>().text);
            Assert.Equal("Yes please", scroller.GetChild(1).GetComponentInChildren<Text>().text);
            Assert.Equal("No thanks", scroller.GetChild(3).GetComponentInChildren<Text>().text);
            // The click goes straight to the button's handler with an event built without an
            // EventSystem, so no mouse or raycast is involved.
            scroller.GetChild(3).GetComponentInChildren<DialogButton>().OnPointerClick(new PointerEventData(null));
            // The key before the bar, "no", is what is reported, not the shown text "No thanks".
            Assert.Contains("input Selected no", em.Lines);
        }

        [Fact]
        public void HideAndClearDialog_EmptyTheLines_HideAlsoHidesTheDialogAndItsNames()
        {
            Game.Start();
            // The dialog is filled and then hidden, so the asserts below show that HideDialog also
            // removes the lines.
            Game.Succeed("CreateCharacter(Bob, B)", "SetLeft(Bob)", "ShowDialog()", "SetDialog(Hello)", "HideDialog()");
            Transform dialog = GameObject.Find("Dialog").transform;
            Assert.Equal(0, dialog.Find("Dialogue/Scroller").childCount);
            Assert.False(dialog.Find("Dialogue").gameObject.activeSelf);
            // HideDialog blanks the left speaker's name as well as hiding the panel.
            Assert.Equal("", dialog.Find("Left/LeftBox/Name").GetComponent<Text>().text);
            // The dialog transform found above is reused, because the panel is shown again rather
            // than rebuilt.
            Game.Succeed("ShowDialog()", "SetDialog(Again)", "ClearDialog()");
            Assert.Equal(0, dialog.Find("Dialogue/Scroller").childCount);
            Assert.True(dialog.Find("Dialogue").gameObject.activeSelf);
        }
    }
}
