/*
 * Keeps the player's coins, three upgrade levels and unlocked level index in one object that
 * survives scene loads. Awake reads each value from PlayerPrefs, and every change is written
 * straight back under the same key. AddCoins is the single path for coin changes, and it refreshes
 * MainInfo's coin text when that object exists. The level-up methods spend coins through AddCoins
 * before raising their level, and SaveBestLevel advances the unlocked level up to the number of
 * level prefabs.
 */
using UnityEngine;

public class PlayManager : MonoBehaviour 
{
	public static PlayManager Instance;

	public int PlayerCoins{ get; private set;}

	public int PlayerSpeedLevel{ get; private set;}

	public int PlayerAcceleLevel{ get; private set;}

	public int PlayerBrakeLevel{ get; private set;}

	public int LevelSwitch;

	void Awake()
	{
		if(Instance == null)
		{
			// The first instance becomes the shared one, and any later copy destroys its game
			// object.
			Instance = gameObject.GetComponent<PlayManager>();
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}

		LoadCoins ();
		LoadAbilityLevel ();
		LoadLevelSwitch ();
	}

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	// 玩家獲得金幣
	public void AddCoins(int value)
	{
		// Negative values spend coins, which is how the level-up methods charge their cost.
		PlayerCoins += value;
		PlayerPrefs.SetInt ("PlayerCoins", PlayerCoins);
		if(MainInfo.Instance != null)
			MainInfo.Instance.CoinsTextUpdate ();
	}

	// 金幣載入
	private void LoadCoins()
	{
		if(PlayerPrefs.HasKey("PlayerCoins"))
		{
			PlayerCoins = PlayerPrefs.GetInt ("PlayerCoins");
			if(MainInfo.Instance != null)
				MainInfo.Instance.CoinsTextUpdate ();
		}
		else
		{
			PlayerCoins = 0;
			// Writing 0 here means the key exists from the first run onward.
			PlayerPrefs.SetInt ("PlayerCoins", PlayerCoins);
			if(MainInfo.Instance != null)
				MainInfo.Instance.CoinsTextUpdate ();
		}
	}

	// 判斷是否有足夠金幣
	public bool HasCoins(int value)
	{
		if(PlayerCoins >= value)
			return true;
		else
			return false;
	}

	// 等級提昇
	public void SpeedLevelUp()
	{
		// The cost is read at the current level before the increment. For example, level 0 pays
		// LevelUpSpend[0] and becomes level 1.
		AddCoins (-AbilityConfigure.Instance.LevelUpSpend [PlayerSpeedLevel]);
		PlayerSpeedLevel += 1;
		PlayerPrefs.SetInt ("PlayerSpeedLevel", PlayerSpeedLevel);
	}
	public void AcceleLevelUp()
	{
		AddCoins (-AbilityConfigure.Instance.LevelUpSpend [PlayerAcceleLevel]);
		PlayerAcceleLevel += 1;
		PlayerPrefs.SetInt ("PlayerAcceleLevel", PlayerAcceleLevel);
	}
	public void BrakeLevelUp()
	{
		AddCoins (-AbilityConfigure.Instance.LevelUpSpend [PlayerBrakeLevel]);
		PlayerBrakeLevel += 1;
		PlayerPrefs.SetInt ("PlayerBrakeLevel", PlayerBrakeLevel);
	}
	private void LoadAbilityLevel()
	{
		// A missing key leaves that level at its default of 0.
		if(PlayerPrefs.HasKey("PlayerSpeedLevel"))
		{
			PlayerSpeedLevel = PlayerPrefs.GetInt ("PlayerSpeedLevel");
		}
		if(PlayerPrefs.HasKey("PlayerAcceleLevel"))
		{
			PlayerAcceleLevel = PlayerPrefs.GetInt ("PlayerAcceleLevel");
		}
		if(PlayerPrefs.HasKey("PlayerBrakeLevel"))
		{
			PlayerBrakeLevel = PlayerPrefs.GetInt ("PlayerBrakeLevel");
		}
	}
		
	// 關卡存取系统
	private void LoadLevelSwitch()
	{
		if(PlayerPrefs.HasKey("BestLevel"))
		{
			// Elsewhere LevelSwitch names the per-level score key and is shown plus one as the
			// level number.
			LevelSwitch = PlayerPrefs.GetInt ("BestLevel");
		}
		else
		{
			LevelSwitch = 0;
		}
	}

	public void SaveBestLevel()
	{
		// With 5 level prefabs, LevelSwitch stops at 5.
		if(LevelSwitch < LevelManager.Instance.Level_Prefab.Length)
		{
			LevelSwitch++;
			PlayerPrefs.SetInt ("BestLevel", LevelSwitch);
		}
			
	}
	
}
