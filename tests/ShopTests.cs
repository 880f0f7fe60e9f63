/*
 * Checks the shop panel, buying, the inventory items with their pressed icons and tooltip, the
 * cursor set at start and the sample dropdown, each in a fresh game scene. Earn gets money from
 * clicks on the buddy, one BubbleBux each. Purchases go through the shop slot buttons or straight
 * through ShopUI.PurchaseItem. Bought items switch on their scene objects, Hat and Bowtie, which
 * then act as inventory buttons.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Shop, inventory and tooltips, cursor, dropdown sample.</summary>
public class ShopTests : Play
{
    static ShopUI Shop => Get<ShopUI>("GameManager");

    static int Money => Get<PlayerStats>("GameManager").money;

    /// <summary>
    /// Reads the IconPressed child under the item, and Single fails the test unless exactly one
    /// direct child has that name.
    /// </summary>
    static bool Pressed(string item) => Program.Find(item).transform.Cast<Transform>().Single(t => t.name == "IconPressed").gameObject.activeSelf;

    static void Earn(int clicks) => Run(Enumerable.Repeat("click 0 0", clicks).Prepend("wait 0.1").ToArray());

    [Fact]
    public void ShopShowsItemsAndSellsThem()
    {
        Run("wait 0.1", "button ShopButton");
        Assert.True(Program.Find("Shop").activeSelf);
        Assert.Equal(new[] { "Top Hat", "A tiny top hat", "5 BubbleBux" }, new[] { "Title", "Description", "Cost" }.Select(n => Get<TMP_Text>(n).text));
        Assert.Equal("Hat icon", Shop.shopItems[0].icon.sprite.name);
        // $6 buys the 5 BubbleBux Top Hat, leaving $1 and turning its slot green and no longer
        // buyable.
        Earn(6);
        Run("button Slot0");
        Assert.Equal(1, Money);
        Assert.Equal("$1", Get<TMP_Text>("Coins").text);
        Assert.Equal(Color.green, Get<Image>("Slot0").color);
        Assert.False(Get<Button>("Slot0").interactable);
        Assert.True(Program.Find("Hat").activeSelf);
        Assert.False(Program.Find("Bowtie").activeSelf);
        Run("button ShopButton");
        Assert.False(Program.Find("Shop").activeSelf);
    }

    [Fact]
    public void BuyingIsRefusedWithoutTheMoneyOrASecondTime()
    {
        Earn(6);
        // $6 is not enough for item 1, and the second buy of item 0 is refused with one message
        // and no charge.
        Shop.PurchaseItem(1);
        Assert.Equal(6, Money);
        Assert.False(Program.Find("Bowtie").activeSelf);
        Shop.PurchaseItem(0);
        Shop.PurchaseItem(0);
        Assert.Equal(1, Money);
        Assert.Equal(1, Logged("u already got this one!"));
    }

    [Fact]
    public void SlotButtonsFollowMoneyAndPurchases()
    {
        Run("wait 0.1");
        Assert.False(Get<Button>("Slot0").interactable);
        Earn(13);
        Assert.True(Get<Button>("Slot0").interactable && Get<Button>("Slot1").interactable);
        Shop.PurchaseItem(1);
        Assert.True(Get<Button>("Slot0").interactable);
        Assert.False(Get<Button>("Slot1").interactable);
        // Once bought, item 1's slot stays unbuyable even with $100 more.
        Get<PlayerStats>("GameManager").AddMoney(100);
        Shop.checkPlayerCanBuy();
        Assert.False(Get<Button>("Slot1").interactable);
    }

    [Fact]
    public void InventoryItemsPressInTurnAndShowTooltips()
    {
        Earn(13);
        Shop.PurchaseItem(0);
        Shop.PurchaseItem(1);
        Run("button Hat");
        Assert.True(Pressed("Hat"));
        // Pressing Bowtie releases Hat, so only one item shows pressed.
        Run("button Bowtie");
        Assert.False(Pressed("Hat"));
        Assert.True(Pressed("Bowtie"));
        Run("hover Hat");
        Assert.True(Program.Find("Tooltip").activeSelf);
        Run("leave Hat");
        Assert.False(Program.Find("Tooltip").activeSelf);
        Run("send Hat ShowTooltip");
        Assert.True(Program.Find("Tooltip").activeSelf);
    }

    [Fact]
    public void CursorBecomesItsTextureAtStart()
    {
        // The cursor is set to something else first so the check shows that the scene's start
        // replaced it.
        Cursor.SetCursor(null, new Vector2(1, 1), CursorMode.Auto);
        Run("wait 0.02");
        Assert.Equal("cursor", Cursor.texture.name);
        Assert.Equal(Vector2.zero, Cursor.hotspot);
        Assert.Equal(CursorMode.ForceSoftware, Cursor.mode);
    }

    [Fact]
    public void DropdownButtonNeedsAChoiceInThePlaceholderDropdown()
    {
        Run("wait 0.1", "button SelectButton");
        Assert.Equal("Error: Please make a selection", Get<TMP_Text>("SelectedText").text);
        // Picking 1 and 2 in the two dropdowns gives "Selected values:" and then "1 - 2" on a new
        // line.
        Run("pick Dropdown 1", "pick PlaceholderDropdown 2", "button SelectButton");
        Assert.Equal("Selected values:\n1 - 2", Get<TMP_Text>("SelectedText").text);
    }
}
