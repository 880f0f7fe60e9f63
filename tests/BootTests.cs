/*
 * Starts the game from its boot scene rather than the game scene and checks what happens when the
 * boot clip ends: the next scene loads and its scripts start, a missing next scene leaves the boot
 * scene in place with a warning, and a boot object without a video player logs an error.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests
{
    [Fact]
    public void BootClipEndLoadsTheGameAndStartsItsScripts()
    {
        Program.Start();
        // The boot clip ends between 2.9 s and 3.1 s; the quest text is found right after the
        // load, and the six quests are counted one frame later.
        Program.Run("wait 2.9");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Program.Run("wait 0.2");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("Quest1", Program.Find("Quest1").name);
        Program.Run("wait 0.02");
        Assert.Equal(6, Program.Find("GameManager").GetComponent<QuestManager>().quests.Count);
    }

    [Fact]
    public void BootOnTheLastSceneStaysAndWarns()
    {
        Program.Start();
        Player.scenes.RemoveAt(1);
        int before = Player.log.Count;
        Program.Run("wait 3.1");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("WARNING: Next scene index is out of bounds. Ensure you have added scenes to the build settings.", Player.log.GetRange(before, Player.log.Count - before));
    }

    [Fact]
    public void BootWithoutAVideoPlayerLogsAnError()
    {
        Program.Start();
        Player.scenes[0] = () => new GameObject("BootVideo", typeof(BootVid));
        Player.LoadScene(0);
        Program.Run("wait 0.02");
        Assert.Contains("ERROR: No VideoPlayer component found on this GameObject.", Player.log);
    }
}
