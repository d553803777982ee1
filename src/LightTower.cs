/*
 * Runs a beam tower: triggers choose one Monster tagged "敌人", Update draws a LineRenderer beam to
 * it, and every 0.12 s a coroutine spends one 木头 to deal 20 direct damage and show the number. A
 * dead or out-of-range target is dropped for the next trigger callback to replace.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightTower : MonoBehaviour
{
    public LineRenderer lr;
    public Monster 正在攻击的敌人;
    public float distanceMax;
    public int Life;

    private GameInit giins;
    // Start is called before the first frame update
    void Start()
    {
        giins = GameInit.instance;
        StartCoroutine(Shot());
        lr.SetPosition(0, transform.position);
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

    // Update is called once per frame
    void Update()
    {
        // Draws an editor-only diagonal from the tower to (x + distanceMax, y + distanceMax) as a
        // visual cue for the range setting.
        Debug.DrawLine(transform.position, new Vector3(transform.position.x + distanceMax, transform.position.y + distanceMax));
        if (正在攻击的敌人 != null && 正在攻击的敌人.生命值 > 0)
        {
            // The beam shows only when the target is in range and at least one 木头 is in stock, the
            // same conditions Shot needs to deal damage.
            if ((transform.position - 正在攻击的敌人.transform.position).sqrMagnitude <= distanceMax * distanceMax && giins.木头 >= 1)
            {
                lr.SetPosition(1, 正在攻击的敌人.transform.position);
            }
            else
            {
                // Putting both ends at the tower collapses the line so no beam is visible.
                lr.SetPositions(new Vector3[] { transform.position, transform.position});
            }
        }
        else
        {
            lr.SetPositions(new Vector3[] { transform.position, transform.position });
        }
        // Like the cannons, this destroys the whole tower, its parent.
        if (Life <= 0) Destroy(transform.parent.gameObject);
    }

    IEnumerator Shot()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.12f);
            if (正在攻击的敌人 != null && 正在攻击的敌人.生命值 > 0)
            {
                if ((transform.position - 正在攻击的敌人.transform.position).sqrMagnitude <= distanceMax * distanceMax)
                {
                    if (giins.木头 < 1)
                        continue;
                    giins.木头--;
                    // At one tick per 0.12 s at most, this is about 8.3 ticks per second: roughly
                    // 167 damage and 8 木头 per second while firing.
                    正在攻击的敌人.生命值 -= 20;
                    giins.setHurtNum(正在攻击的敌人.transform.position, 20);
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
