/*
 * Harvests trees: the first time a collider tagged "树" is inside this trigger it is recorded, and
 * a coroutine starts that every 0.5 s requests a pooled wood object at the tree's position aimed
 * at this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GetResource : MonoBehaviour
{
    public GameObject wood;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "树" && !choppingTrees.Contains(collision.gameObject))
        {
            choppingTrees.Add(collision.gameObject);
            StartCoroutine(获得附近木头(collision.transform));
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    List<GameObject> choppingTrees = new List<GameObject>();

    IEnumerator 获得附近木头(Transform aimTree)
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            BulletPool.Instance.getWoodObj(aimTree.position, transform.position);
        }
    }
}
