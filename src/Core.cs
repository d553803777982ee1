/*
 * Starts spawning in every nest of 怪物巢穴表 and a 10-second cooldown ring; a click on a full ring
 * freezes every nest and restarts the cooldown. It collects 木头 objects that touch it, and Life at
 * or below 0 ends the game.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class Core : MonoBehaviour
{
    public int Life_;
    public int Life
    {
        get { return Life_; }
        set
        {
            Life_ = value;
            // Only writes through Life refresh child 1's TextMesh; assigning Life_ directly leaves
            // the text unchanged.
            transform.GetChild(1).GetComponent<TextMesh>().text = Life_.ToString();
        }
    }
    public GameObject coldRing;
    private void OnMouseUp()
    {
        if (coldRing.GetComponent<Image>().fillAmount == 1f)
        {
            foreach (var x in GameInit.instance.怪物巢穴表)
            {
                StartCoroutine(x.frez());
            }
            coldRing.GetComponent<Image>().fillAmount = 0f;
            cold();
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        foreach (var x in GameInit.instance.怪物巢穴表)
        {
            x.StartSpawn();
        }
        cold();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "木头")
        {
            GameInit.instance.木头 ++;
            collision.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Life <= 0)
        {
            GameInit.instance.GameOver();
            Destroy(gameObject);
        }
    }

    public void cold()
    {
        // Fills from the current value to 1 over 10 seconds; OnMouseUp acts only once the fill is
        // exactly 1.
        coldRing.GetComponent<Image>().DOFillAmount(1,10);
    }
}
