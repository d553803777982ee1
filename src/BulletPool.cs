using System.Collections.Generic;
using UnityEngine;

public class BulletPool : MonoBehaviour
{
    public static BulletPool Instance;
    public GameObject 子弹;
    public GameObject 跟踪子弹;
    public GameObject 木头;
    public GameObject 怪物;
    Dictionary<GameObject, List<GameObject>> 池 = new Dictionary<GameObject, List<GameObject>>();

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Reuses a hidden object made from the prefab, or copies the hidden prefab, places it at pos,
    /// sets what its script reads in OnEnable, then activates it.
    /// </summary>
    GameObject 取出(GameObject prefab, Vector3 pos, System.Action<GameObject> set)
    {
        if (!池.ContainsKey(prefab)) 池[prefab] = new List<GameObject>();
        GameObject x = 池[prefab].Find(o => !o.activeSelf);
        if (x == null)
        {
            x = Instantiate(prefab);
            池[prefab].Add(x);
        }
        x.transform.position = pos;
        set(x);
        x.SetActive(true);
        return x;
    }

    public GameObject getBullet(Vector3 pos, Vector2 target) =>
        取出(子弹, pos, x => x.GetComponent<Bullet>().目标方向 = target);

    public GameObject getFollowBulletObj(Vector3 pos, Transform target) =>
        取出(跟踪子弹, pos, x => x.GetComponent<FollowBullet>().目标方向 = target);

    public GameObject getWoodObj(Vector3 pos, Vector3 target) =>
        取出(木头, pos, x => x.GetComponent<Wood>().目标方向 = target);

    public GameObject getMonster(Vector3 pos) =>
        取出(怪物, pos, x => x.GetComponent<Monster>().Reset());
}
