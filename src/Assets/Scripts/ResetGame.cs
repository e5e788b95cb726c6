using UnityEngine;

public class ResetGame : MonoBehaviour
{
    public GameObject gameStatus;
    // Start is called before the first frame update
    void Start()
    {
        gameStatus = GameObject.Find("Game Status");
        // Entering this scene restores full health and zero score on the persistent status object.
        gameStatus.GetComponent<GameStatus>().Reset();

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
