/*
 * Plays a fresh game scene through clicks and tool-tab buttons and checks the money, the quest
 * list and which tool is active. Each click at the origin hits the buddy, pays one BubbleBux and
 * counts toward the current quest. The quest slots show finished quests gray and struck through,
 * the current one black and later ones white. ActiveTools joins the names of all active tools, so
 * the tab tests can see a single selection, several or none.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Clicks for BubbleBux, the quests and the tool tab bar.</summary>
public class PlayTests : Play
{
    static void Clicks(int n) => Run(Enumerable.Repeat("click 0 0", n).ToArray());

    /// <summary>
    /// Gives, for example, RGBA(0.5, 0.5, 0.5, 1) Strikethrough, built from the stub's Color
    /// ToString and the enum name.
    /// </summary>
    static string Style(string name) => $"{Get<TMP_Text>(name).color} {Get<TMP_Text>(name).fontStyle}";

    [Fact]
    public void ClickOnTheBuddyPaysAndCountsTowardTheFirstQuest()
    {
        Run("wait 0.1");
        Clicks(1);
        Assert.Equal(1, Get<PlayerStats>("GameManager").money);
        Assert.Equal("$1", Get<TMP_Text>("Coins").text);
        Assert.Equal(1, Quests.quests[0].currentProgress);
        Assert.True(Get<AudioSource>("ClickSound").isPlaying);
        Assert.NotEqual(0f, Get<Rigidbody2D>("Body").linearVelocity.magnitude);
        // With $5 the first shop slot becomes buyable but the second does not.
        Clicks(4);
        Assert.True(Get<Button>("Slot0").interactable);
        Assert.False(Get<Button>("Slot1").interactable);
    }

    [Fact]
    public void TenClicksCompleteTheFirstQuestAndTheListShowsIt()
    {
        Run("wait 0.1");
        Clicks(10);
        Assert.Equal("Quest 2", Quests.CurrentQuest.questName);
        Assert.Equal("Introduce yourself!: Click Buddle Buddy (10/10)", Get<TMP_Text>("Quest1").text);
        Assert.Equal($"{Color.gray} Strikethrough", Style("Quest1"));
        Assert.Equal($"{Color.black} Normal", Style("Quest2"));
        Assert.Equal($"{Color.white} Normal", Style("Quest3"));
    }

    [Fact]
    public void ProgressIsCappedAtTheTargetAndOnlyTheCurrentQuestResets()
    {
        Run("wait 0.1");
        // 15 is capped at the target of 10 and moves the list on to quest 2; the reset then zeroes
        // only quest 2.
        Quests.UpdateProgress(15);
        Assert.Equal(10, Quests.quests[0].currentProgress);
        Assert.Equal("Quest 2", Quests.CurrentQuest.questName);
        Quests.UpdateProgress(2);
        Run("send GameManager ResetQuestProgress");
        Assert.Equal(10, Quests.quests[0].currentProgress);
        Assert.Equal(0, Quests.quests[1].currentProgress);
        Assert.Equal("Quest 2: Throw Bubble Buddy (0/5)", Get<TMP_Text>("Quest2").text);
    }

    [Fact]
    public void SlotsPastTheQuestListAreBlank()
    {
        Run("wait 0.1");
        // Dropping quests 5 and 6 leaves their slots blank and white.
        Quests.quests.RemoveRange(4, 2);
        Run("send GameManager OnQuestProgressUpdated");
        Assert.Equal("", Get<TMP_Text>("Quest5").text);
        Assert.Equal($"{Color.white} Normal", Style("Quest6"));
        Assert.StartsWith("Quest 4", Get<TMP_Text>("Quest4").text);
    }

    static string ActiveTools()
    {
        var controller = Get<BubbleBuddyController>("Body");
        return string.Concat(Get<TickleBubbleBuddy>("BubbleBuddy").isActiveTool ? "Feather" : "", Get<DraggableRagDoll>("BubbleBuddy").isActiveTool ? "Grab" : "",
            Get<HugBubbleBuddy>("BubbleBuddy").isActiveTool ? "Hug" : "", controller.jumpToolIsActive ? "Confetti" : "");
    }

    [Fact]
    public void TabsSelectOneToolAndSwap()
    {
        Run("wait 0.1", "button Feather");
        Assert.Equal("Feather", ActiveTools());
        Assert.Equal("Feather tab selected", Get<Image>("Feather").sprite.name);
        Run("button Confetti");
        Assert.Equal("Confetti", ActiveTools());
        Assert.Equal("Feather tab", Get<Image>("Feather").sprite.name);
        Assert.Equal("Confetti tab selected", Get<Image>("Confetti").sprite.name);
    }

    [Fact]
    public void DeselectingATabOrAnUnknownToolLeavesNoTool()
    {
        // A second press on the same tab deselects it and logs one warning for a tool named None.
        Run("wait 0.1", "button Hug", "button Hug");
        Assert.Equal("", ActiveTools());
        Assert.Equal("Hug tab", Get<Image>("Hug").sprite.name);
        Assert.Equal(1, Logged("WARNING: Tool None not found!"));
        Run("button Grab");
        // An unknown tool name leaves nothing active, even right after Grab was selected.
        Get<BubbleBuddyController>("Body").SetActiveTool("Spoon");
        Assert.Equal("", ActiveTools());
        Assert.Equal(1, Logged("WARNING: Tool Spoon not found!"));
    }
}
