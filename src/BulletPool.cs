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
    /// Reuses a hidden object made from the prefab, or copies the hidden prefab, and places it at
    /// pos. It stays hidden until the caller has set what its script reads in OnEnable.
    /// </summary>
    GameObject 取出(GameObject prefab, Vector3 pos)
    {
        if (!池.ContainsKey(prefab)) 池[prefab] = new List<GameObject>();
        GameObject x = 池[prefab].Find(o => !o.activeSelf);
        if (x == null)
        {
            x = Instantiate(prefab);
            池[prefab].Add(x);
        }
        x.transform.position = pos;
        return x;
    }

    public GameObject getBullet(Vector3 pos, Vector2 target)
    {
        GameObject x = 取出(子弹, pos);
        x.GetComponent<Bullet>().目标方向 = target;
        x.SetActive(true);
        return x;
    }

    public GameObject getFollowBulletObj(Vector3 pos, Transform target)
    {
        GameObject x = 取出(跟踪子弹, pos);
        x.GetComponent<FollowBullet>().目标方向 = target;
        x.SetActive(true);
        return x;
    }

    public GameObject getWoodObj(Vector3 pos, Vector3 target)
    {
        GameObject x = 取出(木头, pos);
        x.GetComponent<Wood>().目标方向 = target;
        x.SetActive(true);
        return x;
    }

    public GameObject getMonster(Vector3 pos)
    {
        GameObject x = 取出(怪物, pos);
        x.GetComponent<Monster>().Reset();
        x.SetActive(true);
        return x;
    }
}
