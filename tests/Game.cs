using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// drives the game as the example's commands do
static class Game
{
    public static readonly List<string> log = new List<string>();

    static Game()
    {
        Engine.log = log.Add;
        Host.Start();
    }

    public static void Fresh()
    {
        log.Clear();
        PlayerPrefs.DeleteAll();
        foreach (KeyCode key in Enum.GetValues(typeof(KeyCode))) Input.Release(key);
        Input.SetTouch(null);
    }

    public static void Do(params string[] commands)
    {
        foreach (var c in commands) Host.Execute(c);
        Assert.DoesNotContain(log, l => l.StartsWith("error"));
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static Control Plane => Get<Control>("Plane(Clone)");
    public static int Count(string name) => Engine.sceneObjects.Count(o => o.name == name);
    static GameObject[] enemies;
    public static GameObject Enemy(int index) => enemies[index];

    // loads the scene and runs its first frame; calm: the enemy manager withdrawn, so that only the test's enemies come
    public static void Play(string scene, bool calm = true)
    {
        Do("load " + scene, "wait 0.02");
        var manager = Find("EnemyManager");
        if (manager == null) return;
        enemies = manager.GetComponent<EnemyManager>().prefabs;
        manager.SetActive(!calm);
    }

    public static GameObject Spawn(GameObject prefab, Vector3 at) => UnityEngine.Object.Instantiate(prefab, at, new Quaternion(0, 0, 0, 0));

    // a straight enemy shot on the target, then the blink passes
    public static void Hit(GameObject target, int times, string pause = "wait 1.6")
    {
        for (int i = 0; i < times; i++)
        {
            Spawn(Enemy(0), target.transform.position);
            Do(pause);
        }
    }
}
