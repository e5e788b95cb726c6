/*
 * A pickup that doubles the player's speed, then restores originalSpeed after ten seconds, using a
 * coroutine run on the player found by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpeedBoost : MonoBehaviour
{
    public GameObject player;
    public float powerupLength;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        player = GameObject.Find("Ducky01 1");
        //update player
    }

  
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Started on the player, so the coroutine keeps running after this pickup is destroyed
            // on the next line.
            player.GetComponent<PlayerController>().StartCoroutine(SpeedItem());
            Destroy(gameObject);
        }
    }

    //function call speedboost
    public IEnumerator SpeedItem()
    {
        Debug.Log("Speed Boost!");

        player.GetComponent<PlayerController>().speed = player.GetComponent<PlayerController>().speed * 2;

        yield return new WaitForSeconds(10f);
        // Sets speed back to originalSpeed rather than halving it; with two boosts active, the
        // first to finish restores base speed.
        player.GetComponent<PlayerController>().speed = player.GetComponent<PlayerController>().originalSpeed;

        Debug.Log("Speed boost has faded.");
    }
}
