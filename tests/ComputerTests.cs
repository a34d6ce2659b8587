/*
 * Drives every opponent and ally fighter prefab against a standing target and checks that its
 * computer control turns toward the target, damages it, and stops attacking while hurt or once its
 * own side's Mau reaches zero. Each theory takes k from 1 to 26 and reads Scenes.Enemies or
 * Scenes.Allies at k - 1, so both lists must hold at least 26 entries. Facing is read from the
 * sign of localScale.x relative to the target, and flags such as att and hurt are read by
 * reflection over every MonoBehaviour on the fighter. Every polling loop has an iteration cap, so
 * a fighter that never acts ends its loop and fails the assert that follows.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ComputerTests : Play
{
    public static TheoryData<int> Each = new TheoryData<int>(Enumerable.Range(1, 26));

    /// <summary>Whether the fighter faces the point: its scale's sign, as the scripts set it.</summary>
    static bool Faces(GameObject f, Vector3 at) => (at.x - f.transform.position.x) * f.transform.localScale.x > 0;

    [Theory, MemberData(nameof(Each))]
    public void EachOpponentTurnsToAStandingFighterAndHurtsIt(int k)
    {
        var me = Match(15);
        var foe = Object.Instantiate(Prefabs.Fighter(Scenes.Enemies[k - 1], false), new Vector3(0, -3), Quaternion.identity);
        bool turned = false;
        // Polls up to 300 steps of 0.1 s, which is 30 s of game time, and stops early once
        // HealthPla.Mau drops below 10. turned is latched with |=, so facing the fighter at any
        // single step counts even if the foe later turns away.
        for (int i = 0; i < 300 && HealthPla.Mau >= 10; i++)
        {
            Game.Wait(0.1f);
            turned |= Faces(foe, me.transform.position);
        }
        Assert.True(turned, "turns to the fighter");
        Assert.True(HealthPla.Mau < 10, "hurts the fighter");
    }

    [Theory, MemberData(nameof(Each))]
    public void EachAllyTurnsToAStandingOpponentAndHurtsIt(int k)
    {
        Match(15);
        var foe = Target.Make("ene", new Vector3(2, -3));
        var ally = Object.Instantiate(Prefabs.Fighter(Scenes.Allies[k - 1], true), new Vector3(6, -3), Quaternion.identity);
        bool turned = false;
        // Ends early on either kind of damage, a hit recorded on the target or HealthEne.Mau below
        // 10, matching the two-way assert after the loop.
        for (int i = 0; i < 300 && foe.hits.Count == 0 && HealthEne.Mau >= 10; i++)
        {
            Game.Wait(0.1f);
            turned |= Faces(ally, foe.transform.position);
            // Pins the target back to x = 2 every step, so the ally must reach it where it was
            // placed; y is left free.
            foe.transform.position = new Vector3(2, foe.transform.position.y);
        }
        Assert.True(turned, "turns to the opponent");
        Assert.True(foe.hits.Count > 0 || HealthEne.Mau < 10, "hurts the opponent");
    }

    /// <summary>A bool field of the fighter's script, such as att or hurt.</summary>
    static bool Flag(GameObject f, string name) =>
        f.GetComponents<MonoBehaviour>().Select(m => m.GetType().GetField(name)?.GetValue(m)).OfType<bool>().First();

    /// <summary>Waits until the fighter attacks the target, then keeps the target where it stood:
    /// a hit of hurtTag stops the attack while it hurts, and death stops it for good.</summary>
    static void AttackStopsWhileHurtAndAtDeath(GameObject f, Transform target, string hurtTag, System.Action die)
    {
        // Steps one frame at a time, for up to 1200 frames, until the fighter's att flag turns on.
        for (int i = 0; i < 1200 && !Flag(f, "att"); i++) Game.Wait(Game.Frame);
        Assert.True(Flag(f, "att"), "attacks");
        // Records the target's offset from the fighter at the moment of attack, so the loop below
        // can hold the target at that same distance, where the fighter was already able to attack
        // it.
        var near = target.position - f.transform.position;
        // Callers pass danh for opponents and danh1 for allies, and the hurt assert needs a tag
        // that the fighter's script reacts to.
        Hit(f, hurtTag);
        Assert.True(Flag(f, "hurt"), "hurt");
        Assert.False(Flag(f, "att"), "attacks while hurt");
        // The die callback lowers the Mau of the fighter's own side to zero: HealthEne for an
        // opponent, HealthPla for an ally.
        die();
        // Waits up to 300 frames for hurt to clear, so the checks below see att after the hurt
        // state has ended rather than during it.
        for (int i = 0; i < 300 && Flag(f, "hurt"); i++) Game.Wait(Game.Frame);
        // For 30 frames the target is moved back to the recorded offset every frame, and att must
        // stay false on each one.
        for (int i = 0; i < 30; i++)
        {
            target.position = f.transform.position + near;
            Game.Wait(Game.Frame);
            Assert.False(Flag(f, "att"), "attacks once dead");
        }
    }

    [Theory, MemberData(nameof(Each))]
    public void EachOpponentStopsItsAttackWhileHurtAndOnceDefeated(int k)
    {
        var me = Match(15);
        var foe = Object.Instantiate(Prefabs.Fighter(Scenes.Enemies[k - 1], false), new Vector3(-3, -3), Quaternion.identity);
        AttackStopsWhileHurtAndAtDeath(foe, me.transform, "danh", () => HealthEne.Mau = 0);
    }

    [Theory, MemberData(nameof(Each))]
    public void EachAllyStopsItsAttackWhileHurtAndOnceDefeated(int k)
    {
        Match(15);
        var foe = Target.Make("ene", new Vector3(2, -3));
        var ally = Object.Instantiate(Prefabs.Fighter(Scenes.Allies[k - 1], true), new Vector3(5, -3), Quaternion.identity);
        AttackStopsWhileHurtAndAtDeath(ally, foe.transform, "danh1", () => HealthPla.Mau = 0);
    }

    [Fact]
    public void AHeldAttackStrikesEachCycleUntilAnIdleFighterAtTheWallFalls()
    {
        var me = Match(15);
        // Puts the player's fighter at x = -14.3 with the SakurraEne opponent 2.3 units to its
        // right; no input is pressed, so the player's fighter stays idle.
        me.transform.position = new Vector3(-14.3f, -3.55f);
        Object.Instantiate(Prefabs.Fighter("SakurraEne", false), new Vector3(-12, -3.55f), Quaternion.identity);
        // Allows up to 600 steps of 0.1 s, which is 60 s, for the lose screen; the asserts then
        // require Mau to be exactly 0, not merely below it.
        for (int i = 0; i < 600 && !Shown("lose"); i++) Game.Wait(0.1f);
        Assert.Equal(0, HealthPla.Mau);
        Assert.True(Shown("lose"));
    }

    [Fact]
    public void SightStartsAnAttackHitsHurtAndDeathStopsIt()
    {
        var me = Match(15);
        var foe = Object.Instantiate(Prefabs.Fighter("NarutoEne", false), new Vector3(-4, -3.55f), Quaternion.identity).GetComponent<NarutoEne>();
        // After 0.1 s neither sight nor att may be set yet; the loop then gives the foe up to 60
        // frames to see the fighter and start attacking.
        Game.Wait(0.1f);
        Assert.False(foe.sight || foe.att);
        for (int i = 0; i < 60 && !foe.att; i++) Game.Wait(Game.Frame);
        Assert.True(foe.sight && foe.sightAtt && foe.att);
        Game.Wait(0.2f);
        Assert.True(HealthPla.Mau < 10);

        // A danh1 hit leaves hurt false on NarutoEne, while a danh hit sets both hurt and hurt1.
        Hit(foe.gameObject, "danh1");
        Assert.False(foe.hurt);
        Hit(foe.gameObject, "danh");
        Assert.True(foe.hurt && foe.hurt1);
        Game.Wait(1);
        // One second after the danh hit, HealthEne.Mau must equal 10 - hu1 to one decimal place;
        // for example, a hu1 of 1.5 would leave 8.5.
        Assert.Equal(10 - foe.hu1, HealthEne.Mau, 1);

        HealthEne.Mau = 0;
        // Moves the player's fighter to 1.5 units left of the defeated foe, inside its reach, so
        // any attack still running would land.
        me.transform.position = foe.transform.position + new Vector3(-1.5f, 0);
        Game.Wait(0.2f);
        Assert.True(foe.chet);
        Assert.False(Shown("danhBox"));
        // Player health is sampled after the foe's death and must stay unchanged over the next 3
        // s.
        float pla = HealthPla.Mau;
        Game.Wait(3);
        Assert.Equal(pla, HealthPla.Mau);
    }
}
