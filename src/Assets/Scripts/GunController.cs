using UnityEngine;

public class GunController : MonoBehaviour
{
    
    public bool isFiring;

    public BulletController bullet;
    public float shotSpeed;
    public float timeBetweenShots;
    public Transform firePoint;

    private float shotCounter;

    private GunController instance;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // firing a projectile
        // must hold down the mouse to fire
        if (isFiring)
        {
            // shotCounter is 0 when firing starts, so the first shot comes on the first frame,
            // then one every timeBetweenShots.
            shotCounter -= Time.deltaTime;

            if (shotCounter <= 0)
            {
                shotCounter = timeBetweenShots;

                BulletController newBullet = Instantiate(bullet, firePoint.position, firePoint.rotation);
                // Overrides the bullet prefab's speed.
                newBullet.speed = shotSpeed;
            }
        }
        else
        {
            // Releasing resets the counter so the next press fires immediately.
            shotCounter = 0;
        }
    }
}
