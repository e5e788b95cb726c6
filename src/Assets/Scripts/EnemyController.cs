/*
 * Each frame the enemy turns to face the PlayerController found at Start.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public float speed;
    public PlayerController player;
    private Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        player = FindObjectOfType <PlayerController>();
    }

    void FixedUpdate()
    {
        // Velocity follows the facing set by LookAt in Update, so the enemy chases at a constant
        // speed.
        rb.velocity = transform.forward * speed;
    }

    void Update()
    {
        transform.LookAt(player.transform.position);
    }
}
