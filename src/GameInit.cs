using UnityEngine;

public class GameInit : MonoBehaviour
{
    public static GameInit instance;
    public int 木头;
    /// <summary>Seconds between two monsters from one nest.</summary>
    public float 怪物生成速度;
    public int level;
    public Transform 核心位置;
    public MonsterSpawn[] 怪物巢穴表;
    /// <summary>A hidden TextMesh object, copied for each damage number.</summary>
    public GameObject 伤害数字;
    public GameObject 游戏结束面板;

    void Awake()
    {
        instance = this;
    }

    public void setHurtNum(Vector3 pos, int num)
    {
        GameObject x = Instantiate(伤害数字);
        x.transform.position = pos;
        x.GetComponent<TextMesh>().text = num.ToString();
        x.SetActive(true);
        Destroy(x, 0.5f);
    }

    public void GameOver()
    {
        游戏结束面板.SetActive(true);
    }
}
