/*
 * Tests the inventory list panel by creating a character and items, adding them with AddToList and
 * showing the list. It checks the panel's name, description and portrait texture, and the item
 * buttons found by entity name. A button's left click sends the entity's default action, and its
 * right click opens the radial menu for that entity. The second test checks removing one button,
 * clearing all buttons and hiding the panel.
 */
using Renlavex.Entities;
using Renlavex.UI;
using UnityEngine.EventSystems;
using Xunit;

namespace Renlavex.Tests
{
    /// <summary>
    /// Job 10: the inventory list, its buttons and their clicks.
    /// </summary>
    public class ListTests
    {
        [Fact]
        public void ShowList_ShowsTheFocusAndItsButtons_WhoseClicksActOnTheirEntity()
        {
            Em em = Game.Start();
            // EnableIcon's true makes Drink the Cup's default action. "Pockets" in ShowList
            // becomes the panel's description.
            Game.Succeed("CreateCharacter(Bob, B)", "CreateItem(Cup, Cup)", "EnableIcon(Drink, drink, Cup, Drink it, true)", "AddToList(Cup, A cup)", "ShowList(Bob, Pockets)");
            ListScript list = UIManager.list;
            Assert.True(list.gameObject.activeSelf);
            Assert.Equal("Bob", list.nameText.text);
            Assert.Equal("Pockets", list.descriptionText.text);
            // The portrait must be the same RenderTexture as Bob's FocusCamera.
            Assert.Same(list.renderTexture, Game.Find("Bob").GetComponentInChildren<FocusCamera>().render);
            RadialMenuButton button = list.Find("Cup").GetComponent<RadialMenuButton>();
            // An event built with no button set counts as a left click and sends the default
            // action.
            button.OnPointerClick(new PointerEventData(null));
            Assert.Contains("input Drink Cup", em.Lines);
            // A right click opens the radial menu titled with the item, with Drink as its first
            // button.
            button.OnPointerClick(new PointerEventData(null) { button = PointerEventData.InputButton.Right });
            Assert.True(UIManager.radialMenu.gameObject.activeSelf);
            Assert.Equal("Cup", UIManager.radialMenu.title.text);
            Assert.Equal("Drink", UIManager.radialMenu.container.transform.GetChild(0).name);
        }

        [Fact]
        public void RemoveClearAndHideList_TakeOutTheButtonsAndHideTheList()
        {
            Game.Start();
            // AddToList accepts an item with or without a description, and each item gets one
            // button.
            Game.Succeed("CreateCharacter(Bob, B)", "CreateItem(Cup, Cup)", "CreateItem(Apple, Apple)", "AddToList(Cup)", "AddToList(Apple, A red apple)", "ShowList(Bob)");
            ListScript list = UIManager.list;
            Assert.Equal(2, list.container.transform.childCount);
            Game.Succeed("RemoveFromList(Cup)");
            // Find returns null once the button is removed.
            Assert.Null(list.Find("Cup"));
            Assert.NotNull(list.Find("Apple"));
            Game.Succeed("ClearList()", "HideList()");
            Assert.Equal(0, list.container.transform.childCount);
            Assert.False(list.gameObject.activeSelf);
        }
    }
}
