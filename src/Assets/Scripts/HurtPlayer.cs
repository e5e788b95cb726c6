using UnityEngine;

public class HurtPlayer : MonoBehaviour
{
    public int damage;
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
        //_HurtPlayer_ function in Gamestatus is called when the collider is a
        // hitbox is the player
        if (other.gameObject.tag == "Hurtbox")
        {
            Debug.Log("Player Damaged.");

            GameStatus.GetComponent<GameStatus>().HurtPlayer(damage);
        }
    }
}
