using UnityEngine;

public class Coin : MonoBehaviour
{
    public int addedScore;
    public GameObject GameStatus;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    public void Update()
    {
        // Looked up by name every frame, so a "Game Status" object must exist in each scene.
        GameStatus = GameObject.Find("Game Status");
    }

    // object will be destroyed when the trigger is touched
    // and add an amount of points for the player
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Destroy is deferred, so the score is still added.
            Destroy(gameObject);
            GameStatus.GetComponent<GameStatus>().addScore(addedScore);
        }
    }
}
