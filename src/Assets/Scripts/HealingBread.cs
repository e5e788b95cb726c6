using UnityEngine;

public class HealingBread : MonoBehaviour
{
    public int healing;
    public GameObject GameStatus;

    // Start is called before the first frame update
    void Start()
    {

        
    }

    // Update is called once per frame
    public void Update()
    {
        // Found by name every frame; "Game Status" must exist.
        GameStatus = GameObject.Find("Game Status");

        
    }

    public void OnTriggerEnter(Collider other)
    {
        // The amount of healing is always negative damage
        if (other.gameObject.tag == "Player")
        {
            Debug.Log("Player Healed.");

            Destroy(gameObject);

            // Healing is passed as negative damage; GameStatus caps it at playerHealth.
            GameStatus.GetComponent<GameStatus>().HurtPlayer(-healing);
        }
    }
}
