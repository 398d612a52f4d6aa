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

    /// <summary>
    /// OnTriggerStay fires every physics step while the player is inside a trigger, so these calls
    /// repeat.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "End")
        {
            Game_Manager.Instant.GameOverCheck();
        }
        else if (other.tag == "Deathzone")
        {
            Game_Manager.Instant.GameOverDeath("Brake earlier to aviod fall down !");
        }
        if (other.tag == "Novice")
        {
            Novice.Instant.Novice_ON();
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Uphill")
        {
            // Entering an Uphill or a Downhill collider applies the same SpeedChange arguments.
            PlayerMove.Instant.SpeedChange(1f, 1f);
        }
        else if (collision.gameObject.tag == "Downhill")
        {
            PlayerMove.Instant.SpeedChange(1f, 1f);
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.tag == "Uphill")
        {
            PlayerMove.Instant.SpeedRestore();
        }
        else if (collision.gameObject.tag == "Downhill")
        {
            PlayerMove.Instant.SpeedRestore();
        }

        // Leaving any collider clears HasCollide. If the player is still touching another one, the
        // next OnCollisionStay sets it again.
        if (PlayerMove.Instant.HasCollide)
        {
            PlayerMove.Instant.HasCollide = false;
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.tag == "Uphill")
        {
            // This is applied every physics step while the player stays on a slope.
            PlayerMove.Instant.GravityOffset();
        }
        else if (collision.gameObject.tag == "Downhill")
        {
            PlayerMove.Instant.GravityOffset();
        }

        if (PlayerMove.Instant.HasCollide == false)
        {
            PlayerMove.Instant.HasCollide = true;
        }
    }

}
