using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class MonsterSpawn : MonoBehaviour
{
    public GameObject 怪物;
    public bool 冷冻中;
    public  void StartSpawn(){
        StartCoroutine(monsterBorn());
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
    IEnumerator monsterBorn() {
        //一直生成
        while (true) {
            //每隔 怪物生成速度 生成一次
            yield return new WaitForSeconds(GameInit.instance.怪物生成速度);
            if (!冷冻中) {
                BulletPool.Instance.getMonster(transform.position).GetComponent<Monster>().movespeed += GameInit.instance.level*0.1f;
            }
        }
    }
    public IEnumerator frez() {
        冷冻中 = true;
        yield return new WaitForSeconds(10);
        冷冻中 = false;

    }
}
