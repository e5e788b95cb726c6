using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerHealthManager : MonoBehaviour
{
    public int startHealth;
    public Renderer rend;
    public int curHealth;

    private int flashCounter;

    private static PlayerHealthManager instance;

    // Start is called before the first frame update
    void Start()
    {
        // Health starts full each time this component starts.
        curHealth = startHealth;

        rend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // end the game if the playerHealth is 0
        if (curHealth <= 0)
        {
            // Build index 4 matches the end screen GameStatus loads.
            SceneManager.LoadScene(4);
        }
    }
    // take damage
    public void HurtPlayer(int damageAmt)
    {
        // Not clamped; any value at or below zero ends the game.
        curHealth -= damageAmt;
    }
}
