using UnityEngine;
using UnityEngine.UI;

public class DataUpdater : MonoBehaviour
{
    void Update()
    {
        // set the text objects as player values
        GameStatus stats = GameObject.Find("Game Status").GetComponent<GameStatus>();
        // Needs a Text on this object and a "Game Status" object.
        gameObject.GetComponent<Text>().text = "Score: " + stats.score;
    }
}
