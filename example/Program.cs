// The start: it does Unity's part, laying out one scene in code and running it on typed commands.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Building the scene runs each Awake right away: the stub's AddComponent enables a script at once
// when its object is active, so GameInit.instance and BulletPool.Instance are set before the first
// command. Each Start waits for the first frame.
var scene = new Scene();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // "wait 1.5" runs Math.Round(1.5 / 0.02) = 75 frames of 0.02 s. A number that float.TryParse
    // rejects under the current culture falls through to the usage line.
    if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out float seconds))
        Player.Run(seconds);
    else if (words.Length == 1 && words[0] == "click")
        scene.core.gameObject.SendMessage("OnMouseUp");
    else
    {
        // Any other input, including a blank line (it gives zero words), prints usage, and
        // continue skips the status line.
        Console.WriteLine("usage: wait N (seconds of game time) | click (the core)");
        continue;
    }
    Console.WriteLine(scene.status());
}

/// <summary>The scene, as the Unity editor would lay it out.</summary>
public class Scene
{
    public GameInit game;
    public BulletPool pool;
    public Core core;
    public Image ring;
    public MonsterSpawn[] nests;
    public Cannon cannon;
    public FollowCannon followCannon;
    public LightTower lightTower;

    /// <summary>
    /// The steps run in a fixed order. SetActive comes before any AddComponent, so scripts on an
    /// inactive object get no Awake yet. The parent is set before the position, so x and y are
    /// world coordinates. A radius of 0 adds no collider.
    /// </summary>
    static GameObject make(string name, string tag, float x, float y, float radius, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        go.SetActive(active);
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y);
        if (radius > 0) go.AddComponent<CircleCollider2D>().radius = radius;
        return go;
    }

    /// <summary>
    /// Prefabs stay inactive at the origin with no parent, so their scripts never wake. BulletPool
    /// copies them with Instantiate and activates the copies.
    /// </summary>
    static GameObject prefab(string name, string tag, float radius) => make(name, tag, 0, 0, radius, null, false);

    public Scene()
    {
        game = make("GameInit", "Untagged", 0, 0, 0).AddComponent<GameInit>();
        game.木头 = 10;
        game.怪物生成速度 = 1;
        game.level = 1;
        game.伤害数字 = prefab("HurtNum", "Untagged", 0);
        game.伤害数字.AddComponent<TextMesh>();
        game.游戏结束面板 = make("GameOver", "Untagged", 0, 0, 0, null, false);

        // Awake sets BulletPool.Instance during AddComponent, before the prefab fields below are
        // filled. This works because 取出 reads those fields only when it is called later.
        pool = make("BulletPool", "Untagged", 0, 0, 0).AddComponent<BulletPool>();
        pool.子弹 = prefab("Bullet", "Untagged", 0.1f);
        pool.子弹.AddComponent<Rigidbody2D>();
        pool.子弹.AddComponent<Bullet>().speed = 10;
        pool.跟踪子弹 = prefab("FollowBullet", "Untagged", 0.1f);
        pool.跟踪子弹.AddComponent<Rigidbody2D>();
        pool.跟踪子弹.AddComponent<TrailRenderer>();
        pool.跟踪子弹.AddComponent<FollowBullet>().speed = 6;
        pool.木头 = prefab("Wood", "木头", 0.2f);
        pool.木头.AddComponent<Rigidbody2D>();
        pool.木头.AddComponent<Wood>().speed = 4;
        pool.怪物 = prefab("Monster", "敌人", 0.3f);
        Monster monster = pool.怪物.AddComponent<Monster>();
        monster.生命值 = 50;
        monster.movespeed = 1.5f;

        // The child order matters. ColdRing becomes child 0 and LifeText child 1, and status reads
        // the core's life text through GetChild(1).
        GameObject coreObj = make("Core", "核心", 0, 0, 1);
        ring = make("ColdRing", "Untagged", 0, 0, 0, coreObj.transform).AddComponent<Image>();
        make("LifeText", "Untagged", 0, 0, 0, coreObj.transform).AddComponent<TextMesh>();
        core = coreObj.AddComponent<Core>();
        core.coldRing = ring.gameObject;
        core.Life = 100;
        game.核心位置 = core.transform;

        nests = new[] { make("Nest", "Untagged", -12, 6, 0), make("Nest", "Untagged", -12, -6, 0) }
            .Select(n => n.AddComponent<MonsterSpawn>()).ToArray();
        game.怪物巢穴表 = nests;

        make("Tree", "树", 7, 2, 0.5f);
        make("Tree", "树", 7, -2, 0.5f);
        GameObject building = make("Building", "Untagged", 4, 0, 0.5f);
        building.AddComponent<Building>();
        // The Gatherer's circle (radius 4, at 4,0) reaches both trees: the distance to (7, ±2) is
        // about 3.6, less than 4 + 0.5.
        make("Gatherer", "Untagged", 4, 0, 4, building.transform).AddComponent<GetResource>();

        GameObject tower = make("CannonTower", "炮台", -6, 3, 0.5f);
        // The tower object carries the tag and the 0.5 body. The Cannon script sits on a child
        // "Range" circle whose radius matches distanceMax.
        cannon = make("Range", "Untagged", -6, 3, 4, tower.transform).AddComponent<Cannon>();
        cannon.distanceMax = 4;
        cannon.Life = 60;

        tower = make("FollowCannonTower", "Untagged", -3, 0, 0.5f);
        followCannon = make("Range", "Untagged", -3, 0, 5, tower.transform).AddComponent<FollowCannon>();
        followCannon.distanceMax = 5;
        followCannon.Life = 60;

        tower = make("LaserTower", "激光炮", -6, -3, 0.5f);
        GameObject range = make("Range", "Untagged", -6, -3, 4, tower.transform);
        lightTower = range.AddComponent<LightTower>();
        lightTower.lr = range.AddComponent<LineRenderer>();
        lightTower.distanceMax = 4;
        lightTower.Life = 60;
    }

    /// <summary>
    /// A destroyed tower tests false, so the line shows "destroyed". Its Life field can still be
    /// read, because the object stays in memory.
    /// </summary>
    static string life(MonoBehaviour tower, int value) => tower ? value.ToString() : "destroyed";

    /// <summary>One line: game time, 木头, the core's life text, the monsters on the field, each
    /// tower's Life, the ring's fill, whether the nests are frozen and the game-over panel shows.</summary>
    public string status() =>
        $"t={Time.time:0.00} 木头={game.木头} core={(core ? core.transform.GetChild(1).GetComponent<TextMesh>().text : "destroyed")}" +
        $" monsters={Player.Objects.Count(o => o.tag == "敌人" && o.activeInHierarchy)}" +
        $" cannon={life(cannon, cannon.Life)} followCannon={life(followCannon, followCannon.Life)} lightTower={life(lightTower, lightTower.Life)}" +
        $" ring={ring.fillAmount:0.00} frozen={nests[0].冷冻中} gameOver={game.游戏结束面板.activeSelf}";
}
