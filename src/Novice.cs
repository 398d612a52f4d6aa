/*
 * Shows a tutorial panel on request. While the panel is visible, Update restarts its animation
 * through UIController.Show whenever the previous play has finished, so the animation loops.
 */
using UnityEngine;

public class Novice : MonoBehaviour
{
    public static Novice Instance;
    public GameObject Novice_Panel;
    public GameObject Novice_Anim;

    private void Awake()
    {
        Instance = this.gameObject.GetComponent<Novice>();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Novice_Panel.activeInHierarchy && Novice_Anim.gameObject.GetComponent<UIController>().isPlaying==false)
        {
            Novice_Anim.gameObject.GetComponent<UIController>().Show();
        }
    }

    /// <summary>
    /// Called on every physics step while the player stays inside a Novice trigger; the active
    /// check limits it to one activation.
    /// </summary>
    public void Novice_ON()
    {
        if (!Novice_Panel.activeInHierarchy)
        {
            Novice_Panel.SetActive(true);
        }
    }
    public void Novice_Off()
    {
        if (Novice_Panel.activeInHierarchy)
        {
            Novice_Panel.SetActive(false);
        }
    }
}
