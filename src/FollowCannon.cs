/*
 * Runs a tower that fires homing bullets: trigger callbacks choose the first Monster tagged "敌人",
 * and every 0.5 s a coroutine spends one 木头 to launch a pooled bullet given the target's
 * Transform, so the bullet follows the enemy. A dead or out-of-range target is dropped for the
 * next trigger callback to replace; Life at or below 0 destroys the parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FollowCannon : MonoBehaviour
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
        // Destroying the parent also removes this tower and every other child of it.
        if (Life <= 0) Destroy(transform.parent.gameObject);
    }

    IEnumerator Shot()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            if (正在攻击的敌人 != null && 正在攻击的敌人.生命值 > 0)
            {
                // Range uses squared distance; distanceMax 4 allows a squared distance up to 16.
                if ((transform.position - 正在攻击的敌人.transform.position).sqrMagnitude <= distanceMax * distanceMax)
                {
                    // When 木头 runs out the shot is skipped, not the target.
                    if (GameInit.instance.木头 < 1)
                        continue;
                    GameInit.instance.木头 --;
                    BulletPool.Instance.getFollowBulletObj(transform.position, 正在攻击的敌人.transform);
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
