/*
 * Ends the game with a rollover message while this trigger stays touching anything tagged Road,
 * Uphill or Downhill.
 */
using UnityEngine;

public class RolloverCheck : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    private void OnTriggerStay(Collider other) 
    {
        if(other.tag == "Road" || other.tag == "Uphill" || other.tag == "Downhill")
            Game_Manager.Instance.GameOverDeath("Decelerat avoid turn over !");
    }
}
