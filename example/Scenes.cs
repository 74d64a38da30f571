// The host's part of the Unity engine: each scene of the game built in code, with the objects, children, tags,
// prefabs and field values its scripts use. Art is blank: a Sprite is only its name, a collider only its box.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
    public static readonly string[] names = { "logo", "mainTable", "main", "main 2", "score", "about", "store" };

    /// <summary>
    /// Called by Engine.LoadScene after the previous scene's objects, coroutines and timers are
    /// cleared; each GameObject made here joins the scene when it is constructed, and a name with
    /// no case builds nothing.
    /// </summary>
    public static void Build(string name)
    {
        switch (name)
        {
            case "logo":
                var logo = Ui("logo");
                // The same Image is both on the logo object and in the script's logo field.
                logo.AddComponent<ScenseLoad>().logo = logo.AddComponent<Image>();
                break;
            case "mainTable": MainTable(); break;
            case "main": Main(typeof(GameOver)); break;
            case "main 2": Main(typeof(GameOver_2)); break;
            case "score": Score(); break;
            case "about": Buttons(); Ui("credits").AddComponent<about>(); break;
        }
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to it: Pad at (0, 0) under
    /// padBase at (200, 200) sits at world (200, 200).
    /// </summary>
    static GameObject Go(string name, float x = 0, float y = 0, GameObject parent = null, Type type = null)
    {
        // Passing RectTransform as the type makes the constructor use it as the transform instead
        // of a plain Transform.
        var go = type == null ? new GameObject(name) : new GameObject(name, type);
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Ui(string name, float x = 0, float y = 0, GameObject parent = null) => Go(name, x, y, parent, typeof(RectTransform));

    static Text Label(string name, GameObject parent) => Ui(name, 0, 0, parent).AddComponent<Text>();

    /// <summary>
    /// An inactive object and all its children are skipped by the frame loop, by the overlap test
    /// and by GameObject.Find until SetActive(true).
    /// </summary>
    static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }

    /// <summary>
    /// The frame loop moves an object with a Rigidbody2D by its velocity each frame, and the
    /// overlap test uses this box, width by height, centred on the object.
    /// </summary>
    static GameObject Body(GameObject go, float width, float height, string tag)
    {
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<Collider2D>().size = new Vector2(width, height);
        go.tag = tag;
        return go;
    }

    static SpriteRenderer Art(GameObject go, string sprite)
    {
        var render = go.AddComponent<SpriteRenderer>();
        render.sprite = new Sprite(sprite);
        return render;
    }

    /// <summary>
    /// Added disabled, so the frame loop sends it no Start or Update until a script sets enabled.
    /// </summary>
    static beHurt Hurt(GameObject go, float protectTime)
    {
        var hurt = go.AddComponent<beHurt>();
        hurt.protectTime = protectTime;
        hurt.flashSpaceTime = 0.1f;
        hurt.enabled = false;
        return hurt;
    }

    /// <summary>
    /// The shared button bar of the table, score and about scenes.
    /// </summary>
    static MainTableButton Buttons() => Ui("MainTableButton").AddComponent<MainTableButton>();

    static void MainTable()
    {
        // The panel starts hidden, and its two best-score labels are its children, so they hide
        // and show with it.
        var panel = Hidden(Ui("modePanel"));
        Label("bestScore", panel).gameObject.AddComponent<GetScore>();
        Label("bestScore2", panel).gameObject.AddComponent<GetScore_2>();
        Buttons().switchButton = panel;
        var update = Ui("checkUpdate").AddComponent<checkUpdate>();
        update.v = "1.0";
        update.button = Hidden(Ui("updateButton"));
        update.log = Hidden(Ui("logPanel"));
        // logText is a child of the hidden log panel, so it stays inactive until the panel is
        // shown.
        update.logText = Label("logText", update.log);
    }

    static void Score()
    {
        Buttons();
        var noName = Ui("NoName");
        // The input and the info label are both children of NoName, so hiding NoName hides both.
        var input = Ui("NameInput", 0, 0, noName);
        input.AddComponent<Text>();
        var giveName = input.AddComponent<GiveName>();
        giveName.info = Label("info", noName);
        giveName.NoName = noName;
        giveName.top = Hidden(Ui("top"));
        Board("board1", typeof(GetWorldScore));
        Board("board2", typeof(GetWorldScore_2));
    }

    static void Board(string name, Type type)
    {
        var go = Ui(name);
        // dynamic lets one method fill GetWorldScore and GetWorldScore_2 through the same field
        // names; a field missing on either type throws RuntimeBinderException when the scene
        // loads.
        dynamic board = go.AddComponent(type);
        // Ten rows, each a name label and a score label, named like board1_name0 and
        // board1_score0.
        Text[] names = new Text[10], scores = new Text[10];
        for (int i = 0; i < 10; i++)
        {
            names[i] = Label(name + "_name" + i, go);
            scores[i] = Label(name + "_score" + i, go);
        }
        board.text = names;
        board.score = scores;
        board.gray = new Sprite("gray");
        board.blue = new Sprite("blue");
        board.button = new[] { Ui("last", 0, 0, go).AddComponent<Image>(), Ui("next", 0, 0, go).AddComponent<Image>() };
        board.infoText = Label("infoText", go);
    }

    /// <summary>
    /// Prefab only takes the object out of the scene list, so components can still be added
    /// afterwards, as with bang below.
    /// </summary>
    static GameObject Prefab(GameObject go) => Engine.Prefab(go);

    static void Main(Type gameOverType)
    {
        var cam = Go("Camera");
        var camera = cam.AddComponent<Camera>();
        var blur = cam.AddComponent<Blur>();
        blur.enabled = false;
        var sky = Go("SkyColorManager").AddComponent<SkyColorManager>();
        sky.Camera = camera;
        sky.colorMin = 0.6f;
        sky.speed = 0.002f;
        var music = Go("music").AddComponent<AudioSource>();
        var gameoverSound = Go("gameoverSound").AddComponent<AudioSource>();
        var pad = Ui("Pad", 0, 0, Ui("padBase", 200, 200)).AddComponent<Pad>();
        pad.gameObject.AddComponent<EventTrigger>().method = "Drag";

        var bang = Prefab(Go("bang"));
        Art(bang, "enemy_pic_15");
        bang.AddComponent<bang>();
        var bullets = new GameObject[3];
        // Three bullet prefabs with num 1, 2 and 3, in the order bullet, bullet_up, bullet_down,
        // each pointing at the bang prefab.
        for (int i = 0; i < 3; i++)
        {
            var bullet = Body(Go(i == 0 ? "bullet" : i == 1 ? "bullet_up" : "bullet_down"), 0.3f, 0.1f, "Untagged");
            var script = bullet.AddComponent<Bullet>();
            script.num = i + 1;
            script.bang = bang;
            bullets[i] = Prefab(bullet);
        }
        var smoke = Prefab(Go("smoke"));
        Art(smoke, "smoke");

        GameObject[] planes = new GameObject[3], buttons = new GameObject[3], killers = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Three planes stay in the scene but hidden, all named Plane(Clone), at (-5, 0), with
            // a 1 by 0.5 box tagged player.
            var plane = Hidden(Body(Go("Plane(Clone)", -5, 0), 1, 0.5f, "player"));
            Art(plane, "plane_" + i);
            plane.AddComponent<AudioSource>();
            Hurt(plane, 1.5f);
            // The shield is a child, so it follows the plane without a Rigidbody2D of its own; its
            // sprite and its 1.4 by 0.9 box start off until Shield.getShield turns them on.
            var shield = Go("shield", 0, 0, plane);
            shield.tag = "player";
            Art(shield, "shield").enabled = false;
            var shieldBox = shield.AddComponent<Collider2D>();
            shieldBox.size = new Vector2(1.4f, 0.9f);
            shieldBox.enabled = false;
            shield.AddComponent<Shield>().duration = 5;
            var control = plane.AddComponent<Control>();
            control.speed = 4;
            control.HP = 3;
            control.jumpTime = 0.6f;
            control.Bullet = bullets[0];
            control.Bullet_up = bullets[1];
            control.Bullet_down = bullets[2];
            control.smoke = smoke;
            control.pad = pad;
            control.shield = shield;
            control.audioSource = music;
            control.gameoverSound = gameoverSound;
            planes[i] = plane;
            buttons[i] = Hidden(Ui("button_" + i));
            // One killer prefab per plane, each with a bang_blue_rorat child; FinalKill gets the
            // whole array.
            var killer = Go("killer_" + i);
            killer.AddComponent<Rigidbody2D>();
            killer.AddComponent<KillerMover>();
            var spin = Go("bang_blue_rorat", 0, 0, killer).AddComponent<bang_blue_rorat>();
            spin.duration = 1;
            spin.spaceTime = 0.05f;
            killers[i] = Prefab(killer);
        }
        var planeManager = Go("PlaneManager").AddComponent<PlaneManager>();
        planeManager.Plane = planes;
        planeManager.button = buttons;
        Ui("JumpButton").AddComponent<JumpButton>();

        // The car sits at (-3, -3.5) with a 2 by 1.2 box tagged car; its Car script, with HP 5, is
        // shared by CarHP and the game-over script.
        var car = Body(Go("Car", -3, -3.5f), 2, 1.2f, "car");
        Art(car, "car");
        Hurt(car, 1);
        var carScript = car.AddComponent<Car>();
        carScript.HP = 5;
        carScript.audioSource = music;
        carScript.gameoverSound = gameoverSound;
        Ui("CarHP").AddComponent<Car_HP>().car = carScript;

        // The Score object carries both the Text and the Score script: the game-over script reads
        // the Text, and the enemy manager the Score.
        var scoreText = Ui("Score").AddComponent<Text>();
        var score = scoreText.gameObject.AddComponent<Score>();
        Ui("BulletNum").AddComponent<Text>().gameObject.AddComponent<CountBulletNum>();
        var hp = Ui("HP");
        hp.AddComponent<HP>().image = new[] { Ui("heart0", 0, 0, hp).AddComponent<Image>(), Ui("heart1", 0, 0, hp).AddComponent<Image>(), Ui("heart2", 0, 0, hp).AddComponent<Image>() };

        string[] enemyNames = { "bullet_enemy", "bullet_enemy_follow", "bomb", "obstacle", "boss", "enemy_5", "enemy_6", "enemy_7", "enemy_8" };
        var enemies = new GameObject[9];
        // The nine enemy prefabs share a 0.6 by 0.6 box and the enemy tag; only the first three
        // get scripts here.
        for (int i = 0; i < 9; i++) enemies[i] = Prefab(Body(Go(enemyNames[i]), 0.6f, 0.6f, "enemy"));
        enemies[0].AddComponent<bullet_enemy>().speed = -3;
        var follow = enemies[1].AddComponent<bullet_enemy_follow>();
        follow.speed = -3;
        follow.followTime = 3;
        enemies[2].AddComponent<bomb>().speed = 1.5f;
        var enemyManager = Go("EnemyManager").AddComponent<EnemyManager>();
        enemyManager.startAP = 3;
        enemyManager.APspeed = 0.15f;
        enemyManager.spaceTime = 0.5f;
        enemyManager.score = score;
        enemyManager.prefabs = enemies;

        // SendBuff_1 to SendBuff_4 get spaceTime 9, 12, 7 and 15 in turn, each with its own buff
        // prefab and position (10, 0, 0).
        float[] buffTimes = { 9, 12, 7, 15 };
        for (int i = 0; i < 4; i++)
        {
            var buff = Body(Go("buff_" + (i + 1)), 0.5f, 0.5f, "buff");
            buff.AddComponent<BuffMove>().speed = 1.5f;
            var send = Go("SendBuff_" + (i + 1)).AddComponent<SendBuff>();
            send.buff = Prefab(buff);
            send.spaceTime = buffTimes[i];
            send.position = new Vector3(10, 0, 0);
        }

        var maps = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Each map is a 17.6 by 1 ground box with a child marker named position at local x
            // 18.18, and Prefab takes that child out of the scene along with the map.
            var map = Body(Go("map_" + i), 17.6f, 1, "ground");
            map.AddComponent<MapDestory>();
            Go("position", 18.18f, 0, map);
            maps[i] = Prefab(map);
        }
        var mapManage = Go("MapManager").AddComponent<MapManage>();
        mapManage.probability = 0.5f;
        mapManage.MapPrefabs = maps;

        // Clouds get a Rigidbody2D but no collider, so they move by velocity but never enter the
        // overlap test.
        var clouds = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            var cloud = Go("cloud_" + i);
            cloud.AddComponent<Rigidbody2D>();
            cloud.AddComponent<Cloud>();
            clouds[i] = Prefab(cloud);
        }
        var cloudManager = Go("CloudManager").AddComponent<CloudManager>();
        cloudManager.spaceTime = 1.5f;
        cloudManager.CloudPrefabs = clouds;

        var finalKill = Ui("FinalKill").AddComponent<FinalKill>();
        finalKill.image = finalKill.gameObject.AddComponent<Image>();
        finalKill.killer = killers;

        // The game-over panel starts at y 720 with a fully transparent image.
        var panel = Ui("GameOver", 0, 720);
        panel.AddComponent<Image>().color = new Color(1, 1, 1, 0);
        // The same fields are set on GameOver or GameOver_2, whichever type the scene passes in.
        dynamic gameOver = panel.AddComponent(gameOverType);
        gameOver.Blur = blur;
        gameOver.score = scoreText;
        gameOver.text = Label("GameOverText", panel);
        gameOver.text.enabled = false;
        gameOver.NEW_score = Hidden(Ui("NEW_score", 0, 0, panel));
        gameOver.car = carScript;
        gameOver.enemeyManager = enemyManager.gameObject;
    }
}
