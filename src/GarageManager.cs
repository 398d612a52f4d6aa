/*
 * Draws the garage grid of 18 car slots. RefreshState shows each car's sprite in full colour when
 * MainInfo.HasCar marks it owned, or a shared lock sprite tinted black otherwise, and shows the
 * name either way. SwitchState tints the selected slot's background green and the others white.
 * Each UI array must hold at least 18 entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class GarageManager : MonoBehaviour
{
    public static GarageManager Instance;
    public Sprite[] Car_Sp;
    [SerializeField]
    private Sprite Car_locking;
    [SerializeField]
    private Image[] CarImage;
    [SerializeField]
    private Image[] CarBjImage;
    public string[] Car_Name;
    [SerializeField]
    private Text[] CarText;

    private void Awake()
    {
        Instance = this.gameObject.GetComponent<GarageManager>();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void RefreshState()
    {
        for (int i = 0; i < 18; i++)
        {
            if (MainInfo.Instance.HasCar[i] == 1)
            {
                CarImage[i].sprite = Car_Sp[i];
                CarImage[i].color = new Color(1f, 1f, 1f, 1f);
                CarText[i].text = Car_Name[i];
            }
            else
            {
                CarImage[i].sprite = Car_locking;
                // A black tint with full alpha turns the lock sprite into a solid silhouette.
                CarImage[i].color = new Color(0f, 0f, 0f, 1f);
                CarText[i].text = Car_Name[i];
            }
        }
    }
    public void SwitchState(int value)
    {
        for (int i = 0; i < 18; i++)
        {
            if (i == value)
            {
                CarBjImage[i].color = new Color(0f, 1f, 0f, 1f);
            }
            else
            {
                CarBjImage[i].color = new Color(1f, 1f, 1f, 1f);
            }
        }
    }
}
