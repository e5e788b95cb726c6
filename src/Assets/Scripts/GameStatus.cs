using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameStatus : MonoBehaviour
{
    public int playerHealth;
    public Text scoreText;
    public Text healthText;
    public GameObject player;
    public GameObject healthBar;
    public int curHealth;
    public int score;

    /// <summary>
    /// The first GameStatus is kept across scenes; later copies destroy themselves in Start.
    /// </summary>
    private static GameStatus instance;

    // Start is called before the first frame update
    void Start()
    {
        // keep this object when changing scenes
        if (instance != null)
        {
            Destroy(gameObject);
            // Returning keeps the duplicate from resetting the surviving health and score.
            return;
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        // starting values
        Debug.Log("Player Health:" + playerHealth);
        curHealth = playerHealth;
        score = 0;
        // The HUD is found by name and must carry a HealthBar.
        healthBar = GameObject.Find("HUD");
        healthBar.GetComponent<HealthBar>().SetHealth(curHealth);
    }

    // Update is called once per frame
    void Update()
    {
        // the end game screen will load if the player curHealth reaches 0
        if (curHealth  <= 0)
        {
            // Build index 4 is the end screen; values reset at once because this object persists.
            SceneManager.LoadScene(4);
            curHealth = playerHealth;
            score = 0;
            healthBar.GetComponent<HealthBar>().SetHealth(curHealth);

            Debug.Log("Health has reached 0.");
        }  
    }

    public void addScore (int newScoreValue)
    {
        score += newScoreValue;
    }

    // negative damage (healing) items will not exceed the max health
    public void HurtPlayer (int damageAmt)
    {
        // Negative damage heals and is capped at playerHealth: with playerHealth 10, curHealth 8,
        // healing 5 gives 10.
        curHealth -= damageAmt;

        if (curHealth > playerHealth)
        {
            curHealth = playerHealth;
        }

        healthBar.GetComponent<HealthBar>().SetHealth(curHealth);
    }

    // returns player curHealth and score
    public void Reset()
    {
        score = 0;
        curHealth = playerHealth;
        healthBar.GetComponent<HealthBar>().SetHealth(curHealth);
    }

}
