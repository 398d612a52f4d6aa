/*
 * Runs one play session. Start instantiates a level prefab under this object and sets state to
 * Start, and collision callbacks elsewhere end the session through GameOverCheck or GameOverDeath.
 * Each of those switches state to End only while it is still Start, so only the first ending takes
 * effect. While state is End, Update keeps narrowing the main camera's field of view every frame.
 * The level is chosen by PlayManager.LevelSwitch, clamped to the last prefab.
 */
using UnityEngine;
using GameEnumData;

public class Game_Manager : MonoBehaviour
{
    public static Game_Manager Instance;
    public Camera cam;
    /// <summary>
    /// Seconds counted by Timer; reset to zero each time it fires.
    /// </summary>
    float t = 0f;
    /// <summary>
    /// Seconds counted by m_Timer; it is never reset here, so once the threshold is reached it
    /// returns true on every later call.
    /// </summary>
    float m_t = 0f;
    bool Addition;
    bool SprintOver = false;
    bool SprintBegin = false;
    public GameState state;

    private void Awake()
    {
        // The last Game_Manager to wake becomes Instance.
        Instance = this.gameObject.GetComponent<Game_Manager>();
    }

    // Use this for initialization
    void Start()
    {
        LevelMake();
        state = GameState.Start;
        cam = Camera.main;
    }


    // Update is called once per frame
    void Update()
    {
        if (state == GameState.End)
        {
            // At 1.6 degrees per second, 5 seconds in End lowers the field of view by 8 degrees.
            cam.fieldOfView -= Time.deltaTime * 1.6f;
        }
    }

    bool Timer(float time)
    {
        bool k = false;
        t += Time.deltaTime;
        if (t >= time)
        {
            t = 0f;
            k = true;
        }
        return k;
    }

    bool m_Timer(float time)
    {
        bool k = false;
        m_t += Time.deltaTime;
        if (m_t >= time)
        {
            k = true;
        }
        return k;
    }
    public void SetSprintBegin(bool value)
    {
        SprintBegin = value;
    }

    public void GameOverCheck()
    {
        // A win needs the car fully stopped, with Speed exactly 0, while inside the End trigger;
        // the state check makes later trigger calls do nothing.
        if (PlayerMove.Instance.Speed == 0 && state == GameState.Start)
        {
            state = GameState.End;
            UGUICountroll.Instance.WinEffect();
            SoundManager.Instance.Play(false);
            cam.fieldOfView -= Time.deltaTime;
        }

    }

    public void GameOverDeath(string lab)
    {
        if (state == GameState.Start)
        {
            state = GameState.End;
            UGUICountroll.Instance.GameOver(false,lab);
            SoundManager.Instance.Play(false);
        }
    }

    void LevelMake()
    {
        if (PlayManager.Instance != null)
        {
            // With 5 prefabs, a LevelSwitch of 7 takes the else branch and loads prefab 4, the
            // last one.
            if (PlayManager.Instance.LevelSwitch < LevelManager.Instance.Level_Prefab.Length)
            {
                GameObject level = Instantiate(LevelManager.Instance.Level_Prefab[PlayManager.Instance.LevelSwitch]);
                level.transform.SetParent(transform);
                level.transform.localPosition = new Vector3(0, 0.8f, 0.5f);
            }
            else
            {
                GameObject level = Instantiate(LevelManager.Instance.Level_Prefab[LevelManager.Instance.Level_Prefab.Length - 1]);
                level.transform.SetParent(transform);
                level.transform.localPosition = new Vector3(0, 0.8f, 0.5f);
            }
        }
        else
        {
            // Without a PlayManager, the first prefab is used.
            GameObject level = Instantiate(LevelManager.Instance.Level_Prefab[0]);
            level.transform.SetParent(transform);
            level.transform.localPosition = new Vector3(0, 0.8f, 0.5f);
        }
    }
}
