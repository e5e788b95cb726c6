using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float speed;
    public GunController gun;
    public float originalSpeed;
    private Rigidbody rb;
    private Vector3 moveInput;
    private Vector3 moveVelocity;
    private Camera mainCamera;

    private PlayerController instance;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();

        mainCamera = FindObjectOfType<Camera>();
        // Stored so SpeedBoost can restore the base speed.
        originalSpeed = speed;
    }

    // Update is called once per frame
    void Update()
    {
        // player will aim towards the mouse
        Ray cameraRay = mainCamera.ScreenPointToRay(Input.mousePosition);
        // Horizontal plane through the origin; the aim point is where the mouse ray meets it.
        Plane groundPlane = new Plane(Vector3.up, Vector3.zero);
        float rayLength;

        if (groundPlane.Raycast(cameraRay, out rayLength))
        {
            Vector3 pointToShoot = cameraRay.GetPoint(rayLength);
            Debug.DrawLine(cameraRay.origin, pointToShoot, Color.blue);

            // Uses the player's own height so it only turns around the vertical axis.
            transform.LookAt(new Vector3(pointToShoot.x, transform.position.y, pointToShoot.z));
        }

        // set if the gun is firing
        if (Input.GetMouseButtonDown(0))
        {
            // Press and release events toggle firing, so holding the button keeps the gun firing.
            gun.isFiring = true;
        }

        if (Input.GetMouseButtonUp(0))
        {
            gun.isFiring = false;
        }
    }

    void FixedUpdate()
    {
        // get player movement
        moveInput = new Vector3(Input.GetAxisRaw("Horizontal"), 0f, Input.GetAxisRaw("Vertical"));
        moveVelocity = moveInput * speed;

        // Raw axes give instant starts and stops with no smoothing.
        rb.velocity = moveVelocity;
    }
}
