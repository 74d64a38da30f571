/*
 * Each fact drives the built game through Game's console commands, advances simulated time with
 * "wait", and then checks component fields, scene objects, PlayerPrefs or the log for one
 * behaviour. Game and the engine are static and shared, and the assembly attribute runs tests one
 * at a time, so every test starts from Fresh. Play loads a scene and by default deactivates the
 * enemy manager, so only the enemies a test spawns itself appear. Hit spawns the first enemy
 * prefab on a target and then waits.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

// one short test a job of shared/JOBS.md, through the scenes the example builds
public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for every fact, so this clears the log, saved prefs, held keys
    /// and touch before each test.
    /// </summary>
    public JobTests() { Fresh(); }

    [Fact]
    public void SplashFadesTheLogoThenLoadsTheMainTable()
    {
        // After 2.6 s the logo must be mid-fade, with alpha strictly between full and none, and
        // the scene still logo. Another 0.3 s must see the log report mainTable.
        Do("load logo", "wait 2.6");
        Assert.Equal("logo", Engine.sceneName);
        Assert.InRange(Get<Image>("logo").color.a, 0.01f, 0.99f);
        Do("wait 0.3");
        Assert.Contains("scene: mainTable", log);
    }

    [Fact]
    public void MainMenuButtonsShowTheModesWithTheirBestScoresAndLoadTheScenes()
    {
        // The prefs are set before loading, so the menu reads score and score2 when startButton is
        // clicked. Each later click must change Engine.sceneName within one 0.02 s wait.
        Do("pref score 120", "pref score2 45", "load mainTable", "click MainTableButton startButton", "wait 0.02");
        Assert.Equal("your best score:120", Get<Text>("bestScore").text);
        Assert.Equal("your best score:45", Get<Text>("bestScore2").text);
        // The pairs run in order. backMainTable appears twice to return from score and from about,
        // so the next button is on the main table again.
        foreach (var (button, scene) in new[] { ("scoreButton", "score"), ("backMainTable", "mainTable"), ("aboutButton", "about"), ("backMainTable", "mainTable"), ("storeButton", "store") })
        {
            Do("click MainTableButton " + button, "wait 0.02");
            Assert.Equal(scene, Engine.sceneName);
        }
    }

    [Fact]
    public void AboutScrollsTheCreditsUpAndStopsAt1092()
    {
        // At 10 s the credits must stand at y 500, rounded to whole units. By 25 s they must sit
        // between 1092 and 1093 with the scrolling component disabled, so the movement ends there
        // and does not run on.
        Do("load about", "wait 10");
        Assert.Equal(500, Get<RectTransform>("credits").anchoredPosition.y, 0);
        Do("wait 15");
        Assert.InRange(Get<RectTransform>("credits").anchoredPosition.y, 1092, 1093);
        Assert.False(Get<about>("credits").enabled);
    }

    [Fact]
    public void NamingKeepsAGoodNameAndShowsTheTopPanelAtOnceAndNextTime()
    {
        // OK with a valid name stores it and sets haveName to 1, and the NoName panel is replaced
        // by top at once. The second load checks that the saved prefs alone bring top back.
        Do("load score", "wait 0.02", "type NameInput pilot", "click NameInput OKButton");
        Assert.Equal("pilot", PlayerPrefs.GetString("name"));
        Assert.Equal(1, PlayerPrefs.GetInt("haveName"));
        Assert.Null(Find("NoName"));
        Assert.NotNull(Find("top"));
        Do("load score", "wait 0.02");
        Assert.NotNull(Find("top"));
    }

    [Fact]
    public void PlaneChoiceKeepsOnlyThePlaneAndButtonNamed()
    {
        // The pref is set before load. Plane 1 gives exactly one Plane(Clone) with sprite plane_1,
        // keeps button_1 and removes button_0.
        Do("pref plane 1", "load main", "wait 0.02");
        Assert.Equal(1, Count("Plane(Clone)"));
        Assert.Equal("plane_1", Get<SpriteRenderer>("Plane(Clone)").sprite.name);
        Assert.NotNull(Find("button_1"));
        Assert.Null(Find("button_0"));
    }

    [Fact]
    public void FlyingFollowsTheArrowKeysAndThePad()
    {
        Play("main");
        // One second of right and up together must bring the plane to (-1, 4) to two decimals.
        Do("hold RightArrow", "hold UpArrow", "wait 1", "release RightArrow", "release UpArrow");
        Assert.Equal(-1, Plane.transform.position.x, 2);
        Assert.Equal(4, Plane.transform.position.y, 2);
        // A touch at (100, 200) deflects the pad fully left (x = -1). In 0.5 s the plane goes from
        // -1 to between -3.1 and -2.8, which is roughly 4 units a second at full deflection.
        Do("touch 100 200", "wait 0.5");
        Assert.Equal(-1, Plane.pad.x);
        Assert.InRange(Plane.transform.position.x, -3.1f, -2.8f);
        // Lifting the finger must zero pad.x and recentre the pad's image within one frame.
        Do("untouch", "wait 0.02");
        Assert.Equal(0, Plane.pad.x);
        Assert.Equal(0, Get<RectTransform>("Pad").anchoredPosition.x);
    }

    [Fact]
    public void ShootingFiresWhileBulletsLastAndABulletEndsOnAnEnemyWithABang()
    {
        Play("main");
        // The magazine starts at 200, as the cap test's 200 + ... shows. Holding X for 0.1 s plus
        // one Fire click leaves 198, so two shots in all, which matches the two bullet(Clone)
        // objects.
        Do("hold X", "wait 0.1", "click Plane(Clone) Fire", "wait 0.02");
        Assert.Equal(198, Plane.BulletNum_left);
        Assert.Equal("198", Get<Text>("BulletNum").text);
        Assert.Equal(2, Count("bullet(Clone)"));
        var bullet = Find("bullet(Clone)");
        // Straight bullets fly right at 6 units a second.
        Assert.Equal(6, bullet.GetComponent<Rigidbody2D>().velocity.x);
        // Enemy prefab 3 is placed 0.3 units ahead of the bullet so that they meet within one
        // frame. One bullet is removed and a bang appears.
        Spawn(Enemy(3), bullet.transform.position + new Vector3(0.3f, 0, 0));
        Do("wait 0.02");
        Assert.Equal(1, Count("bullet(Clone)"));
        var bang = Find("bang(Clone)");
        // The bang must leave the scene within a frame once its sprite is enemy_pic_21, so the
        // test sets that sprite directly instead of waiting for it.
        bang.GetComponent<SpriteRenderer>().sprite = new Sprite("enemy_pic_21");
        Do("wait 0.02");
        Assert.DoesNotContain(bang, Engine.sceneObjects);
    }

    [Fact]
    public void JumpHidesThePlaneAndDashesUnhurtThenBringsItBack()
    {
        Play("main");
        // One frame after Z the jump is under way: the tag is Untagged, the control script and
        // sprite are off, and one smoke has appeared.
        Do("hold Z", "wait 0.02");
        var plane = Plane;
        Assert.Equal("Untagged", plane.tag);
        Assert.False(plane.enabled);
        Assert.False(plane.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(1, Count("smoke(Clone)"));
        // An enemy spawned right on the hidden plane must leave HP at its full 3.
        Spawn(Enemy(3), plane.transform.position);
        Do("wait 0.3");
        Assert.Equal(3, plane.HP);
        // By about 0.72 s the plane is back as player and visible, with x between -2.2 and -1.9. A
        // second smoke appears on its return.
        Do("wait 0.4");
        Assert.Equal("player", plane.tag);
        Assert.True(plane.enabled && plane.GetComponent<SpriteRenderer>().enabled);
        Assert.InRange(plane.transform.position.x, -2.2f, -1.9f);
        Assert.Equal(2, Count("smoke(Clone)"));
    }

    [Fact]
    public void BuffsAreDroppedAndFloatLeftUntilThePlaneTakesThem()
    {
        Play("main");
        // Within 7 s a buff_3 drop exists and drifts left at 1.5 units a second. With HP lowered
        // to 1, the plane has taken it by 16.5 s, so HP is 2 and the drop is gone.
        Do("wait 7");
        var buff = Find("buff_3(Clone)");
        Assert.Equal(-1.5f, buff.GetComponent<Rigidbody2D>().velocity.x);
        Plane.HP = 1;
        Do("wait 9.5");
        Assert.Equal(2, Plane.HP);
        Assert.DoesNotContain(buff, Engine.sceneObjects);
    }

    [Fact]
    public void ShieldFromBuff1EndsEnemyShotsThenDrops()
    {
        Play("main");
        var shield = Find("shield");
        // Spawning SendBuff_1's buff on the plane switches on the shield's sprite within 0.04 s.
        Spawn(Find("SendBuff_1").GetComponent<SendBuff>().buff, Plane.transform.position);
        Do("wait 0.04");
        Assert.True(shield.GetComponent<SpriteRenderer>().enabled);
        // An enemy spawned 0.95 units to the right fires into the shield. After 0.1 s no enemy
        // bullet remains and HP is still 3.
        Spawn(Enemy(0), Plane.transform.position + new Vector3(0.95f, 0, 0));
        Do("wait 0.1");
        Assert.Equal(0, Count("bullet_enemy(Clone)"));
        Assert.Equal(3, Plane.HP);
        // Five seconds later both the shield's sprite and its collider are off.
        Do("wait 5");
        Assert.False(shield.GetComponent<SpriteRenderer>().enabled);
        Assert.False(shield.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void EnemiesAreSpawnedAndTheirShotsFlyThenEndOnTheGround()
    {
        // With calm false the manager keeps spawning, so enemies tagged enemy exist by 5 s. It is
        // then switched off so that the three prefabs spawned here are the only new enemies.
        Play("main", false);
        Do("wait 5");
        Assert.Contains(Engine.sceneObjects, o => o.tag == "enemy");
        Find("EnemyManager").SetActive(false);
        var shot = Spawn(Enemy(0), new Vector3(5, 2, 0));
        var follow = Spawn(Enemy(1), new Vector3(0, 2, 0));
        var bomb = Spawn(Enemy(2), new Vector3(3, -3.8f, 0));
        Do("wait 0.5");
        // In 0.5 s prefab 0 goes from x 5 to 3.5, which is 3 units a second leftward at a steady y
        // 2. Prefab 1 sinks from y 2 into 1 to 1.9. Prefab 2, placed at y -3.8, is already gone.
        Assert.Equal(3.5f, shot.transform.position.x, 1);
        Assert.Equal(2, shot.transform.position.y, 3);
        Assert.InRange(follow.transform.position.y, 1, 1.9f);
        Assert.DoesNotContain(bomb, Engine.sceneObjects);
    }

    [Fact]
    public void GettingHurtCostsAHeartBlinksAndAtZeroEndsThePlane()
    {
        Play("main");
        var plane = Plane;
        // The first hit costs a heart, sets the tag to hurt and hides heart2. The second hit lands
        // only 0.04 s later, while the plane is still hurt, and leaves HP at 2. After its 1.6 s
        // wait the tag is player again, and the next two hits reach 0.
        Hit(plane.gameObject, 1, "wait 0.04");
        Assert.Equal(2, plane.HP);
        Assert.Equal("hurt", plane.tag);
        Assert.False(Get<Image>("heart2").enabled);
        Hit(plane.gameObject, 1, "wait 1.6");
        Assert.Equal(2, plane.HP);
        Assert.Equal("player", plane.tag);
        Hit(plane.gameObject, 2);
        Assert.Equal(0, plane.HP);
        Assert.False(Get<Image>("heart0").enabled);
        // At zero HP the game-over sound plays, the music drops to volume 0.3 and the plane's
        // sprite is hidden.
        Assert.True(Get<AudioSource>("gameoverSound").played);
        Assert.Equal(0.3f, Get<AudioSource>("music").volume);
        Assert.False(plane.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void TheCarLosesHpToEnemiesAndItsBarShrinks()
    {
        Play("main");
        var car = Get<Car>("Car");
        // 4 HP gives a bar scale of 0.8 and 3 HP gives 0.6, so the scale is HP / 5. A second hit
        // only 0.5 s after the first costs nothing. The third, 1.6 s later, does.
        Hit(car.gameObject, 1, "wait 0.5");
        Assert.Equal(4, car.HP);
        Assert.Equal(0.8f, Find("CarHP").transform.localScale.x, 3);
        Hit(car.gameObject, 1);
        Assert.Equal(4, car.HP);
        Hit(car.gameObject, 1);
        Assert.Equal(3, car.HP);
        Assert.Equal(0.6f, Find("CarHP").transform.localScale.x, 3);
    }

    [Fact]
    public void ScoreCountsEightASecond()
    {
        // 2.02 s of play shows 16, which is 8 points a second times 2.
        Do("load main", "wait 2.02");
        Assert.Equal("16", Get<Text>("Score").text);
    }

    [Fact]
    public void GameOverStopsThePlayKeepsTheNewBestAndSlidesThePanelDown()
    {
        Play("main", false);
        // Three hits 1.5 s apart end the plane while the manager is still active. 0.1 s later the
        // score, car and plane scripts are all off.
        Hit(Find("Plane(Clone)"), 3, "wait 1.5");
        Do("wait 0.1");
        var score = Get<Score>("Score");
        Assert.False(score.enabled || Get<Car>("Car").enabled || Plane.enabled);
        // Fresh cleared the prefs, so this score is a new best and is saved. No name is saved, and
        // scoreOnline stays 0.
        Assert.Equal("SCORE:" + score.score_final, Get<Text>("GameOverText").text);
        Assert.True(Get<Text>("GameOverText").enabled && Find("Camera").GetComponent<UnityStandardAssets.ImageEffects.Blur>().enabled);
        Assert.Null(Find("EnemyManager"));
        Assert.NotNull(Find("NEW_score"));
        Assert.Equal(score.score_final, PlayerPrefs.GetInt("score"));
        Assert.Equal(0, PlayerPrefs.GetInt("scoreOnline"));
        // One second on, the panel's sliding script has stopped with the panel between y -20 and
        // 0. rePlay reloads main.
        Do("wait 1");
        Assert.False(Get<GameOver>("GameOver").enabled);
        Assert.InRange(Find("GameOver").transform.position.y, -20, 0);
        Do("click GameOver rePlay", "wait 0.02");
        Assert.Equal("main", Engine.sceneName);
    }

    [Fact]
    public void GameOver2KeepsTheSecondModesBestAndGoesBack()
    {
        Play("main 2", false);
        // In mode 2, five hits on the car 1.1 s apart end the game. The best goes to score2 and
        // leaves score at 0. A second game then checks that backTable returns to mainTable.
        Hit(Find("Car"), 5, "wait 1.1");
        Assert.NotNull(Find("NEW_score"));
        Assert.Equal(Get<Score>("Score").score_final, PlayerPrefs.GetInt("score2"));
        Assert.Equal(0, PlayerPrefs.GetInt("score"));
        Do("click GameOver rePlay", "wait 0.02");
        Assert.Equal("main 2", Engine.sceneName);
        Play("main 2", false);
        Hit(Find("Car"), 5, "wait 1.1");
        Do("click GameOver backTable", "wait 0.02");
        Assert.Equal("mainTable", Engine.sceneName);
    }

    [Fact]
    public void FinalKillFillsTurnsRedAndLaunchesTheKiller()
    {
        Do("load main", "wait 0.02");
        var kill = Get<FinalKill>("FinalKill");
        // 300 is above the 287 that the rule test shows is not enough. After clearValue the gauge
        // width reads 288, the value is 0, the colour is white again, and a killer stands at x
        // -2.9.
        kill.currentValue = 300;
        Do("wait 0.02", "click FinalKill clearValue");
        Assert.Equal(288, Get<RectTransform>("FinalKill").sizeDelta.x);
        Assert.Equal(0, kill.currentValue);
        Assert.Equal(new Color(1, 1, 1, 1), kill.image.color);
        var killer = Find("killer_0(Clone)");
        Assert.Equal(-2.9f, killer.transform.position.x, 3);
        // After 1.1 s the killer has lost its bang_blue_rorat child and flies right faster than
        // 2.5 units a second. Within 4 s more it has left the scene.
        Do("wait 1.1");
        Assert.Null(killer.transform.Find("bang_blue_rorat"));
        Assert.True(killer.GetComponent<Rigidbody2D>().velocity.x > 2.5f);
        Do("wait 4");
        Assert.Equal(0, Count("killer_0(Clone)"));
    }

    [Fact]
    public void SceneryLaysGroundTilesCloudsAndTurnsTheSky()
    {
        Do("load main", "wait 0.02");
        // Three map_ tiles exist at start. The first reaches x -28 at about 13.02 s and is removed
        // within 0.1 s, after which three tiles remain, the last two 17.58 apart.
        Assert.Equal(3, Engine.sceneObjects.Count(o => o.name.StartsWith("map_")));
        var first = Engine.sceneObjects.First(o => o.name.StartsWith("map_"));
        Do("wait 1.5");
        var cloud = Engine.sceneObjects.First(o => o.name.StartsWith("cloud_"));
        Do("wait 11.5");
        Assert.Equal(-28, first.transform.position.x, 0);
        Do("wait 0.1");
        Assert.DoesNotContain(first, Engine.sceneObjects);
        Assert.Equal(3, Get<MapManage>("MapManager").MapNum);
        var tiles = Engine.sceneObjects.Where(o => o.name.StartsWith("map_")).Select(o => o.transform.position.x).ToList();
        Assert.Equal(3, tiles.Count);
        Assert.Equal(17.58f, tiles[2] - tiles[1], 1);
        // The sky colour has moved off (1, 1, 0.7), and the camera background follows it. The
        // cloud noted at about 1.52 s is gone by about 26.1 s.
        var sky = Get<SkyColorManager>("SkyColorManager").color;
        Assert.NotEqual(new Color(1, 1, 0.7f), sky);
        Assert.Equal(sky, Get<Camera>("Camera").backgroundColor);
        Do("wait 13");
        Assert.DoesNotContain(cloud, Engine.sceneObjects);
    }
}
