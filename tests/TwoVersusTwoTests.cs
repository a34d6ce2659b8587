/*
 * Picks four fighters through the 2v2 menus and checks the pla1, pla11, pla2 and pla22 keys and
 * the four spawned root fighters in order. It then attacks until win, lose or draw shows, and
 * exits to Menu.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TwoVersusTwoTests : Play
{
    [Fact]
    public void FourChoicesSpawnBothSidesAndTheMatchEndsInAResult()
    {
        Random.InitState(2);
        Press("Fightt", "VS2", "con15", "con3", "con1", "con2");
        Assert.Equal(new[] { 15, 3, 1, 2 }, new[] { "pla1", "pla11", "pla2", "pla22" }.Select(k => PlayerPrefs.GetInt(k)));
        Press("VS2");
        Game.Wait(3);
        // Only root objects tagged pla or ene count, so child parts that carry those tags are left
        // out.
        var names = Engine.Objects.Where(g => g.transform.parent == null && (g.tag == "pla" || g.tag == "ene")).Select(g => g.name);
        Assert.Equal(new[] { "Narutoo(Clone)", "GaraPla(Clone)", "DanzEne(Clone)", "DiedaEne(Clone)" }, names);
        for (int i = 0; i < 600 && !new[] { "win", "lose", "draw" }.Any(Shown); i++)
        {
            Press("eAttackkkk");
            Game.Press("fSkill1");
            Game.Press("gSkill2");
            Game.Wait(0.3f);
        }
        Assert.Contains(new[] { "win", "lose", "draw" }, Shown);
        Game.Wait(2.1f);
        Press("Thoat");
        Assert.Equal("Menu", Engine.SceneName);
    }
}
