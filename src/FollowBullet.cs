/*
 * Steers a homing projectile: each frame it faces and moves toward the target Transform at speed,
 * remembering that velocity, and once the target is gone or its 生命值 is 0 or less it keeps the last
 * velocity. A hit on a "敌人" collider deals 30 damage, and a 3-second timer deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class FollowBullet : MonoBehaviour
{
    public Transform 目标方向;
    public Vector2 lastDir;
    Rigidbody2D rb;
    public float speed;
    public GameInit giins;
    private float fireangle;
    private void OnEnable()
    {
        // Clears trail points left from a previous activation so no streak is drawn from the old
        // position.
        GetComponent<TrailRenderer>().Clear();
        rb = GetComponent<Rigidbody2D>();
        giins = GameInit.instance;
        StartCoroutine(autodes());
    }
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        giins = GameInit.instance;
        StartCoroutine(autodes());
    }
 
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "敌人")
        {
            collision.GetComponent<Monster>().生命值 -= 30;
            giins.setHurtNum(collision.transform.position, 30);
            gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // Unity's == null is also true for a destroyed Transform, so a despawned target falls into
        // this coasting branch.
        if (目标方向 == null || 目标方向.GetComponent<Monster>().生命值 <= 0)
        {
            rb.velocity = lastDir;
            目标方向 = null;
        }
        else
        {
            fireangle = Vector2.Angle((Vector2)目标方向.position - (Vector2)transform.position, Vector2.up);
            if (目标方向 != null && 目标方向.position.x > transform.position.x)
            {
                fireangle = -fireangle;
            }
            transform.eulerAngles = new Vector3(0, 0, fireangle);
            rb.velocity = ((Vector2)目标方向.position - (Vector2)transform.position).normalized * speed;
            lastDir = rb.velocity;
        }
    }

    // 生存时间计时
    IEnumerator autodes()
    {
        yield return new WaitForSeconds(3f);
        gameObject.SetActive(false);
    }
}
