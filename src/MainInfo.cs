/*
 * Drives the main menu. It loads which of the 18 cars the player owns from PlayerPrefs and applies
 * the selected car's mesh and material to the object tagged Player. It also handles buying random
 * cars and ability upgrades, paid with coins that PlayManager holds. Ownership is stored as one
 * key per car that only has to exist, and the selected car is stored under a single integer key.
 * LoadCar relies on GarageManager and CarConfigure having set Instance in their Awake, which runs
 * before this Start. The label methods re-read PlayManager each time, so they are called after
 * every change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MainInfo : MonoBehaviour
{
    public static MainInfo Instance;
    /// <summary>
    /// 1 means owned and 0 means not owned; the indices match CarKey, the GarageManager slots and
    /// the CarConfigure arrays.
    /// </summary>
    public int[] HasCar { get; private set; }
    public string[] CarKey { get; private set; }
    /// <summary>
    /// Stays 0 when no selection has been saved.
    /// </summary>
    public int UseCar { get; private set; }
    [Header("UIAssembly")]
    [SerializeField]
    private Text Coins_lab;
    [SerializeField]
    private Image[] PageBtnImage;
    [SerializeField]
    private Sprite[] PageBtnSp;
    [SerializeField]
    private Text Explain_lab;
    [SerializeField]
    private Text Buy_lab;
    [SerializeField]
    private Text Level_lab;
    /// <summary>
    /// The open ability page: 0 speed, 1 acceleration, 2 brake. PageSwitch sets it, and
    /// ExplainTextUpdate and BuyAbility read it.
    /// </summary>
    private int PageSwitchValue;
    [SerializeField]
    private GameObject Garage_Panel;
    [SerializeField]
    private Text BuyText;
    [SerializeField]
    private GameObject TipsPanel;
    [SerializeField]
    private GameObject UnlockPanel;
    [SerializeField]
    private Image UnlockImage;
    [SerializeField]
    private Text UnlockText;
    [SerializeField]
    private Text TipsText;


    private void Awake()
    {
        Instance = this.gameObject.GetComponent<MainInfo>();
        // Caps the app at 60 frames per second.
        Application.targetFrameRate = 60;
    }

    // Use this for initialization
    void Start()
    {
        PageSwitch(0);
        LevelTextUpdate();
        LoadCar();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void LoadCar()
    {
        HasCar = new int[18];
        CarKey = new string[18];
        for (int i = 0; i < 18; i++)
        {
            // Keys run from HaveCar0 to HaveCar17.
            CarKey[i] = "HaveCar" + i.ToString();
        }
        for (int i = 0; i < 18; i++)
        {
            // Only the presence of the key counts, not the value stored under it.
            if (PlayerPrefs.HasKey(CarKey[i]))
            {
                HasCar[i] = 1;
            }
        }
        // Car 0 is granted on first launch; this also saves its key and opens the unlock panel for
        // it.
        if (HasCar[0] != 1)
        {
            UnlockCar(0);
        }
        if (PlayerPrefs.HasKey("PlayerUseCar"))
        {
            UseCar = PlayerPrefs.GetInt("PlayerUseCar");
        }
        else
        {
            // UseCar keeps its default 0, which matches the value saved here.
            PlayerPrefs.SetInt("PlayerUseCar", 0);
        }
        GarageManager.Instance.SwitchState(UseCar);
        LoadCarConfigure();
    }

    /// <summary>
    /// Marks the car owned in memory and in PlayerPrefs, redraws the garage grid and shows the
    /// unlock panel for that car.
    /// </summary>
    private void UnlockCar(int i)
    {
        HasCar[i] = 1;
        PlayerPrefs.SetInt(CarKey[i], HasCar[i]);
        GarageManager.Instance.RefreshState();
        UnlockPanelShow(i);
    }

    public void SwitchCar(int i)
    {
        // Choosing a car that is unowned or already in use does nothing, so no tip appears.
        if (HasCar[i] == 1 && UseCar != i)
        {
            UseCar = i;
            PlayerPrefs.SetInt("PlayerUseCar", UseCar);
            GarageManager.Instance.SwitchState(UseCar);
            TipsShow("CAR SWITHCED");
            LoadCarConfigure();
        }
    }

    private void LoadCarConfigure()
    {
        // Needs an object tagged Player that carries a MeshFilter, a MeshRenderer and a
        // MeshCollider.
        GameObject car = GameObject.FindGameObjectWithTag("Player").gameObject;
        car.GetComponent<MeshFilter>().mesh = CarConfigure.Instance.CarMesh[Instance.UseCar];
        // Copies the chosen material's properties onto the renderer's first material rather than
        // replacing it; reading Renderer.materials gives this renderer its own material instances.
        car.GetComponent<MeshRenderer>().materials[0].CopyPropertiesFromMaterial(CarConfigure.Instance.CarMaterial[Instance.UseCar]);
        // The collider gets the same mesh, so collisions follow the new body shape.
        car.GetComponent<MeshCollider>().sharedMesh = CarConfigure.Instance.CarMesh[Instance.UseCar];
    }

    /// <summary>
    /// True when at least one of the 18 slots is unowned.
    /// </summary>
    private bool HasCarToBuy()
    {
        for (int i = 0; i < 18; i++)
        {
            if (HasCar[i] == 0)
            {
                return true;
            }
        }
        return false;
    }
    public void BuyCar()
    {
        if (HasCarToBuy())
        {
            // The price is fixed at 1000 coins, the same figure BuyCarTextUpdate shows.
            if (PlayManager.Instance.HasCoins(1000))
            {
                int result;
                // The random retry loop always ends because HasCarToBuy guaranteed an unowned slot.
                // As fewer slots remain free, it takes more draws on average; with 1 left, about 18.
                do
                {
                    result = Random.Range(0, 18);
                } while (HasCar[result] == 1);
                // A negative amount to AddCoins spends the coins before the car is unlocked.
                PlayManager.Instance.AddCoins(-1000);
                UnlockCar(result);
                BuyCarTextUpdate();
            }
            else
            {
                TipsShow("LACK OF MONEY");
            }
        }
        else
        {

            TipsShow("All OWNED!");
        }

    }

    /// <summary>
    /// Shows the price in white when the player can afford it and in red when not, or All OWNED!
    /// once every slot is owned.
    /// </summary>
    private void BuyCarTextUpdate()
    {
        if (HasCarToBuy())
        {
            BuyText.text = "1000";
            if (PlayManager.Instance.HasCoins(1000))
            {
                BuyText.color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                BuyText.color = new Color(1f, 0f, 0f, 1f);
            }
        }
        else
        {
            BuyText.text = "All OWNED!";
            BuyText.color = new Color(1f, 1f, 1f, 1f);
        }
    }

    void UnlockPanelShow(int i)
    {
        if (!UnlockPanel.activeInHierarchy)
        {
            UnlockPanel.SetActive(true);
        }
        // The panel is activated first and then its UIController plays Show. Any visible tip is
        // hidden below.
        UnlockPanel.gameObject.GetComponent<UIController>().Show();

        UnlockImage.sprite = GarageManager.Instance.Car_Sp[i];
        UnlockText.text = GarageManager.Instance.Car_Name[i];

        if (TipsPanel.activeInHierarchy)
        {
            TipsPanel.SetActive(false);
        }
    }
    public void UnlockPanelHide()
    {
        // Closing is refused while the panel's UIController is still playing, so a tap during the
        // animation leaves it open.
        if (UnlockPanel.activeInHierarchy && UnlockPanel.gameObject.GetComponent<UIController>().isPlaying == false)
        {
            UnlockPanel.SetActive(false);
        }
    }

    public void SetGaragePanel(bool value)
    {
        if (value)
        {
            if (!Garage_Panel.activeInHierarchy)
            {
                Garage_Panel.SetActive(true);
                // The grid and the price are refreshed only when the panel goes from hidden to
                // shown.
                GarageManager.Instance.RefreshState();
                BuyCarTextUpdate();
            }
        }
        else
        {
            if (Garage_Panel.activeInHierarchy)
            {
                Garage_Panel.SetActive(false);
            }
        }
        if (TipsPanel.activeInHierarchy)
        {
            TipsPanel.SetActive(false);
        }
    }
    void TipsShow(string content)
    {
        if (!TipsPanel.activeInHierarchy)
        {
            TipsPanel.SetActive(true);
        }
        TipsPanel.gameObject.GetComponent<UIController>().Hide();
        TipsText.text = content;
    }

    public void CoinsTextUpdate()
    {
        Coins_lab.text = PlayManager.Instance.PlayerCoins.ToString();
    }

    /// <summary>
    /// Gives the chosen tab PageBtnSp[0] and the other two tabs PageBtnSp[1], then refreshes the
    /// ability text; value is expected to be in 0..2.
    /// </summary>
    public void PageSwitch(int value)
    {
        PageSwitchValue = value;
        for (int i = 0; i < 3; i++)
        {
            if (i == value)
            {
                PageBtnImage[i].sprite = PageBtnSp[0];
            }
            else
            {
                PageBtnImage[i].sprite = PageBtnSp[1];
            }
        }
        ExplainTextUpdate();
    }

    /// <summary>
    /// For the open page, shows that ability's value at the player's current level and the cost of
    /// the next level. All three abilities index the one LevelUpSpend array by their own level. At
    /// the last level the button reads MAX; for example, with 5 Speed entries, levels 0 to 3 show a
    /// price and level 4 shows MAX.
    /// </summary>
    void ExplainTextUpdate()
    {
        if (PageSwitchValue == 0)
        {
            Explain_lab.text = "SPEED: " + AbilityConfigure.Instance.Speed[PlayManager.Instance.PlayerSpeedLevel].ToString() + "mph";
            if (PlayManager.Instance.PlayerSpeedLevel < AbilityConfigure.Instance.Speed.Length - 1)
            {
                Buy_lab.text = AbilityConfigure.Instance.LevelUpSpend[PlayManager.Instance.PlayerSpeedLevel].ToString();
                if (PlayManager.Instance.HasCoins(AbilityConfigure.Instance.LevelUpSpend[PlayManager.Instance.PlayerSpeedLevel]))
                {
                    Buy_lab.color = new Color(1f, 1f, 1f, 1f);
                }
                else
                {
                    Buy_lab.color = new Color(1f, 0f, 0f, 1f);
                }
            }
            else
            {
                Buy_lab.text = "MAX";
            }
        }
        else if (PageSwitchValue == 1)
        {
            Explain_lab.text = "ACCELE: " + AbilityConfigure.Instance.Accele[PlayManager.Instance.PlayerAcceleLevel].ToString() + "m/s";
            if (PlayManager.Instance.PlayerAcceleLevel < AbilityConfigure.Instance.Accele.Length - 1)
            {
                Buy_lab.text = AbilityConfigure.Instance.LevelUpSpend[PlayManager.Instance.PlayerAcceleLevel].ToString();
                if (PlayManager.Instance.HasCoins(AbilityConfigure.Instance.LevelUpSpend[PlayManager.Instance.PlayerAcceleLevel]))
                {
                    Buy_lab.color = new Color(1f, 1f, 1f, 1f);
                }
                else
                {
                    Buy_lab.color = new Color(1f, 0f, 0f, 1f);
                }
            }
            else
            {
                Buy_lab.text = "MAX";
            }
        }
        else if (PageSwitchValue == 2)
        {
            Explain_lab.text = "BRAKE: " + AbilityConfigure.Instance.Brake[PlayManager.Instance.PlayerBrakeLevel].ToString() + "m/s";
            if (PlayManager.Instance.PlayerBrakeLevel < AbilityConfigure.Instance.Brake.Length - 1)
            {
                Buy_lab.text = AbilityConfigure.Instance.LevelUpSpend[PlayManager.Instance.PlayerBrakeLevel].ToString();
                if (PlayManager.Instance.HasCoins(AbilityConfigure.Instance.LevelUpSpend[PlayManager.Instance.PlayerBrakeLevel]))
                {
                    Buy_lab.color = new Color(1f, 1f, 1f, 1f);
                }
                else
                {
                    Buy_lab.color = new Color(1f, 0f, 0f, 1f);
                }
            }
            else
            {
                Buy_lab.text = "MAX";
            }
        }
    }

    /// <summary>
    /// Upgrades the ability on the open page only when it is below its top level and HasCoins
    /// approves the LevelUpSpend cost at the current level. This method itself takes no coins. It
    /// calls the matching PlayManager level-up and then refreshes the labels. Otherwise nothing
    /// happens.
    /// </summary>
    public void BuyAbility()
    {
        if (PageSwitchValue == 0)
        {
            if (PlayManager.Instance.PlayerSpeedLevel < AbilityConfigure.Instance.Speed.Length - 1)
            {
                if (PlayManager.Instance.HasCoins(AbilityConfigure.Instance.LevelUpSpend[PlayManager.Instance.PlayerSpeedLevel]))
                {
                    PlayManager.Instance.SpeedLevelUp();
                    ExplainTextUpdate();
                }
            }
        }
        else if (PageSwitchValue == 1)
        {
            if (PlayManager.Instance.PlayerAcceleLevel < AbilityConfigure.Instance.Accele.Length - 1)
            {
                if (PlayManager.Instance.HasCoins(AbilityConfigure.Instance.LevelUpSpend[PlayManager.Instance.PlayerAcceleLevel]))
                {
                    PlayManager.Instance.AcceleLevelUp();
                    ExplainTextUpdate();
                }
            }
        }
        else if (PageSwitchValue == 2)
        {
            if (PlayManager.Instance.PlayerBrakeLevel < AbilityConfigure.Instance.Brake.Length - 1)
            {
                if (PlayManager.Instance.HasCoins(AbilityConfigure.Instance.LevelUpSpend[PlayManager.Instance.PlayerBrakeLevel]))
                {
                    PlayManager.Instance.BrakeLevelUp();
                    ExplainTextUpdate();
                }
            }
        }
    }

    public void PlayGame()
    {
        // Loads the scene named PlayScene, which must be listed in the build settings.
        SceneManager.LoadScene("PlayScene");
    }

    public void LevelTextUpdate()
    {
        // LevelSwitch counts from zero, so 0 shows LEVEL 1; from 25 on, the coming-soon text
        // shows.
        if (PlayManager.Instance.LevelSwitch < 25)
        {
            Level_lab.text = "LEVEL  " + (PlayManager.Instance.LevelSwitch + 1).ToString();
        }
        else
        {
            Level_lab.text = "MORE LEVELS COMING SOON";
        }
    }
}
