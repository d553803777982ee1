/*
 * Sends the object straight toward the point 目标方向 by turning it to face that point and setting its
 * Rigidbody2D velocity to speed along that line, on each activation.
 */
using UnityEngine;

public class Wood : MonoBehaviour
{
    public Vector2 目标方向;
    Rigidbody2D rb;
    public float speed;
    void OnEnable()
    {
        rb = GetComponent<Rigidbody2D>();
        // Vector2.Angle is unsigned (0 to 180), so it is negated for targets to the right: a
        // target due right gives 90, then -90.
        float z = Vector2.Angle(目标方向 - (Vector2)transform.position, Vector2.up);
        if (目标方向.x > transform.position.x)
        {
            z = -z;
        }
        this.transform.eulerAngles = new Vector3(0,0,z);
        rb.velocity = (目标方向 - (Vector2)transform.position).normalized * speed;
    }
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        float z = Vector2.Angle(目标方向 - (Vector2)transform.position, Vector2.up);
        if (目标方向.x > transform.position.x)
        {
            z = -z;
        }
        this.transform.eulerAngles = new Vector3(0,0,z);
        rb.velocity = (目标方向 - (Vector2)transform.position).normalized * speed;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
