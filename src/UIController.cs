using UnityEngine;

/// <summary>
/// Plays a panel's timed show or hide animation. isPlaying stays true until its time is up, and the
/// hide animation leaves the panel inactive at its end.
/// </summary>
public class UIController : MonoBehaviour
{
    [SerializeField]
    private float ShowTime;
    [SerializeField]
    private float HideTime;

    private bool Hiding;
    private float m_t;

    public bool isPlaying { get; private set; }

    public void Show()
    {
        Play(false);
    }

    public void Hide()
    {
        Play(true);
    }

    // Both animations start from their beginning.
    void Play(bool hide)
    {
        Hiding = hide;
        m_t = 0f;
        isPlaying = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isPlaying)
        {
            m_t += Time.deltaTime;
            if (m_t >= (Hiding ? HideTime : ShowTime))
            {
                isPlaying = false;
                if (Hiding)
                {
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
