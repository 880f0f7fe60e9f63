/*
 * Drives a fresh game scene through timed input commands and checks the buddy's ragdoll and face:
 * when it counts as grounded, how the limb muscles act while it is airborne, dizziness after fast
 * moves or hard hits, blinking, expression names, the idle face and the foot gizmos. The static
 * helpers read state straight from named scene objects. Place moves a part by its transform, which
 * the stub rigidbody also uses as its position, so the part jumps there with no velocity.
 */
using UnityEngine;
using Xunit;

/// <summary>The buddy's body and face: ground check, standing up, dizzy, expressions, gizmos.</summary>
public class BodyTests : Play
{
    static BubbleBuddyController Buddy => Get<BubbleBuddyController>("Body");

    static FacialAnimationController Faces => Get<FacialAnimationController>("Face");

    static string Face => Get<SpriteRenderer>("Face").sprite.name;

    /// <summary>
    /// The tests read 30 as the arm's untouched angle, and a smaller value shows the muscles have
    /// started turning it.
    /// </summary>
    static float ArmAngle => Get<Rigidbody2D>("LeftArm").rotation;

    static void Place(string part, float x, float y) => Program.Find(part).transform.position = new Vector3(x, y);

    [Fact]
    public void AfterStandDelayOffTheGroundTheMusclesTurnBonesToRestUntilGrounded()
    {
        // Clicking with the Confetti tool lifts the buddy; 2.9 s later the arm still sits at 30,
        // and 0.2 s after that it has started to turn.
        Run("wait 0.1", "button Confetti", "click 0 0", "wait 2.9");
        Assert.False(Buddy.isGrounded);
        Assert.Equal(30f, ArmAngle);
        Run("wait 0.2");
        Assert.True(ArmAngle < 30f);
        // Both legs are put back down so the buddy is grounded again, and the arm is reset to 30
        // to show the muscles then leave it alone.
        Place("LeftLeg", -0.5f, -2);
        Place("RightLeg", 0.5f, -2);
        Run("wait 0.02");
        Get<Rigidbody2D>("LeftArm").rotation = 30;
        Run("wait 1");
        Assert.True(Buddy.isGrounded);
        Assert.Equal(30f, ArmAngle);
    }

    [Fact]
    public void GroundedNeedsBothFeetOrAGroundHit()
    {
        Run("wait 0.1");
        Assert.True(Buddy.isGrounded);
        // Lifting only the right leg is enough to lose the ground.
        Place("RightLeg", 0.5f, -1.5f);
        Run("wait 0.02");
        Assert.False(Buddy.isGrounded);
        // With both feet far away, the body alone, just above the ground and falling, must still
        // count as grounded through the ground hit.
        Place("LeftLeg", -5, 0);
        Place("RightLeg", 5, 0);
        Place("Body", 0, -1.45f);
        Get<Rigidbody2D>("Body").linearVelocity = new Vector2(0, -5);
        Run("wait 0.02");
        Assert.True(Buddy.isGrounded);
    }

    [Fact]
    public void DraggedOffTheGroundShowsShockAndStopsTheAirborneTimer()
    {
        // Dragging the left leg up holds the buddy off the ground; after 4 s it shows shock with
        // the arm unturned, and only within 3.1 s of release does the arm turn.
        Run("wait 0.1", "button Grab", "press -0.5 -2", "move -0.5 -1", "wait 4");
        Assert.Equal("shock face", Face);
        Assert.Equal(30f, ArmAngle);
        Run("release", "wait 3.1");
        Assert.True(ArmAngle < 30f);
    }

    [Fact]
    public void FastMoveMakesItDizzyForDizzyDuration()
    {
        // A 5-unit move in one step counts as fast; the dizzy face is still there at 2.9 s and
        // gone by 3.1 s, with each change logged once.
        Run("wait 0.1", "button Grab", "press 0 0", "move 5 0", "release", "wait 2.9");
        Assert.Equal("dizzy face", Face);
        Assert.Equal(1, Logged("Bubble Buddy is dizzy!"));
        Run("wait 0.2");
        Assert.Equal("default face", Face);
        Assert.Equal(1, Logged("Bubble Buddy recovers from dizziness!"));
    }

    [Fact]
    public void HardCollisionMakesItDizzy()
    {
        Run("wait 0.1");
        // The right arm is sent at 40 units/s so a collision with a high relative velocity is
        // reported, and the body is expected to stay under 15 units/s.
        Get<Rigidbody2D>("RightArm").linearVelocity = new Vector2(-40, 0);
        Run("wait 0.1");
        Assert.Equal("dizzy face", Face);
        Assert.True(Get<Rigidbody2D>("Body").linearVelocity.magnitude < 15);
    }

    [Fact]
    public void FaceBlinksEveryFiveSecondsIgnoringChangesMeanwhile()
    {
        // The first blink falls between 4.9 s and 5.04 s; an expression set during it is dropped,
        // and the face returns to default, not to wow.
        Run("wait 4.9");
        Assert.Equal("default face", Face);
        Run("wait 0.14");
        Assert.Equal("blink face", Face);
        Faces.SetFaceExpression("wow");
        Assert.Equal("blink face", Face);
        Run("wait 0.1");
        Assert.Equal("default face", Face);
    }

    [Fact]
    public void ExpressionsMatchAnyLetterCaseAndUnknownOnesWarn()
    {
        // Names match in any letter case; an unknown name keeps the current face and logs one
        // warning.
        Run("wait 0.1");
        Faces.SetFaceExpression("DIZZY");
        Assert.Equal("dizzy face", Face);
        Faces.SetFaceExpression("Smile");
        Assert.Equal("smile face", Face);
        Faces.SetFaceExpression("FINALHUG");
        Assert.Equal("final hug face", Face);
        Faces.SetFaceExpression("grumpy");
        Assert.Equal("final hug face", Face);
        Assert.Equal(1, Logged("WARNING: Face expression for condition grumpy not found!"));
    }

    [Fact]
    public void IdleForTenSecondsShowsABoredOrSideFace()
    {
        // The wow face set at 6 s is gone by 15.9 s, and a bored or side face shows by 16.1 s.
        Run("wait 6");
        Faces.SetFaceExpression("wow");
        Run("wait 9.9");
        Assert.Equal("default face", Face);
        Run("wait 0.2");
        Assert.Contains(Face, new[] { "bored face", "side face" });
    }

    [Fact]
    public void EndFaceStopsTheBlinking()
    {
        // The end face is set just before the 5 s blink and is still shown after it.
        Run("wait 4.95");
        Faces.SetEndGameFace();
        Run("wait 0.2");
        Assert.Equal("end face", Face);
    }

    [Fact]
    public void GizmosCircleEachFoot()
    {
        // The expected lines follow the stub's ToString formats, so -0.5 prints as -0.5 and red as
        // RGBA(1, 0, 0, 1).
        Run("wait 0.1", "gizmos Body");
        Assert.Equal(1, Logged($"GIZMO: wire circle at (-0.5, -2.5, 0), radius 0.1, {Color.red}"));
        Assert.Equal(1, Logged($"GIZMO: wire circle at (0.5, -2.5, 0), radius 0.1, {Color.blue}"));
    }
}
