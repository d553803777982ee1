/*
 * Walks the monster toward GameInit.instance.核心位置 each frame and deactivates it, rather than
 * destroying it, when that target is null or health reaches zero; Reset restores 50 health and the
 * target. Touching a 炮台, 激光炮 or 核心 object costs that structure 15 life, shows the number and
 * deactivates the monster.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 怪物控制器
/// </summary>
public class Monster : MonoBehaviour {
    /// <summary>怪物的目标</summary>
    public Transform 目标;
    public int 生命值_;

    public int 生命值 {
        get {
            return 生命值_;
        }
        set {
            生命值_ = value;
        }
    }

    public float movespeed;
    // Start is called before the first frame update
    void Start() {
        目标 = GameInit.instance.核心位置;

    }

    public void Reset() {
        生命值 = 50;
        目标 = GameInit.instance.核心位置;
    }

    // Update is called once per frame
    void Update() {

        // The direction is normalized, so the monster covers movespeed units per second at any
        // distance.
        if (目标 != null) {
            //移动怪物
            transform.Translate((目标.position - transform.position).normalized * movespeed * Time.deltaTime);
        }
        else {
            Death();
        }
        if (生命值 <= 0) {
            //怪物死亡
            Death();
        }

    }
    /// <summary>
    /// 怪物死亡
    /// </summary>
    void Death() {
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// An object has one tag, so at most one branch runs; deactivating on first contact stops
    /// further damage.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision) {
        if (collision.tag == "炮台") {
            // Turret and laser tower keep their life component on child 0, the core on its own
            // object.
            collision.transform.GetChild(0).GetComponent<Cannon>().Life -= 15;
            GameInit.instance.setHurtNum(collision.transform.position, 15);
            this.gameObject.SetActive(false);
        }
        if (collision.tag == "激光炮") {
            collision.transform.GetChild(0).GetComponent<LightTower>().Life -= 15;
            GameInit.instance.setHurtNum(collision.transform.position, 15);
            this.gameObject.SetActive(false);
        }
        if (collision.tag == "核心") {
            collision.GetComponent<Core>().Life -= 15;
            GameInit.instance.setHurtNum(collision.transform.position, 15);
            this.gameObject.SetActive(false);
        }
    }
}
