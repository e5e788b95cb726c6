using UnityEngine;

public class EnemyHealthManager : MonoBehaviour
{
    public int health;
    public int killScore;
    private int currentHealth;
    public GameObject gameStatus;

    // Start is called before the first frame update
    void Start()
    {
        currentHealth = health;
    }

    // Update is called once per frame
    void Update()
    {
        gameStatus = GameObject.Find("Game Status");
        // Death is checked once per frame, so several hits in one frame award killScore once.
        if (currentHealth <= 0)
        {
            Destroy(gameObject);
            gameStatus.GetComponent<GameStatus>().addScore(killScore);
        }
    }

    public void HurtEnemy(int damage)
    {
        // Not clamped; health may go below zero.
        currentHealth -= damage;
    }

}
