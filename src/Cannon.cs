/*
 * Runs an auto-firing tower: trigger callbacks choose one Monster tagged "敌人" as the target, and
 * every 0.12 s a coroutine spends one 木头 to fire a pooled bullet at it while it lives and stays
 * within distanceMax. Otherwise the target is dropped so another can be chosen, and Life at or
 * below 0 destroys the parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cannon : MonoBehaviour
{
    public GameObject 炮弹;
    public Monster 正在攻击的敌人;
    public float distanceMax;
    public int Life;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Shot());
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "敌人")
        {
            if (正在攻击的敌人 == null)
            {
                正在攻击的敌人 = collision.GetComponent<Monster>();
            }
        }
    }

    /// <summary>
    /// Stay lets an enemy already inside the trigger become the target once the previous one is
    /// cleared.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "敌人")
        {
            if (正在攻击的敌人 == null)
            {
                正在攻击的敌人 = collision.GetComponent<Monster>();
            }
        }
    }

    void Update()
    {
        if (正在攻击的敌人 !=null)
        {
            if (正在攻击的敌人.生命值 <= 0)
            {
                正在攻击的敌人 = null;
            }
        }
        if (Life <= 0) Destroy(transform.parent.gameObject);

    }

    IEnumerator Shot()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.12f);
            if (正在攻击的敌人 != null && 正在攻击的敌人.生命值 > 0)
            {
                // Squared distances avoid a square root: with distanceMax 3, a squared distance up
                // to 9 is in range.
                if ((transform.position - 正在攻击的敌人.transform.position).sqrMagnitude <= distanceMax * distanceMax)
                {
                    // With no 木头 the shot is skipped but the target is kept.
                    if (GameInit.instance.木头 < 1)
                        continue;
                    GameInit.instance.木头 --;
                    // The aim point is offset by up to 0.2 on each axis, spreading successive
                    // shots.
                    BulletPool.Instance.getBullet(transform.position, (Vector2)正在攻击的敌人.transform.position + new Vector2(Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f)));
                    // 射击
                }
                else
                {
                    正在攻击的敌人 = null;
                }
            }
            else
            {
                正在攻击的敌人 = null;
                
            }
        }
    }
}
