using UnityEngine;

public class BulletController : MonoBehaviour
{
    public float speed;
    public float lifeTime;
    public int damage;
    public AudioSource hurtsound;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);

        // lifeTime counts down in seconds.
        lifeTime -= Time.deltaTime;
        if (lifeTime <= 0)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Tags "Player" and "bullet" are ignored so bullets pass through the shooter and each other.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        // if the player or another bullet get this script, do not destroy objects 
        if (collision.gameObject.CompareTag("Player") || collision.gameObject.CompareTag("bullet"))
        {
            return;
        }

        // Destroy takes effect at the end of the frame, so the enemy check below still runs.
        Destroy(gameObject);

        if (collision.gameObject.CompareTag("enemy"))
        {
            hurtsound.Play();
            collision.gameObject.GetComponent<EnemyHealthManager>().HurtEnemy(damage);
        }
    }
}
