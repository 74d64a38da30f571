/*
 * Each fact pins one rule that the job tests lean on. It sets a field or pref directly, then
 * checks the outcome one or two frames later. The Theory rows map inputs to the expected counts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

// the rules the jobs rest on
public class RuleTests
{
    public RuleTests() { Fresh(); }

    [Fact]
    public void BuffsAreCappedAttack5Hp3Bullets7()
    {
        Play("main");
        var plane = Plane;
        // buffs[1] to buffs[3] are the buffs of SendBuff_2 to SendBuff_4.
        var buffs = Enumerable.Range(1, 4).Select(i => Find("SendBuff_" + i).GetComponent<SendBuff>().buff).ToArray();
        plane.HP = 2;
        // Each buff kind is spawned more often than its cap allows. With HP at 2, two heals would
        // pass the cap of 3.
        foreach (var (buff, times) in new[] { (buffs[1], 5), (buffs[2], 2), (buffs[3], 7) })
            for (int i = 0; i < times; i++) Spawn(buff, plane.transform.position);
        Do("wait 0.02");
        Assert.Equal(5, plane.attackLevel);
        Assert.Equal(3, plane.HP);
        Assert.Equal(7, plane.BulletNum);
        // Every buff still adds to the bullets left, 10 per attack buff and 20 per bullet buff,
        // even past the cap: 200 + 50 + 140 = 390.
        Assert.Equal(200 + 5 * 10 + 7 * 20, plane.BulletNum_left);
        Assert.DoesNotContain(Engine.sceneObjects, o => o.tag == "buff");
    }

    [Theory]
    [InlineData(1, 1, 0, 0)]
    [InlineData(2, 2, 0, 0)]
    [InlineData(3, 3, 0, 0)]
    [InlineData(4, 4, 0, 0)]
    [InlineData(5, 5, 0, 0)]
    [InlineData(6, 5, 1, 0)]
    [InlineData(7, 5, 1, 1)]
    public void BulletPatternsFireUpAndDownShotsAt6And7(int bulletNum, int straight, int up, int down)
    {
        // Up to 5, BulletNum gives that many straight bullets. At 6 one bullet_up is added, and at
        // 7 a bullet_down as well, with vertical speeds 2 and -2.
        Play("main");
        Plane.BulletNum = bulletNum;
        Do("click Plane(Clone) Fire", "wait 0.02");
        Assert.Equal(straight, Count("bullet(Clone)"));
        Assert.Equal(up, Count("bullet_up(Clone)"));
        Assert.Equal(down, Count("bullet_down(Clone)"));
        if (up > 0) Assert.Equal(2, Find("bullet_up(Clone)").GetComponent<Rigidbody2D>().velocity.y);
        if (down > 0) Assert.Equal(-2, Find("bullet_down(Clone)").GetComponent<Rigidbody2D>().velocity.y);
    }

    [Fact]
    public void NoShotWithoutBulletsLeft()
    {
        Play("main");
        // With BulletNum_left at 0, neither the Fire click nor holding X fires.
        Plane.BulletNum_left = 0;
        Do("click Plane(Clone) Fire", "hold X", "wait 0.04");
        Assert.Equal(0, Count("bullet(Clone)"));
    }

    [Fact]
    public void TheBossComesOnceAfter800Points()
    {
        Play("main", false);
        var manager = Get<EnemyManager>("EnemyManager");
        // MaxAP is raised and spaceTime cut so that spawning is frequent. No boss comes in 2 s at
        // score 0, but exactly one comes after the score is set to 800, and bossNum counts it.
        manager.MaxAP = 100000;
        manager.spaceTime = 0.02f;
        Do("wait 2");
        Assert.Equal(0, Count("boss(Clone)"));
        Get<Score>("Score").score = 800;
        Do("wait 2");
        Assert.Equal(1, Count("boss(Clone)"));
        Assert.Equal(1, manager.bossNum);
    }

    [Fact]
    public void EnemiesComeFasterAfter1200And2000Points()
    {
        Play("main", false);
        var manager = Get<EnemyManager>("EnemyManager");
        var score = Get<Score>("Score");
        // 1199 leaves spaceTime at 0.5. 1200 sets APspeed and spaceTime to 0.2 each, and 2000 sets
        // them to 0.25 and 0.15.
        score.score = 1199;
        Do("wait 0.04");
        Assert.Equal(0.5f, manager.spaceTime);
        score.score = 1200;
        Do("wait 0.02");
        Assert.Equal((0.2f, 0.2f), (manager.APspeed, manager.spaceTime));
        score.score = 2000;
        Do("wait 0.02");
        Assert.Equal((0.25f, 0.15f), (manager.APspeed, manager.spaceTime));
    }

    [Theory]
    [InlineData("a@b")]
    [InlineData("a=b")]
    [InlineData("a&b")]
    [InlineData("a b")]
    [InlineData("")]
    public void NamingRefusesSpecialCharactersAndAnEmptyName(string name)
    {
        // Every refused name, including the empty one, leaves haveName at 0 and NoName showing.
        Do("load score", "wait 0.02", "type NameInput " + name, "click NameInput OKButton");
        Assert.Equal("名字含有特殊字符", Get<Text>("info").text);
        Assert.Equal(0, PlayerPrefs.GetInt("haveName"));
        Assert.NotNull(Find("NoName"));
    }

    [Theory]
    [InlineData(260, 280, 0.6f, 0.8f)]
    [InlineData(900, 200, 0, 0)]
    public void PadPointsFromItsCentreToTheFingerOnTheLeftHalf(float x, float y, float padX, float padY)
    {
        // (260, 280) yields (0.6, 0.8), a vector of length exactly 1. x 900 is past 640, half of
        // the stub's 1280 width, and leaves the pad at 0.
        Play("main");
        Do($"touch {x} {y}", "wait 0.02");
        var pad = Get<Pad>("Pad");
        Assert.Equal(padX, pad.x, 3);
        Assert.Equal(padY, pad.y, 3);
    }

    [Fact]
    public void HurtBlinksEveryFlashSpaceTimeThenTurnsBack()
    {
        Play("main");
        var render = Plane.GetComponent<SpriteRenderer>();
        // 0.14 s after the hit the sprite is half transparent, and 0.1 s later it is opaque again.
        // After 1.4 s more the colour is plain white and beHurt is disabled.
        Hit(Plane.gameObject, 1, "wait 0.14");
        Assert.Equal(0.5f, render.color.a, 3);
        Do("wait 0.1");
        Assert.Equal(1, render.color.a, 3);
        Do("wait 1.4");
        Assert.Equal(new Color(1, 1, 1, 1), render.color);
        Assert.False(Plane.GetComponent<beHurt>().enabled);
    }

    [Fact]
    public void GameOverKeepsNoWorseScoreUnlocksBlueAt2000AndGoesBack()
    {
        // A saved 99999 beats this 2000 run, so the pref is kept and no NEW_score appears.
        // Reaching 2000 still sets blue to 1.
        Do("pref score 99999");
        Play("main");
        Get<Score>("Score").score = 2000;
        Hit(Plane.gameObject, 3);
        Assert.Equal(99999, PlayerPrefs.GetInt("score"));
        Assert.Null(Find("NEW_score"));
        Assert.Equal(1, PlayerPrefs.GetInt("blue"));
        Do("click GameOver backTable", "wait 0.02");
        Assert.Equal("mainTable", Engine.sceneName);
    }

    [Fact]
    public void FinalKillLaunchesNothingUntilFull()
    {
        Play("main");
        // 287 is not full. clearValue changes nothing, the colour stays white and no killer is
        // launched.
        Get<FinalKill>("FinalKill").currentValue = 287;
        Do("wait 0.02", "click FinalKill clearValue", "wait 0.02");
        Assert.Equal(287, Get<FinalKill>("FinalKill").currentValue);
        Assert.Equal(new Color(1, 1, 1, 1), Get<Image>("FinalKill").color);
        Assert.Equal(0, Count("killer_0(Clone)"));
    }
}
