/*
 * Plays each of the 26 fighters through its control buttons against a target and checks that
 * moving, the plain attack and each of the three skills reach that target. The shared fields me
 * and foe carry state between Face, Reached and the test, so Face must run only after Match has
 * assigned me. Reached counts the target as reached when it records a hit, when HealthEne.Mau
 * falls below 10, or when the target has been pushed more than one unit from its spot.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class FighterTests : Play
{
    public static TheoryData<int> Each = new TheoryData<int>(Enumerable.Range(1, 26));

    /// <summary>Skills whose effect acts on the fighter itself (a form that strikes through
    /// its attack), as "Fighter:button".</summary>
    static readonly string[] OnSelf =
    {
        "Danzoz:hSkill3", "Diedara:hSkill3", "Gaaraa:hSkill3", "Hashi:hSkill3", "Itachhii:hSkill3",
        "Madar:hSkill3", "Narutoo:hSkill3", "Sasukke:hSkill3", "ShiS:hSkill3",
    };

    static GameObject me;

    /// <summary>Puts the fighter, settled and facing right, 2 units left of the target.</summary>
    static void Face()
    {
        Game.Wait(0.2f);
        // Turns the fighter right with cRight and then cThoi, then places it at x = -6, two units
        // left of the target at x = -4. Clearing the hit list lets Reached count only new hits.
        Press("cRight", "cThoi");
        me.transform.position = new Vector3(-6, -3.5f, me.transform.position.z);
        foe.transform.position = new Vector3(-4, -3.5f);
        foe.hits.Clear();
        Game.Wait(0.3f);
    }

    static bool Reached(float seconds, Vector3 at)
    {
        for (float t = 0; t < seconds; t += 0.1f)
        {
            Game.Wait(0.1f);
            if (foe.hits.Count > 0 || HealthEne.Mau < 10 || (foe.transform.position - at).magnitude > 1) return true;
        }
        return false;
    }

    [Theory, MemberData(nameof(Each))]
    public void EachFighterPlaysThroughItsControlAndItsSkillsReachAnOpponent(int k)
    {
        string name = Scenes.Fighters[k - 1];
        me = Match(k, target: true);
        Assert.Equal(name + "(Clone)", me.name);
        Face();
        Press("cLeft");
        Game.Wait(0.3f);
        Assert.True(me.transform.position.x < -6.5f, "cLeft moves");
        Press("cThoi");
        Face();
        Press("eAttackkkk");
        Assert.True(Reached(1, foe.transform.position), "the attack reaches");
        var b = new[] { "b1", "b2", "b3" };
        var skills = new[] { "fSkill1", "gSkill2", "hSkill3" };
        for (int i = 0; i < 3; i++)
        {
            // Waits up to 30 s for the b1, b2 or b3 indicator that shows the matching skill is
            // ready.
            for (int w = 0; w < 300 && !Shown(b[i]); w++) Game.Wait(0.1f);
            Assert.True(Shown(b[i]), skills[i] + " gets ready");
            Face();
            Press(skills[i]);
            // A skill listed in OnSelf acts on the fighter itself, so the attack button is pressed
            // 0.5 s later for its effect to strike.
            if (OnSelf.Contains(name + ":" + skills[i]))
            {
                Game.Wait(0.5f);
                Press("eAttackkkk");
            }
            Assert.True(Reached(5, foe.transform.position), skills[i] + " reaches the opponent");
            Game.Wait(1);
        }
    }

    [Fact]
    public void DanzozSkillOneGivesNoControlBackWhileItsFormHoldsIt()
    {
        var d = Match(1).GetComponent<Danzoz>();
        // Uses fSkill1 while the hSkill3 form is active; activee stays false for at least 1.2 s
        // and is true again within 4.2 s of the presses.
        WhenShown("hSkill3", "fSkill1");
        Game.Wait(1.2f);
        Assert.True(d.sk3);
        Assert.False(d.activee);
        Game.Wait(3);
        Assert.True(d.activee);
    }
}
