/*
 * Exercises each tool on the buddy in a fresh game scene, mostly with the current quest set by At,
 * and checks the quest progress, sounds, faces, body speeds and scale each tool produces. In the
 * last quest a ten-second hug pops the bubble and ends the game with the explosion, blood video
 * and credits. The final tests start the explosion and the credits directly to check their forces,
 * fades and motion.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Video;
using Xunit;

/// <summary>The tools: tickle, grab and throw, hug to the pop and credits, confetti jump.</summary>
public class ToolTests : Play
{
    static readonly string[] Parts = { "Body", "LeftArm", "RightArm", "LeftLeg", "RightLeg" };

    /// <summary>
    /// Waits 0.1 s, then sets the current quest by a number counted from 1, so At(7) points past
    /// the six quests.
    /// </summary>
    static Quest At(int quest)
    {
        Run("wait 0.1");
        Quests.currentQuestIndex = quest - 1;
        return Quests.CurrentQuest;
    }

    static string Face => Get<SpriteRenderer>("Face").sprite.name;

    static float Scale => Program.Find("Body").transform.localScale.x;

    [Fact]
    public void TickleWigglesEveryPartOnceAtATime()
    {
        Quest quest = At(3);
        Run("button Feather", "click 0 0");
        Assert.True(Get<AudioSource>("TickleSound").isPlaying);
        Assert.Equal("giggle face", Face);
        Assert.All(Parts, part => Assert.NotEqual(0f, Get<Rigidbody2D>(part).linearVelocity.magnitude));
        // The second click comes while the first wiggle runs; progress is still 0 at 0.4 s and
        // only 1 by 1.4 s, so the overlapping tickle is not counted.
        Run("wait 0.2", "click 0 0", "wait 0.2");
        Assert.Equal(0, quest.currentProgress);
        Run("wait 1");
        Assert.Equal(1, quest.currentProgress);
    }

    [Fact]
    public void FastReleaseIsAThrow()
    {
        Quest quest = At(2);
        Run("button Grab", "press 0 0", "move 1 0", "release");
        Assert.Equal(1, quest.currentProgress);
        Assert.True(Get<AudioSource>("ThrowSound").isPlaying);
    }

    [Fact]
    public void GrabFollowsTheCursorAndNeedsTheThresholdSpeedToThrow()
    {
        Quest quest = At(2);
        // After a 1-unit drag the body sits near x 1; a release at 4.9 units/s is then logged as
        // no throw, while one at 5 counts.
        Run("button Grab", "press 0.5 0.5", "move 1.5 0.5", "wait 1");
        Assert.Equal(1f, Get<Rigidbody2D>("Body").position.x, 1);
        Get<Rigidbody2D>("Body").linearVelocity = new Vector2(4.9f, 0);
        Run("release", "press 1 0");
        Get<Rigidbody2D>("Body").linearVelocity = new Vector2(5f, 0);
        Run("release");
        Assert.Equal(1, quest.currentProgress);
        Assert.Equal(1, Logged("Drag ended, but it wasn't a valid throw."));
        Run("press 5 5");
        Assert.False(Get<DraggableRagDoll>("BubbleBuddy").isDragging);
    }

    [Fact]
    public void HugShrinksCountsSecondsThenFlingsAndReinflates()
    {
        Quest quest = At(4);
        // One second of hugging counts 1 and shrinks the body; a second hug flings it and lets it
        // grow, and 2 s after release it is back to about 1.
        Run("button Hug", "press 5 5", "wait 1.1");
        Assert.Equal(1, quest.currentProgress);
        Assert.Equal("hug face", Face);
        Assert.True(Scale < 0.99f);
        float hugged = Scale;
        Run("release", "press 5 5", "wait 0.2");
        Assert.NotEqual(0f, Get<Rigidbody2D>("Body").linearVelocity.magnitude);
        Assert.True(Scale > hugged);
        Run("release", "wait 2");
        Assert.Equal(1f, Scale, 1);
    }

    [Fact]
    public void EarlyReleaseInTheLastQuestResetsItAndTheColours()
    {
        Quest quest = At(6);
        // Three seconds of hugging in the last quest give progress 2 and tint the legs; letting go
        // early zeroes it and turns every part white again.
        Run("button Hug", "press 5 5", "wait 3");
        Assert.Equal(2, quest.currentProgress);
        Assert.NotEqual(Color.white, Get<SpriteRenderer>("LeftLeg").color);
        Run("release");
        Assert.Equal(0, quest.currentProgress);
        Assert.All(Parts, part => Assert.Equal(Color.white, Get<SpriteRenderer>(part).color));
    }

    [Fact]
    public void TenSecondHugInTheLastQuestPopsTheBubbleAndEndsTheGame()
    {
        At(6);
        // 10.3 s of hugging pops the bubble: one log line, the explosion clone, the pop sound, no
        // arm joint, no face, the music replaced by the blood video, the red tint and credits
        // shown, and no EventSystem left.
        Run("button Hug", "press 5 5", "wait 10.3");
        Assert.Equal(1, Logged("BUBBLE POPPING"));
        Assert.NotNull(Program.Find("Explosion(Clone)"));
        Assert.True(Get<AudioSource>("PopSound").isPlaying);
        Assert.Null(Get<DistanceJoint2D>("LeftArm"));
        Assert.False(Program.Find("Face").activeSelf);
        Assert.False(Get<AudioSource>("Music").isPlaying);
        Assert.True(Get<VideoPlayer>("BloodVideo").isPlaying);
        Assert.True(Get<VideoPlayer>("BloodVideo").time > 1);
        Assert.True(Program.Find("RedTint").activeSelf && Program.Find("Credits").activeSelf);
        Assert.Null(Object.FindAnyObjectByType<EventSystem>());
        // After the pop, Confetti no longer turns its tool on; the second music is still off 4.8 s
        // later and plays 0.2 s after that.
        Run("button Confetti", "wait 4.8");
        Assert.False(Get<BubbleBuddyController>("Body").jumpToolIsActive);
        Assert.False(Get<AudioSource>("SecondMusic").isPlaying);
        Run("wait 0.2");
        Assert.True(Get<AudioSource>("SecondMusic").isPlaying);
        Run("release", "wait 3", "press 5 5", "wait 1");
        Assert.True(Scale > 0.99f);
    }

    [Fact]
    public void FinalHugShowsItsFace()
    {
        At(6);
        Run("send BubbleBuddy finalHug");
        Assert.Equal("final hug face", Face);
    }

    [Fact]
    public void ConfettiJumpsOnlyFromTheGround()
    {
        Quest quest = At(5);
        // The jump from the ground lifts body and legs and counts progress; a click 1 s later
        // still counts but adds no lift, while JumpForJoy called directly sets an upward speed of
        // about 5.
        Run("button Confetti", "click 0 0");
        Assert.Equal("wow face", Face);
        Assert.True(Get<Rigidbody2D>("Body").linearVelocity.y > 2);
        Assert.True(Get<Rigidbody2D>("LeftLeg").linearVelocity.y > 1);
        Assert.Equal(1, quest.currentProgress);
        Run("wait 1", "click 0 0");
        Assert.True(Get<Rigidbody2D>("Body").linearVelocity.y < 1);
        Assert.Equal(2, quest.currentProgress);
        Get<Rigidbody2D>("Body").linearVelocity = Vector2.zero;
        Get<BubbleBuddyJump>("Body").JumpForJoy();
        Assert.Equal(5f, Get<Rigidbody2D>("Body").linearVelocity.y, 1);
    }

    [Fact]
    public void ClickAndEveryToolStillWorkOnceAllQuestsAreDone()
    {
        // With every quest done, clicks and all four tools are used in turn, aimed at the body
        // wherever it has moved; the throw is logged once and no error line appears.
        At(7);
        Run("click 0 0", "button Confetti", "click 0 0");
        Assert.Equal("wow face", Face);
        Run("wait 1", "button Feather");
        Vector3 body = Program.Find("Body").transform.position;
        Run($"click {body.x} {body.y}", "wait 1", "button Grab");
        body = Program.Find("Body").transform.position;
        Run($"press {body.x} {body.y}", "move 9 0", "release", "button Hug", "press 5 5", "wait 1.1", "release", "wait 0.1");
        Assert.Equal(1, Logged("Valid throw detected!"));
        Assert.False(Get<DraggableRagDoll>("BubbleBuddy").isDragging);
        Assert.DoesNotContain(Player.log, line => line.StartsWith("ERROR"));
    }

    [Fact]
    public void ConfettiLastsItsDurationPlusItsLongestLifetime()
    {
        At(5);
        // The confetti is there at 3.4 s and gone by 3.5 s, when Program.Find throws
        // ArgumentException for the missing name.
        Run("button Confetti", "click 0 0", "wait 3.4");
        Assert.NotNull(Program.Find("Confetti(Clone)"));
        Run("wait 0.1");
        Assert.Throws<System.ArgumentException>(() => Program.Find("Confetti(Clone)"));
    }

    [Fact]
    public void ExplosionForceFallsWithDistanceThenPartsFade()
    {
        Run("wait 0.1");
        // The right leg, 6 units off and beyond the 5-unit reach, gets no push; speed is 500 × (1
        // − d / 5), so the left leg at 2.06 gets about 294 and the left arm at 1.414 about 359.
        Program.Find("RightLeg").transform.position = new Vector3(6, 0);
        Get<RagdollExplosion>("BubbleBuddy").ExplodeRagdoll();
        Assert.Equal(500f * (1 - 2.06f / 5), Get<Rigidbody2D>("LeftLeg").linearVelocity.magnitude, 0);
        Assert.Equal(500f * (1 - 1.414f / 5), Get<Rigidbody2D>("LeftArm").linearVelocity.magnitude, 0);
        Assert.Equal(0f, Get<Rigidbody2D>("RightLeg").linearVelocity.magnitude);
        // After 3 s the arm joints are gone and the body is half faded, and the face is fully
        // transparent by 4.1 s.
        Run("wait 3");
        Assert.Null(Get<DistanceJoint2D>("RightArm"));
        Assert.Equal(0.5f, Get<SpriteRenderer>("Body").color.a, 1);
        Run("wait 1.1");
        Assert.Equal(0f, Get<SpriteRenderer>("Face").color.a);
    }

    [Fact]
    public void CreditsRiseThenStop()
    {
        // The credits are switched on directly; after 1 s they sit at about y -250, and by 31 s
        // the scroller is disabled with the credits above y 1200.
        Program.Find("Credits").SetActive(true);
        Run("wait 1");
        Assert.Equal(-250f, Get<RectTransform>("Credits").anchoredPosition.y, 0);
        Run("wait 30");
        Assert.False(Get<CreditsScroller>("Credits").enabled);
        Assert.True(Get<RectTransform>("Credits").anchoredPosition.y > 1200);
    }
}
