using UnityEngine;

public class CameraScript : MonoBehaviour
{
    public GameObject target;

    // Start is called before the first frame update
    void Start()
    {
    }

    // LateUpdate is called once per frame
    void LateUpdate()
    {
        // Runs in LateUpdate after the target moves; keeps target x and z, 14 units above.
        transform.position = new Vector3(target.transform.position.x, target.transform.position.y + 14, target.transform.position.z);

        if (Input.GetKey("escape"))
        {
            Application.Quit();
        }
    }
}
