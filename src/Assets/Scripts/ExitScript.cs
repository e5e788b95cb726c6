using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitScript : MonoBehaviour
{
    public GameObject gameStatus;
    int nextScene;

    // Start is called before the first frame update
    void Start()
    {
        // find the next scene in the build config.
        gameStatus = GameObject.Find("Game Status");
        nextScene = SceneManager.GetActiveScene().buildIndex + 1;
    }

    private void OnTriggerEnter(Collider other)
    {
        // load the next scene when player touches
        // will load the win scene if at end of game
        // reset score and curHealth when winning
        if (other.gameObject.tag == "Player")
        {
            // LoadScene completes later, so the reset below still runs on the persistent status
            // object.
            SceneManager.LoadScene(nextScene);

            // Build index 3 is the win scene; full health and zero score carry into the next run.
            if (nextScene == 3)
            {
                gameStatus.GetComponent<GameStatus>().curHealth = gameStatus.GetComponent<GameStatus>().playerHealth;
                gameStatus.GetComponent<GameStatus>().score = 0;
            }
        }
    }
}
