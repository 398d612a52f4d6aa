/*
 * Moves an obstacle back and forth along one local axis between StartPos and EndPos, pausing at
 * each end. LeftRight uses z, UpDown uses y and FrontBack uses x; if several flags are set, the
 * first in that order wins. Each axis runs the same four-state cycle held in Reverse and CanMove:
 * move down toward EndPos, wait EndPauseTime, move up toward StartPos, wait StartPauseTime.
 * StartPos is expected to be larger than EndPos. Only the front-back mode records its per-step
 * movement in CarrierSpeed, which is passed to the player while the player touches the obstacle.
 */
using UnityEngine;

public class ObstacleControll : MonoBehaviour
{
    [SerializeField]
    private float Speed;
    [SerializeField]
    private bool UpDown;
    [SerializeField]
    private bool LeftRight;
    [SerializeField]
    private bool FrontBack;
    /// <summary>
    /// False means heading toward EndPos (decreasing); true means heading toward StartPos
    /// (increasing).
    /// </summary>
    private bool Reverse = false;
    [SerializeField]
    private float StartPos;
    [SerializeField]
    private float EndPos;
    [SerializeField]
    private float StartPauseTime;
    [SerializeField]
    private float EndPauseTime;

    /// <summary>
    /// False while the obstacle is pausing at an end.
    /// </summary>
    private bool CanMove = true;
    /// <summary>
    /// Pause clock shared by both ends; it resets each time it fires, so each pause starts from
    /// zero.
    /// </summary>
    private float m_t;
    /// <summary>
    /// Signed x displacement of the last physics step; 0 while paused and in the other two modes.
    /// </summary>
    float CarrierSpeed = 0f;
    // Use this for initialization
    void Start()
    {
        if (LeftRight)
        {
            // Starting at or below EndPos means the obstacle first heads up toward StartPos;
            // otherwise it first heads down.
            if (transform.localPosition.z <= EndPos)
            {
                Reverse = true;
            }
            else
            {
                Reverse = false;
            }
        }
        else if (UpDown)
        {
            if (transform.localPosition.y <= EndPos)
            {
                Reverse = true;
            }
            else
            {
                Reverse = false;
            }
        }
        else if (FrontBack)
        {
            if (transform.localPosition.x <= EndPos)
            {
                Reverse = true;
            }
            else
            {
                Reverse = false;
            }
        }

    }

    /// <summary>
    /// Movement runs in FixedUpdate, where Time.deltaTime equals the fixed timestep. With Speed 2
    /// and a 0.02 s step, the obstacle moves 0.04 units per step.
    /// </summary>
    private void FixedUpdate()
    {
        if (LeftRight)
        {
            LeftRightMove();
        }
        else if (UpDown)
        {
            UpDownMove();
        }
        else if (FrontBack)
        {
            FrontBackMove();
        }
    }
    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Adds the step time and returns true once time has passed, then resets. With a 0.02 s step
    /// and a time of 1, it fires after about 50 calls.
    /// </summary>
    bool m_Timer(float time)
    {
        bool k = false;
        m_t += Time.deltaTime;
        if (m_t >= time)
        {
            m_t = 0f;
            k = true;

        }
        return k;
    }

    void LeftRightMove()
    {
        if (Reverse == false && CanMove == true)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - Time.deltaTime * Speed);
            // An overshoot is clamped to exactly EndPos, so the pause begins at the bound.
            if (transform.localPosition.z <= EndPos)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, EndPos);
                CanMove = false;
            }
        }
        else if(Reverse == true && CanMove == true)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + Time.deltaTime * Speed);
            if (transform.localPosition.z >= StartPos)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, StartPos);
                CanMove = false;
            }
        }
        else if (Reverse == false && CanMove == false)
        {
            // Waiting at EndPos; once EndPauseTime has passed, the obstacle turns toward StartPos.
            if (m_Timer(EndPauseTime))
            {
                Reverse = true;
                CanMove = true;
            }
        }
        else if (Reverse == true && CanMove == false)
        {
            if (m_Timer(StartPauseTime))
            {
                Reverse = false;
                CanMove = true;
            }
        }
    }

    void UpDownMove()
    {
        if (Reverse == false && CanMove == true)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - Time.deltaTime * Speed, transform.localPosition.z);
            if (transform.localPosition.y <= EndPos)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, EndPos, transform.localPosition.z);
                CanMove = false;
            }
        }
        else if (Reverse == true && CanMove == true)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + Time.deltaTime * Speed, transform.localPosition.z);
            if (transform.localPosition.y >= StartPos)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, StartPos, transform.localPosition.z);
                CanMove = false;
            }
        }
        else if (Reverse == false && CanMove == false)
        {
            if (m_Timer(EndPauseTime))
            {
                Reverse = true;
                CanMove = true;
            }
        }
        else if (Reverse == true && CanMove == false)
        {
            if (m_Timer(StartPauseTime))
            {
                Reverse = false;
                CanMove = true;
            }
        }
    }

    void FrontBackMove()
    {
        if (Reverse == false && CanMove == true)
        {
            transform.localPosition = new Vector3(transform.localPosition.x - Time.deltaTime * Speed, transform.localPosition.y, transform.localPosition.z);
            // Records the same step just applied to x, so a rider can be moved by the same amount.
            CarrierSpeed = -Time.deltaTime * Speed;
            if (transform.localPosition.x <= EndPos)
            {
                transform.localPosition = new Vector3(EndPos, transform.localPosition.y, transform.localPosition.z);
                CanMove = false;
            }
        }
        else if (Reverse == true && CanMove == true)
        {
            transform.localPosition = new Vector3(transform.localPosition.x + Time.deltaTime * Speed, transform.localPosition.y, transform.localPosition.z);
            CarrierSpeed = Time.deltaTime * Speed;
            if (transform.localPosition.x >= StartPos)
            {
                transform.localPosition = new Vector3(StartPos, transform.localPosition.y, transform.localPosition.z);
                CanMove = false;
            }

        }
        else if (Reverse == false && CanMove == false)
        {
            // Cleared during the pause so a rider standing on the obstacle is not pushed.
            CarrierSpeed = 0f;
            if (m_Timer(EndPauseTime))
            {
                Reverse = true;
                CanMove = true;
            }
        }
        else if (Reverse == true && CanMove == false)
        {
            CarrierSpeed = 0f;
            if (m_Timer(StartPauseTime))
            {
                Reverse = false;
                CanMove = true;
            }
        }
    }

    /// <summary>
    /// On each physics step that the player touches this obstacle, the latest step is passed to
    /// PlayerMove.Carrier.
    /// </summary>
    private void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            PlayerMove.Instance.Carrier(CarrierSpeed);
        }
    }
}
