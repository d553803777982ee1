/*
 * Fires a straight-line projectile: on activation it turns to face 目标方向, sets a fixed velocity
 * toward it and starts a 3-second timer that deactivates it. A hit on a collider tagged "敌人" deals
 * 10 damage to its Monster, shakes its scale, shows the number through GameInit and deactivates
 * the bullet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Bullet : MonoBehaviour
{
    public Vector2 目标方向;
    Rigidbody2D rb;
    public float speed;
    public GameInit giins;
    private void OnEnable()
    {
        giins = GameInit.instance;
        rb = GetComponent<Rigidbody2D>();
        // Vector2.Angle is unsigned (0 to 180), so the sign comes from which side the target is
        // on; a target straight to the right gives 90, negated to -90, which turns the sprite's up
        // axis toward +x.
        float angle = Vector2.Angle(目标方向 - (Vector2)transform.position, Vector2.up);
        if (目标方向.x > transform.position.x)
        {
            angle = -angle;
        }
        transform.eulerAngles = new Vector3(0, 0, angle);
        rb.velocity = (目标方向 - (Vector2)transform.position).normalized * speed;
        StartCoroutine(autodes());
    }
    // Start is called before the first frame update
    void Start()
    {
        giins = GameInit.instance;
        rb = GetComponent<Rigidbody2D>();
        float angle = Vector2.Angle(目标方向 - (Vector2)transform.position, Vector2.up);
        if (目标方向.x > transform.position.x)
        {
            angle = -angle;
        }
        transform.eulerAngles = new Vector3(0, 0, angle);
        rb.velocity = (目标方向 - (Vector2)transform.position).normalized * speed;
        StartCoroutine(autodes());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "敌人")
        {
            collision.transform.DOShakeScale(0.12f, 0.5f, 10, 90);
            collision.GetComponent<Monster>().生命值 -= 10;
            giins.setHurtNum(collision.transform.position, 10);
            gameObject.SetActive(false);
        }
    }

    // 生存时间计时
    IEnumerator autodes()
    {
        yield return new WaitForSeconds(3f);
        gameObject.SetActive(false);
    }
}
