/*
 * Plays whole matches and single mechanics with the fighter that con15 and Match(15) select, whose
 * script is Narutoo. It checks stage unlocks, jumping, damage over time, cooldowns, the
 * skill-three form, launches, pause and sound, draws and the exit ad. Random.InitState seeds fix
 * the outcome of the tests that depend on chance, so changing a seed, or the number of random
 * draws before the checked moment, can change the result. Health checks read HealthPla.Mau and
 * HealthEne.Mau and treat 10 as full.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MatchTests : Play
{
    [Fact]
    public void StageOneWonWithNarutoUnlocksStageTwo()
    {
        Random.InitState(3);
        Press("Adva", "Adv1", "con15", "VS1");
        Game.Wait(3);
        for (int i = 0; i < 400 && !Shown("win") && !Shown("lose"); i++)
        {
            var me = GameObject.FindGameObjectWithTag("pla").transform;
            var foe = GameObject.FindGameObjectWithTag("ene").transform;
            // Each step walks toward the opponent by comparing x, then presses cThoi and attacks.
            // Game.Press returns whether the press happened, and its result is ignored here, so
            // the skills are tried on every step whether or not they are ready.
            Press(foe.position.x < me.position.x ? "cLeft" : "cRight", "cThoi", "eAttackkkk");
            Game.Press("fSkill1");
            Game.Press("gSkill2");
            Game.Wait(0.3f);
        }
        Assert.True(Shown("win"));
        // Winning stage one must save tiep as 2, and back on the map the stage buttons must be
        // exactly Adv1 and Adv2.
        Assert.Equal(2, PlayerPrefs.GetInt("tiep"));
        Game.Wait(3);
        Press("Thoat", "Adva");
        Assert.Equal(new[] { "Adv1", "Adv2" }, Game.Buttons().Select(b => b.call).Where(c => c.StartsWith("Adv")));
    }

    [Fact]
    public void GroundCheckAllowsOneAirJump()
    {
        var me = Match(15).GetComponent<Narutoo>();
        var body = me.GetComponent<Rigidbody2D>();
        Assert.True(me.ground);
        Press("dJumpp");
        Game.Wait(0.2f);
        Assert.False(me.ground);
        // The second press in the air sets doubleJump; the third must not raise vertical speed, so
        // only one air jump is allowed.
        Press("dJumpp");
        Assert.True(me.doubleJump);
        Game.Wait(0.1f);
        float vy = body.velocity.y;
        Press("dJumpp");
        Assert.True(body.velocity.y < vy);
        Game.Wait(2);
        Assert.True(me.ground);
        Assert.False(me.doubleJump);
    }

    [Fact]
    public void LightHitsDrainOnePerSecondAndHeavyHitsTwo()
    {
        var me = Match(15);
        var n = me.GetComponent<Narutoo>();
        Hit(me, "danh1");
        Game.Wait(1);
        // A danh1 hit costs hu1 over one second, so a hu1 of 0.5 would leave 9.5; a cau1 hit then
        // costs 2 * hu2 in the next second. Both checks allow one decimal place.
        Assert.Equal(10 - n.hu1, HealthPla.Mau, 1);
        Hit(me, "cau1");
        Game.Wait(1);
        Assert.Equal(10 - n.hu1 - 2 * n.hu2, HealthPla.Mau, 1);
        // A danh hit does not set hurt on this fighter.
        Hit(me, "danh");
        Assert.False(n.hurt);
        // Starting from 0.1, a cau1 hit must leave health at exactly 0, not below it, and must set
        // chet.
        HealthPla.Mau = 0.1f;
        Hit(me, "cau1");
        Game.Wait(1);
        Assert.Equal(0, HealthPla.Mau);
        Assert.True(n.chet);
    }

    [Fact]
    public void SkillsWaitForTheirCooldownsAndShowWhenReady()
    {
        var me = Match(15).GetComponent<Narutoo>();
        Assert.False(Shown("b1"));
        // Before any wait no skill is ready: b1 is hidden and the fSkill1 press fails. After 0.1 s
        // b1 shows, while gSkill2 and hSkill3 still refuse.
        Assert.False(Game.Press("fSkill1"));
        Game.Wait(0.1f);
        Assert.True(Shown("b1"));
        Assert.False(Game.Press("gSkill2") || Game.Press("hSkill3"));
        Press("fSkill1");
        Assert.False(Shown("b1"));
        Assert.False(Game.Press("fSkill1"));
        Assert.True(me.sk1);
        Game.Wait(0.7f);
        // The PaperBull shot exists 0.7 s after the press, and b1 shows again after a further max1
        // seconds.
        Assert.NotNull(GameObject.Find("PaperBull(Clone)"));
        Game.Wait(me.max1);
        Assert.True(Shown("b1"));
        Assert.True(Shown("b2"));
        Press("gSkill2");
        Assert.False(Shown("b2"));
        Assert.True(Shown("cauBox"));
        // With gSkill2 running, an fSkill1 press leaves sk1 false.
        Press("fSkill1");
        Assert.False(me.sk1);
    }

    [Fact]
    public void SkillThreeFormIsSlowAndTakesNoHurt()
    {
        var me = Match(15);
        var n = me.GetComponent<Narutoo>();
        WhenShown("hSkill3");
        Game.Wait(0.1f);
        Assert.True(Shown("Giap"));
        // The form sets speed to 3 and jumpHigh to 0; once the form ends, speed is back at 10.
        Assert.Equal(3, n.speed);
        Assert.Equal(0, n.jumpHigh);
        Hit(me, "danh1");
        Assert.False(n.hurt);
        Assert.Equal(10, HealthPla.Mau);
        Press("fSkill1");
        Game.Wait(0.3f);
        Assert.NotNull(GameObject.Find("bomo(Clone)"));
        Game.Wait(1);
        Assert.NotNull(GameObject.Find("JuBiBi(Clone)"));
        Game.Wait(10);
        Assert.False(n.sk3);
        Assert.False(Shown("Giap"));
        Assert.Equal(10, n.speed);
    }

    [Fact]
    public void OneHitInEightLaunches()
    {
        Random.InitState(1);
        var me = Match(15);
        var body = me.GetComponent<Rigidbody2D>();
        var n = me.GetComponent<Narutoo>();
        bool launched = false, pushed = false;
        // Each round puts a fresh trigger tagged danh1 half a unit to the fighter's left and
        // destroys it after one frame. die set means a launch up and away; otherwise the hit is a
        // sideways push with no upward speed. With seed 1, up to 60 rounds must produce both
        // outcomes.
        for (int i = 0; i < 60 && !(launched && pushed); i++)
        {
            me.transform.position = new Vector3(0, -3.55f);
            var hit = new GameObject("hit") { tag = "danh1" };
            hit.transform.position = new Vector3(-0.5f, -3.55f);
            hit.AddComponent<Rigidbody2D>().gravityScale = 0;
            hit.AddComponent<BoxCollider2D>().isTrigger = true;
            Game.Wait(Game.Frame);
            if (n.die) { launched = true; Assert.True(body.velocity.y > 5 && body.velocity.x > 5); }
            else { pushed = true; Assert.True(body.velocity.x > 3 && body.velocity.y <= 0); }
            Object.Destroy(hit);
            Game.Wait(1);
        }
        Assert.True(launched && pushed);
    }

    [Fact]
    public void PauseFreezesTimersAndCoroutinesAndSoundButtonsToggle()
    {
        PlayerPrefs.SetInt("pla1", 15);
        Engine.Load("Adventure");
        Game.Wait(1);
        Press("Dung");
        Assert.True(Shown("pauMe"));
        Game.Wait(3);
        // Three seconds of pause must not let the NarutoControll clone appear.
        Assert.Null(GameObject.Find("NarutoControll(Clone)"));
        Press("Tieppp");
        Assert.False(Shown("pauMe"));
        Game.Wait(1.6f);
        var me = GameObject.Find("Narutoo(Clone)").GetComponent<Narutoo>();
        float t1 = me.t1;
        Press("Dung");
        Assert.False(Shown("Chan"));
        Game.Wait(1);
        // t1 must not change during one second of pause.
        Assert.Equal(t1, me.t1);
        Press("AudiOff");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Shown("AudiON") && !Shown("AudiOff"));
        Press("Ve");
        Assert.Equal("Menu", Engine.SceneName);
        // Leaving through Ve must restore Time.timeScale to 1, and the sound choice must carry
        // over into the next match's pause menu.
        Assert.Equal(1, Time.timeScale);
        Press("Adva", "Adv1", "con15", "VS1", "Dung");
        Assert.True(Shown("AudiON") && !Shown("AudiOff"));
        Press("AudiON");
        Assert.Equal(1, AudioListener.volume);
        Assert.True(Shown("AudiOff") && !Shown("AudiON"));
    }

    [Theory, InlineData("Adventure"), InlineData("Match2v2")]
    public void BothSidesAtOrBelowZeroShowADraw(string scene)
    {
        PlayerPrefs.SetInt("pla1", 15);
        Engine.Load(scene);
        Game.Wait(1);
        // -1 on one side and 0 on the other both count as at or below zero, and must give a draw
        // within 1.1 s.
        HealthEne.Mau = -1;
        HealthPla.Mau = 0;
        Game.Wait(1.1f);
        Assert.True(Shown("draw"));
    }

    [Fact]
    public void ExitLeavesThroughTheKeptInterstitial()
    {
        Game.Wait(1);
        var ad = Object.FindObjectOfType<QCfull>();
        Press("Adva", "Adv1", "con15", "VS1");
        // The same QCfull instance survives the scene changes, and its private inte field is read
        // by reflection to check that the interstitial was shown on exit.
        Assert.Same(ad, Object.FindObjectOfType<QCfull>());
        HealthEne.Mau = 0;
        Game.Wait(3.2f);
        Press("Thoat");
        Assert.Equal("Menu", Engine.SceneName);
        var shown = (InterstitialAd)typeof(QCfull).GetField("inte", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ad);
        Assert.True(shown.shown);
    }
}
