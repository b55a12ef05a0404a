/*
 * Tests drive one cat platformer scene through Program.Play input strings, then check the scene
 * objects in Engine.objects and the messages and "♪" sound names in Engine.log. The constructor
 * loads the level, so each instance starts from it. The static helpers look objects up again on
 * every access, so they follow whatever the scene currently holds. Step counts read as time: the
 * pie test's 300 steps cover "six seconds" and the bird's 135 steps "2.7 seconds", which is 50
 * steps a second.
 */
using UnityEngine;
using UnityEngine.UI;
using static Program;

// One class, so the tests run one after another on the one scene.
public class JobTests {
    public JobTests() => Level.Load();

    /// <summary>
    /// Gives the first object with the given name; the Null assertions below expect no match to
    /// give null.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

    static GameObject Cat => Find("Cat");

    static Rigidbody2D Body => Cat.GetComponent<Rigidbody2D>();

    static string SpriteOf(string name) => Find(name).GetComponent<SpriteRenderer>().sprite.name;

    /// <summary>
    /// Holds D when the target is to the right and A otherwise, until the cat is within 0.1 of it,
    /// with at most 1000 presses. It then idles 20 steps to let the cat settle. For example, from 0
    /// with x = 2 it holds D until x passes 1.9; it never turns back after an overshoot.
    /// </summary>
    static void WalkTo(float x) {
        var key = x > Cat.transform.position.x ? "D" : "A";
        for (int i = 0; i < 1000 && (x - Cat.transform.position.x) * (key == "D" ? 1 : -1) > 0.1f; i++) Play(key);
        Play("_*20");
    }

    [Fact]
    public void WalkMovesAndTurnsTheCatAndReleaseSlowsIt() {
        Play("D*20");
        Assert.True(Cat.transform.position.x > 1);
        Assert.True(Find("walkAnim").active);
        // Three steps of A are enough to flip the sprite to face left, with a localScale.x of -1.
        Play("A*3");
        Assert.Equal(-1, Cat.transform.localScale.x);
        Play("_");
        Assert.True(Find("stopWalkingAnim").active);
        Play("_*30");
        Assert.True(MathF.Abs(Body.velocity.x) < 0.05f);
        Assert.True(Find("idleAnim").active);
    }

    [Fact]
    public void JumpOnlyFromTheGroundAndReleaseCutsIt() {
        // Gravity scale is 2 while Space is held and 4 once it is released.
        Play("Space*2");
        Assert.Equal(2, Body.gravityScale);
        Play("_");
        Assert.Equal(4, Body.gravityScale);
        // This press comes in mid-air, so the later Single check proves it made no second jump.
        Play("Space");
        // Idles up to 100 steps, stopping as soon as the landing sound is logged.
        for (int i = 0; i < 100 && !Engine.log.Contains("♪ land"); i++) Play("_");
        Assert.Single(Engine.log, "♪ jump");
        Assert.Contains("♪ land", Engine.log);
        Assert.True(Find("jumpEnd").active);
    }

    [Fact]
    public void CrouchStopsThrustButTurns() {
        // Crouching comes first, so the A held with S turns the cat but leaves its horizontal
        // velocity at 0.
        Play("S*5", "S+A*10");
        Assert.True(Find("downAnime").active);
        Assert.Equal(0, Body.velocity.x);
        Assert.Equal(-1, Cat.transform.localScale.x);
    }

    [Fact]
    public void JumpingAgainstTheLedgeChecksTheCorner() {
        // Walking alone against the ledge logs nothing; only the jump at the corner logs the
        // message.
        Play("A*75");
        Assert.DoesNotContain("I will get there", Engine.log);
        Play("A+Space*5");
        Assert.Contains("I will get there", Engine.log);
    }

    [Fact]
    public void MeowSoundsAndLeavesAMeowAtTheCat() {
        Play("D*10", "_*20", "M");
        Assert.Contains("♪ meow", Engine.log);
        Assert.Equal(Cat.transform.position, Find("Meow").transform.position);
    }

    [Fact]
    public void CameraEasesTowardsTheCat() {
        Play("D*40");
        var camera = Find("Camera").transform.position.x;
        Assert.InRange(camera, 0.1f, Cat.transform.position.x - 0.5f);
    }

    [Fact]
    public void AMeowOpensAWindowUntilItsDelayButNotOneLockedWithoutTheBell() {
        WalkTo(2);
        Play("M", "_");
        Assert.Equal("window-open", SpriteOf("Window"));
        Assert.Contains("♪ open", Engine.log);
        Play("_*75");
        Assert.Equal("window-closed", SpriteOf("Window"));
        Assert.Contains("♪ close", Engine.log);
        WalkTo(31);
        Play("M", "_");
        Assert.Equal("window-closed", SpriteOf("ExitWindow"));
        Assert.Single(Engine.log, "♪ open");
    }

    [Fact]
    public void ThePieRaisesMaxSpeedForSixSecondsAndEachPieComesBack() {
        var controller = Cat.GetComponent<Controller2D>();
        // The first pie raises maxSpeed from 4 to 8. A second copy placed at x = 6 adds another 4,
        // giving 12, so the boosts stack.
        WalkTo(4.5f);
        Play("M", "_*2");
        Assert.Equal(8, controller.maxSpeed);
        Assert.True(Find("speedEffect").active);
        var second = UnityEngine.Object.Instantiate(Find("Pie"), new Vector3(6, 0.625f, 0), Quaternion.identity);
        second.SetActive(true);
        WalkTo(8);
        Assert.Equal(12, controller.maxSpeed);
        // After 300 steps both boosts have ended, and both pies are active again.
        Play("_*300");
        Assert.Equal(4, controller.maxSpeed);
        Assert.False(Find("speedEffect").active);
        Assert.True(Find("Pie").active);
        Assert.True(second.active);
    }

    [Fact]
    public void BothCoupleWindowsAtOnceBringTheCoupleAndThenLove() {
        WalkTo(10);
        Play("M", "_");
        Assert.NotNull(Find("Man"));
        Assert.NotNull(Find("Woman"));
        Play("_*100");
        Assert.Equal("window-open", SpriteOf("CoupleWindow1"));
        Assert.False(Find("Love").active);
        Play("_*20");
        Assert.True(Find("Love").active);
        WalkTo(14);
        Assert.Null(Find("Love"));
        // Passing the Love object at 14 removes it and sets jumpHieght to 11.
        Assert.Equal(11, Cat.GetComponent<Controller2D>().jumpHieght);
    }

    [Fact]
    public void TheBrokenPotKeepsTheVaseDoorOpenAndItsSecondMeowTeleports() {
        // Set false first so the test starts with the pot whole, whatever earlier tests left in
        // this static field.
        BrakeThePot.isBoken = false;
        WalkTo(-4);
        Play("M", "_*80");
        Assert.Equal("window-closed", SpriteOf("VaseDoor"));
        Assert.NotNull(Find("Vaseman"));
        Play("_*171");
        Assert.Null(Find("Vaseman"));
        // Goes left, jumps up to the pot and breaks it, then comes back to the vase door.
        Play("A*30", "A+Space*35", "A*40", "_*30");
        Assert.Contains("♪ break", Engine.log);
        Play("D+Space*35");
        WalkTo(-4);
        Play("M", "_*260");
        Assert.Equal("window-open", SpriteOf("VaseDoor"));
        Assert.NotNull(Find("Vaseman"));
        Assert.InRange(Cat.transform.position.x, -5, -3);
        // With the door held open, a second meow teleports the cat to about x = 0.
        Play("M", "_");
        Assert.InRange(Cat.transform.position.x, -0.1f, 0.1f);
    }

    [Fact]
    public void TheSecretRingsShowTheGoldenBellThatOpensTheExit() {
        // Each code picks a ring at 13.5 + 2.5 × code; for example, 2 gives 18.5 and 5 gives 26.
        // The bell stays hidden until all six are rung in this order.
        foreach (var code in new[] { 2, 1, 3, 5, 2, 4 }) {
            Assert.False(Find("GoldenBell").active);
            WalkTo(13.5f + 2.5f * code);
            Play("M", "_");
            Assert.Contains("♪ bell" + code, Engine.log);
        }
        Assert.True(Find("GoldenBell").active);
        // Walking to 31 picks up the bell, and a meow at the exit window then loads level 1.
        WalkTo(31);
        Assert.True(Cat.GetComponent<CatController>().hasBell);
        Play("M", "_*80");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Contains("level 1", Engine.log);
    }

    [Fact]
    public void AMeowPlaysTheBirdForTwoPointSevenSeconds() {
        WalkTo(-2);
        Play("M", "_");
        var animator = Find("Bird").GetComponent<Animator>();
        Assert.Contains("♪ bird", Engine.log);
        Assert.Equal("an", animator.state);
        Assert.True(animator.GetBool("play"));
        Play("_*135");
        Assert.False(animator.GetBool("play"));
    }

    [Fact]
    public void TheCWindowSpawnsItsPrefabAtItsPlace() {
        WalkTo(7);
        Play("M", "_");
        Assert.Equal(Find("CWindow").transform.position, Find("Visitor").transform.position);
    }

    [Fact]
    public void TheChatRunsItsEventsOnClickOrMeowAndHidesItsButtonAfterOrOnLeaving() {
        WalkTo(35);
        var button = Find("NextButton");
        Assert.True(button.active);
        Play("Click");
        Assert.Equal("Hello, cat.", Find("Line").GetComponent<Text>().text);
        Assert.True(Find("Stranger").GetComponent<Animator>().GetBool("is"));
        Play("M", "_");
        // The meow also runs the chat's next event, adding a second Line object and logging "1".
        Assert.Equal(2, Engine.objects.Count(o => o.name == "Line"));
        Assert.Contains("1", Engine.log);
        Play("Click");
        Assert.Contains("2", Engine.log);
        Assert.False(button.active);
        // Walking away and back to 35 shows the button again; walking on past to 38 hides it.
        WalkTo(30);
        WalkTo(35);
        Assert.True(button.active);
        WalkTo(38);
        Assert.False(button.active);
    }

    [Fact]
    public void TheArrowsSpinTheWheelItsMotionAmountWithinAQuarter() {
        // The shader value is read by property ID. Ten UpArrow steps give 0.1, so each step adds
        // 0.01. More steps then clamp the value at 0.25, and at -0.25 going down.
        var floats = Find("Wheel").GetComponent<Renderer>().material.floats;
        var motionAmount = Shader.PropertyToID("_MotionAmount");
        Play("UpArrow*10");
        Assert.Equal(0.1f, floats[motionAmount], 0.001f);
        Play("UpArrow*30");
        Assert.Equal(0.25f, floats[motionAmount]);
        Play("DownArrow*100");
        Assert.Equal(-0.25f, floats[motionAmount]);
    }
}
