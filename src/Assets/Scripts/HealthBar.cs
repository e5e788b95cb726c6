using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public Image ImgHealthBar;
    public GameObject wellPortrait;
    public GameObject hurtPortrait;

    public int min;
    public int max;

    int mCurrentValue;

    float mCurrentPercent;

    private static HealthBar instance;

    // call to update health bar UI
    public void SetHealth(int health)
    {
        // A value equal to the stored one, including the initial 0, leaves the bar unchanged.
        if (health != mCurrentValue)
        {
            // A zero range would divide by zero, so the bar shows empty.
            if ((max - min) == 0)
            {
                mCurrentValue = 0;
                mCurrentPercent = 0;
            }
            else
            {
                mCurrentValue = health;
                // min is not subtracted from health: with min 0, max 10, health 3 the fill is 0.3.
                mCurrentPercent = (float) mCurrentValue / (max - min);
            }

            ImgHealthBar.fillAmount = mCurrentPercent;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // keep this object when changing scenes
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    // Update is called once per frame
    public void Update()
    {
        // Set normal sprite if alive and hurt sprite when low health
        if (mCurrentPercent >= 0.30)
        {
            wellPortrait.SetActive(true);
            hurtPortrait.SetActive(false);
        }
        else
        {
            wellPortrait.SetActive(false);
            hurtPortrait.SetActive(true);
        }
    }
}
