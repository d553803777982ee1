/*
 * Each test builds the example's scene on a freshly cleared world, runs fixed 0.02 s frames with
 * Player.Run, and then checks fields, live damage numbers and which objects remain. The
 * constructor slows the nests and gives 100 wood, so monsters appear only where a test places them
 * from the pool. Player.Clear resets the objects, the clock and the random seed, so every run
 * repeats exactly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's world is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of shared/JOBS.md, each on the example's own scene.</summary>
public class JobTests
{
    readonly Scene s;

    public JobTests()
    {
        Player.Clear();
        s = new Scene();
        // With 1000 seconds between monsters, the nests spawn nothing within a test's few seconds
        // unless the test lowers the interval, as the nest test does.
        s.game.怪物生成速度 = 1000;
        s.game.木头 = 100;
    }

    /// <summary>A still monster from the pool. The cannon reaches (-9, 4) alone, the laser tower
    /// (-9, -4) alone and the homing cannon (1, 2) alone.</summary>
    static Monster monster(float x, float y, float speed = 0)
    {
        // getMonster reuses or copies the pooled prefab and calls Reset before activating it. The
        // speed is set afterwards, so 0 keeps the monster in place.
        Monster m = BulletPool.Instance.getMonster(new Vector3(x, y)).GetComponent<Monster>();
        m.movespeed = speed;
        return m;
    }

    /// <summary>
    /// Damage numbers are HurtNum copies destroyed 0.5 s after they appear, so a check must come
    /// within that window of the hit.
    /// </summary>
    static bool shown(string num) =>
        Player.Objects.Any(o => o.name == "HurtNum" && o.activeSelf && o.GetComponent<TextMesh>().text == num);

    static int active(string name) => Player.Objects.Count(o => o.name == name && o.activeSelf);

    [Fact]
    public void J1_trees_send_wood_that_the_building_counts()
    {
        Player.Run(3);
        Assert.Equal(108, s.game.木头);
        Assert.True(Player.Objects.Count(o => o.tag == "木头") < 8);
    }

    [Fact]
    public void J2_nests_spawn_monsters_unless_frozen()
    {
        s.game.怪物生成速度 = 1;
        s.nests[1].冷冻中 = true;
        // 1.02 s is 51 frames. With one second between spawns and nest 1 frozen, exactly one
        // monster should exist, at nest 0's position.
        Player.Run(1.02f);
        Monster m = Player.Objects.Single(o => o.tag == "敌人" && o.activeSelf).GetComponent<Monster>();
        Assert.Equal(s.nests[0].transform.position, m.transform.position);
        Assert.Equal(50, m.生命值);
        Assert.Equal(s.core.transform, m.目标);
        Assert.Equal(1.6f, m.movespeed, 3);
    }

    [Fact]
    public void J3_monsters_march_and_hurt_what_they_touch()
    {
        // No wood, so the towers cannot fire, and only the monsters' touches change Life.
        s.game.木头 = 0;
        // At (-6, 3.7) the 0.3 circle touches the cannon tower's 0.5 body at (-6, 3): the distance
        // 0.7 is below 0.8. At (1.2, 0) it touches the core's circle of radius 1: 1.2 is below
        // 1.3.
        monster(-6, 3.7f);
        monster(-6, -3.7f);
        monster(1.2f, 0);
        Monster walker = monster(-12, 0, 1.5f);
        Player.Run(0.1f);
        Assert.Equal(45, s.cannon.Life);
        Assert.Equal(45, s.lightTower.Life);
        Assert.Equal("85", s.core.transform.GetChild(1).GetComponent<TextMesh>().text);
        Assert.True(shown("15"));
        Assert.Equal(1, Player.Objects.Count(o => o.tag == "敌人" && o.activeSelf));
        Player.Run(0.9f);
        // The walker moves for 0.1 + 0.9 = 1 s at 1.5 per second, from x -12 to -10.5.
        Assert.Equal(-10.5f, walker.transform.position.x, 2);
    }

    [Fact]
    public void J4_cannon_spends_wood_on_bullets_that_kill()
    {
        Monster m = monster(-9, 4);
        Player.Run(0.5f);
        Assert.True(shown("10"));
        Assert.True(m.生命值 < 50 && s.game.木头 < 100);
        Player.Run(1);
        Assert.False(m.gameObject.activeSelf);
        Player.Run(3);
        Assert.Equal(0, active("Bullet"));
        s.cannon.Life = 0;
        // One frame after Life reaches 0, the whole tower object, the root above the Range child,
        // must be gone.
        Player.Run(0.02f);
        Assert.DoesNotContain(Player.Objects, o => o.name == "CannonTower");
    }

    [Fact]
    public void J5_homing_bullets_follow_their_enemy()
    {
        Monster m = monster(1, 2);
        Player.Run(0.6f);
        // Moving the monster while the bullet flies checks that the bullet turns after it, not
        // after its first spot.
        m.transform.position = new Vector3(-1, -2);
        Player.Run(0.6f);
        Assert.Equal(20, m.生命值);
        Assert.True(shown("30"));
        s.followCannon.Life = 0;
        Player.Run(0.02f);
        Assert.DoesNotContain(Player.Objects, o => o.name == "FollowCannonTower");
    }

    [Fact]
    public void J6_laser_hurts_directly_and_draws_its_beam()
    {
        Monster m = monster(-9, -4);
        // 0.16 s is 8 frames.
        Player.Run(0.16f);
        Assert.Equal(30, m.生命值);
        Assert.Equal(99, s.game.木头);
        Assert.True(shown("20"));
        Assert.Equal(m.transform.position, s.lightTower.lr.GetPosition(1));
        s.lightTower.Life = 0;
        Player.Run(0.02f);
        Assert.DoesNotContain(Player.Objects, o => o.name == "LaserTower");
    }

    [Fact]
    public void J7_a_full_ring_freezes_the_nests()
    {
        Player.Run(5);
        s.core.gameObject.SendMessage("OnMouseUp");
        Assert.False(s.nests[0].冷冻中);
        Assert.Equal(0.5f, s.ring.fillAmount, 2);
        Player.Run(5.1f);
        s.core.gameObject.SendMessage("OnMouseUp");
        Assert.True(s.nests.All(n => n.冷冻中));
        Assert.Equal(0, s.ring.fillAmount);
        Player.Run(9.9f);
        Assert.True(s.nests[0].冷冻中);
        Player.Run(0.2f);
        Assert.False(s.nests[0].冷冻中);
        Assert.Equal(1, s.ring.fillAmount);
    }

    [Fact]
    public void J8_the_core_falls_and_the_game_ends()
    {
        Monster m = monster(-12, 0, 1.5f);
        s.core.Life = 0;
        Player.Run(0.1f);
        Assert.True(s.game.游戏结束面板.activeSelf);
        Assert.True(s.core == null);
        Assert.False(m.gameObject.activeSelf);
    }

    [Fact]
    public void Towers_without_wood_keep_their_target_and_drop_it_out_of_range()
    {
        s.game.木头 = 0;
        Monster a = monster(-9, 4), b = monster(-9, -4);
        Player.Run(1);
        Assert.Equal(a, s.cannon.正在攻击的敌人);
        Assert.Equal(b, s.lightTower.正在攻击的敌人);
        Assert.Equal(100, a.生命值 + b.生命值);
        Assert.Equal(s.lightTower.transform.position, s.lightTower.lr.GetPosition(1));
        // (-12, 12) lies far outside both ranges of radius 4 around (-6, ±3), so both towers
        // should drop their targets.
        a.transform.position = b.transform.position = new Vector3(-12, 12);
        Player.Run(0.2f);
        Assert.Null(s.cannon.正在攻击的敌人);
        Assert.Null(s.lightTower.正在攻击的敌人);
    }

    [Fact]
    public void A_homing_bullet_keeps_its_velocity_when_its_enemy_dies()
    {
        Monster m = monster(1, 2);
        Player.Run(0.6f);
        FollowBullet b = Player.Objects.Single(o => o.name == "FollowBullet" && o.activeSelf).GetComponent<FollowBullet>();
        Vector2 v = b.GetComponent<Rigidbody2D>().velocity;
        // With 生命值 at 0, the bullet's target goes away, and the test expects its velocity to stay
        // unchanged.
        m.生命值 = 0;
        Player.Run(0.1f);
        Assert.Null(b.目标方向);
        Assert.Equal(v, b.GetComponent<Rigidbody2D>().velocity);
    }
}
