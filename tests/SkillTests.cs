/*
 * Starts matches with different fighters and follows the objects their skills spawn, found by
 * component type or by clone name, checking their facing, motion, what they leave behind and when
 * they go. Spawned returns the first live instance of a type, so each check relies on there being
 * a single such object or on the first one found. Many waits use values read from the spawned
 * scripts, such as chet, cho and delay, so the timing checks follow those fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The project's skill scripts, on the skill objects of the fighters that carry them.</summary>
public class SkillTests : Play
{
    static T Spawned<T>() where T : Component => Object.FindObjectOfType<T>();
    static int Count(string name) => Engine.Objects.Count(g => g.name == name);

    /// <summary>
    /// Turns the fighter left and then presses cThoi, leaving it facing left for the skills that
    /// take their owner's facing.
    /// </summary>
    static void FaceLeft() => Press("cLeft", "cThoi");

    [Fact]
    public void ShotsAndBlastsTakeTheirOwnersFacingHurtTheOtherSideAndGo()
    {
        Match(15);
        FaceLeft();
        Press("fSkill1");
        Game.Wait(0.5f);
        // The shot is not out 0.5 s after the press but is out by 0.7 s. It flies left with a
        // negative scale and carries the cau tag, while the opponent's skil1 uses cau1.
        Assert.Null(Spawned<PaperBull>());
        Game.Wait(0.2f);
        var shot = Spawned<PaperBull>();
        Assert.True(shot.transform.localScale.x < 0 && shot.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.Equal("cau", shot.tag);
        Assert.Equal("cau1", Prefabs.Fighter("NarutoEne", false).GetComponent<NarutoEne>().skil1.tag);
        Game.Wait(3);
        Assert.Null(Spawned<PaperBull>());

        Match(6);
        FaceLeft();
        Press("fSkill1");
        Game.Wait(0.1f);
        var flames = Spawned<JuBiBi>();
        Assert.True(flames.transform.localScale.x < 0);
        // Waiting the flames' own chet value must be enough for them to be gone.
        Game.Wait(flames.chet);
        Assert.Null(Spawned<JuBiBi>());
    }

    [Fact]
    public void BombsAndFallingObjectsBurstWhereTheyAreAndFireballsOnWhatTheyMeet()
    {
        Match(15);
        WhenShown("hSkill3");
        Game.Wait(0.1f);
        Press("fSkill1");
        Game.Wait(0.3f);
        var bomb = Spawned<bomo>();
        Vector3 at = bomb.transform.position;
        // After cho seconds the bomb is gone, and the JuBiBi it leaves stands at the bomb's x to
        // two decimal places.
        Game.Wait(bomb.cho);
        Assert.Null(Spawned<bomo>());
        Assert.Equal(at.x, Spawned<JuBiBi>().transform.position.x, 2);

        Match(11);
        WhenShown("hSkill3");
        Game.Wait(1.4f);
        var paper = Spawned<FallSky>();
        // The falling object is still above y = -5 at 1.4 s and has burst into a JuBiBi 0.3 s
        // later.
        Assert.True(paper.transform.position.y > -5);
        Game.Wait(0.3f);
        Assert.Null(Spawned<FallSky>());
        Assert.NotNull(Spawned<JuBiBi>());

        Match(22, target: true);
        WhenShown("gSkill2");
        // Waits up to 120 frames for a JuBiBi. By then the tobizDan must be gone and the burst
        // must lie right of x = -5.5, on the target rather than on its owner.
        for (int i = 0; i < 120 && Spawned<JuBiBi>() == null; i++) Game.Wait(Game.Frame);
        Assert.Null(Spawned<tobizDan>());
        Assert.True(Spawned<JuBiBi>().transform.position.x > -5.5f, "bursts on the target, not on its owner");
    }

    [Fact]
    public void SummonsShootWhileTheyAreShown()
    {
        Match(4);
        WhenShown("hSkill3");
        Game.Wait(0.1f);
        WhenShown("gSkill2");
        Game.Wait(0.1f);
        Assert.NotNull(GameObject.Find("Phatt"));
        // With the hSkill3 and gSkill2 summons out, seven PaperBull clones exist at once and
        // fourteen after 0.7 s. Phatt is gone about 6.8 s after the press, and every shot 3 s
        // after that.
        Assert.Equal(7, Count("PaperBull(Clone)"));
        Game.Wait(0.7f);
        Assert.Equal(14, Count("PaperBull(Clone)"));
        Game.Wait(6);
        Assert.Null(GameObject.Find("Phatt"));
        Game.Wait(3);
        Assert.Equal(0, Count("PaperBull(Clone)"));

        Match(12);
        WhenShown("hSkill3");
        Game.Wait(0.1f);
        Press("fSkill1");
        Game.Wait(0.55f);
        // Five or six shots exist by 0.55 s; once skil1 is gone, the count stops growing.
        Assert.InRange(Count("PaperBull(Clone)"), 5, 6);
        Game.Wait(1.5f);
        Assert.Null(GameObject.Find("skil1"));
        int shots = Count("PaperBull(Clone)");
        Game.Wait(0.5f);
        Assert.Equal(shots, Count("PaperBull(Clone)"));

        Match(18);
        FaceLeft();
        WhenShown("hSkill3");
        Game.Wait(0.1f);
        var slug = Spawned<MonsterBa>();
        Assert.True(slug.transform.localScale.x < 0);
        Assert.Null(Spawned<PaperBull>());
        // The MonsterBa summon takes its owner's left facing and fires its first PaperBull only
        // after its delay.
        Game.Wait(slug.delay);
        Assert.NotNull(Spawned<PaperBull>());
        Game.Wait(1.5f);
        Assert.Null(Spawned<MonsterBa>());
    }

    [Fact]
    public void RunnersFollowTheirOwnersFacingAndChasersTheirFoe()
    {
        Match(1);
        WhenShown("gSkill2");
        Game.Wait(0.5f);
        var runner = Spawned<creepDuoi>();
        // The runner's x velocity follows its owner's facing: +speed while facing right and -speed
        // after turning left.
        Assert.Equal(runner.speed, runner.GetComponent<Rigidbody2D>().velocity.x);
        FaceLeft();
        Game.Wait(0.1f);
        Assert.Equal(-runner.speed, runner.GetComponent<Rigidbody2D>().velocity.x);
        Game.Wait(3);
        Assert.Null(Spawned<creepDuoi>());

        Match(7, target: true);
        // The target is moved far left to x = -12, so the toad first moving right and then turning
        // to a negative scale and velocity shows it chasing the target.
        foe.transform.position = new Vector3(-12, -3.5f);
        WhenShown("hSkill3");
        Game.Wait(0.2f);
        var toad = Spawned<cocDanh>();
        Assert.True(toad.GetComponent<Rigidbody2D>().velocity.x > 0);
        Game.Wait(0.5f);
        Assert.True(toad.transform.localScale.x < 0 && toad.GetComponent<Rigidbody2D>().velocity.x < 0);
        Game.Wait(6);
        Assert.Null(Spawned<cocDanh>());
    }

    [Fact]
    public void WarpsSnapTheOtherSideToTheMiddleAndTheCompanionRunsWithItsBody()
    {
        var me = Match(8, target: true);
        WhenShown("hSkill3");
        Game.Wait(Game.Frame * 3);
        // Within three frames of hSkill3 the target snaps to x = 0, and an enemy Kamu spawned at
        // the player snaps the player to x = 0 as well.
        Assert.Equal(0, foe.transform.position.x, 1);
        Object.Instantiate(Prefabs.Fighter("KakashiiEne", false).GetComponent<KakashiiEne>().Kamu, me.transform.position, Quaternion.identity);
        Game.Wait(Game.Frame * 3);
        Assert.Equal(0, me.transform.position.x, 1);

        Match(15);
        WhenShown("hSkill3", "cRight");
        Game.Wait(0.2f);
        // Moving right in the hSkill3 form sets the Giap animator's speed parameter to 3, the
        // form's slowed speed.
        Assert.Equal(3, GameObject.Find("Giap").GetComponent<Animator>().GetFloat("speed"), 1);
    }
}
