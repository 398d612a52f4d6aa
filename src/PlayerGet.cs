/*
 * Routes the player's trigger and collision contacts, by tag, to the game and movement singletons.
 * End and Deathzone triggers end the session, and a Novice trigger shows the tutorial. Uphill and
 * Downhill contacts change speed on entry, apply a gravity offset while touching and restore speed
 * on exit. It also keeps PlayerMove.HasCollide true while a collision persists and sets it false
 * when one ends.
 */
using UnityEngine;

public class PlayerGet : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "End")
        {
            Game_Manager.Instance.GameOverCheck();
        }
        else if (other.tag == "Deathzone")
        {
            Game_Manager.Instance.GameOverDeath("Brake earlier to aviod fall down !");
        }
        if (other.tag == "Novice")
        {
            Novice.Instance.Novice_ON();
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Uphill")
        {
            PlayerMove.Instance.SpeedChange(1f, 1f);
        }
        else if (collision.gameObject.tag == "Downhill")
        {
            PlayerMove.Instance.SpeedChange(1f, 1f);
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.tag == "Uphill")
        {
            PlayerMove.Instance.SpeedRestore();
        }
        else if (collision.gameObject.tag == "Downhill")
        {
            PlayerMove.Instance.SpeedRestore();
        }

        // Cleared on any exit, even if another contact remains; the next OnCollisionStay sets it
        // again.
        if (PlayerMove.Instance.HasCollide)
        {
            PlayerMove.Instance.HasCollide = false;
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.tag == "Uphill")
        {
            PlayerMove.Instance.GravityOffset();
        }
        else if (collision.gameObject.tag == "Downhill")
        {
            PlayerMove.Instance.GravityOffset();
        }

        if (PlayerMove.Instance.HasCollide == false)
        {
            PlayerMove.Instance.HasCollide = true;
        }
    }

}
