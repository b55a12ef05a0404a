using UnityEngine;
using static Program;

// One class, so the tests run one after another on the one scene.
public class JobTests {
    public JobTests() => Level.Load();

    static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

    static GameObject Cat => Find("Cat");

    static Rigidbody2D Body => Cat.GetComponent<Rigidbody2D>();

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
        Play("Space*2");
        Assert.Equal(2, Body.gravityScale);
        Play("_");
        Assert.Equal(4, Body.gravityScale);
        Play("Space");
        for (int i = 0; i < 100 && !Engine.log.Contains("♪ land"); i++) Play("_");
        Assert.Single(Engine.log, "♪ jump");
        Assert.Contains("♪ land", Engine.log);
        Assert.True(Find("jumpEnd").active);
    }

    [Fact]
    public void CrouchStopsThrustButTurns() {
        Play("S*5", "S+A*10");
        Assert.True(Find("downAnime").active);
        Assert.Equal(0, Body.velocity.x);
        Assert.Equal(-1, Cat.transform.localScale.x);
    }

    [Fact]
    public void JumpingAgainstTheLedgeChecksTheCorner() {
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
}
