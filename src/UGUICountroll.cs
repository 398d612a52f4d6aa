/*
 * Runs the race HUD and the end screen. While the game state is Start, each frame counts down from
 * Limited_Time and shows the remaining time, and when the time runs out Game_Manager ends the
 * round. The speed text follows PlayerMove's Speed. WinEffect starts a 2.5 s delay, after which
 * GameOver(true) fills the end panel. GameOver compares the race time with the level's best time
 * from PlayerPrefs, credits coins through PlayManager, and on a win advances the unlocked level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UGUICountroll : MonoBehaviour 
{
	public static UGUICountroll Instance;

    #region Tool Assembly
	[Header("UIAssembly")]

	// 遊戲中顯示分數
	[SerializeField]
	private Text MeterText;

    // 紀錄最高分數
	[SerializeField]
	private Text BestMeterText;

    // 顯示速度
	[SerializeField]
	private Text SpeedText;

	// 結束畫面的部分
	[SerializeField]
	private GameObject EndPanel;
	[SerializeField]
	private Text EndTitleText;
	[SerializeField]
	private Text EndTipText;
	[SerializeField]
	private Text EndLevelText;
	[SerializeField]
	private Text EndTimeText;
	[SerializeField]
	private Text EndSpeedText;
	[SerializeField]
	private Text EndRewardText;
	#endregion

	//火車座位
	[SerializeField]
	private GameObject TrainPos;

	// 額外功能（扣除時間）
	[SerializeField]
	private Sprite[] Addition_sp;

	[SerializeField]
	private Image Addition_image;

	// 判斷是否計算時間
	private bool StartTimer = false;

	// 賽車行進時間
	private float t;

	//最快時間
	private float Best_t;
    
    // 贏得比賽的時間值
	[SerializeField]
	private float Limited_Time;

	// 進入完成區的慶祝煙火
	[SerializeField]
	private ParticleSystem WinParticle;

	// 用於完成後做緩衝
	private bool EndStart = false;
	private float EndTime;

	void Awake()
	{
		Instance = gameObject.GetComponent<UGUICountroll>();
	}

	void Start()
	{
		if(PlayManager.Instance != null)
			LoadBestScore("Level"+PlayManager.Instance.LevelSwitch.ToString()+"Score");
	}

	private void Update()
	{
		TimeTextUpdate();
		SpeedTextUpdate();
		EndCount();
	}
	// 格式化時間文字
	private string m_TimeText(float time)
	{
		float tenMinutes = 0;
		float minute = 0;
		float decade = 0;
		float single = 0;
		// Digits: tenMinutes counts 600 s blocks, minute the remaining whole minutes, decade tens of
		// seconds and single seconds to hundredths. For example, 75.5 gives "01:15.5" and 605
		// gives "10:05". Seconds have no padding or fixed decimals.
		float m_time = Mathf.Floor(time * 100f) / 100f;
		tenMinutes = Mathf.Floor(m_time / 600f);
		minute = Mathf.Floor((m_time - (600f * tenMinutes))/ 60f);
		decade = Mathf.Floor((m_time - (600f * tenMinutes) - (60f * minute))/ 10f);
		single = m_time - (600f * tenMinutes) - (60f * minute) - (10f * decade);
		single = Mathf.Floor(single * 100f) / 100f;
		return (tenMinutes.ToString () + minute.ToString () + ":" + decade.ToString() + single.ToString());
	}

	// 當前時間計算
	private void TimeTextUpdate()
	{
		if(Game_Manager.Instance.state == GameEnumData.GameState.Start)
		{
			// Time up ends the round through Game_Manager, so the state leaves Start and this
			// branch stops.
			t += Time.deltaTime;
			// Displays the remaining time, not the elapsed time.
			if(Limited_Time - t > 0)
				MeterText.text = m_TimeText (Limited_Time - t);
			else
			{
				MeterText.text = m_TimeText (0f);
				Game_Manager.Instance.GameOverDeath ("Time up !");
			}

		}
	}

	// 設置獲得獎勵以積分
	private int RewardCount(float t)
	{
		// Faster finishes earn more. For example, 40 s gives floor(100/40*20) = 50 coins.
		int m_coins = Mathf.FloorToInt (100f / t * 20f);
		if(PlayManager.Instance != null)
			PlayManager.Instance.AddCoins (m_coins);
		return m_coins;
	}
	// 沒完成比賽失敗
	private int FailCount(float t)
	{
		// Reaching no finish pays a tenth of the win rate. For example, 40 s gives 5 coins.
		int m_coins = Mathf.FloorToInt (10f / t * 20f);
		if(PlayManager.Instance != null)
			PlayManager.Instance.AddCoins (m_coins);
		return m_coins;
	}

    // 開始計算比賽時間
	public void TimetoStart()
	{
		if(!StartTimer)
			StartTimer = true;
	}

    // 更新速度顯示
	void SpeedTextUpdate()
	{
		// Zero or negative speeds display as 0.
		if(PlayerMove.Instance.Speed > 0)
			SpeedText.text = "SPEED:" + PlayerMove.Instance.Speed.ToString () + "mph";
		else
			SpeedText.text = "SPEED:0mph";
	}

    // 開啟結束畫面
	public void SetEndPanel(bool value)
	{
		if(value)
		{
			if(!EndPanel.activeInHierarchy)
				EndPanel.SetActive(true);
		}
		else
		{
			if(EndPanel.activeInHierarchy)
				EndPanel.SetActive(false);
		}
	}

    // 過完終點的慶祝事件
	public void WinEffect()
	{
		// Turns off gravity on the Player-tagged car for the celebration delay.
		GameObject.FindGameObjectWithTag ("Player").gameObject.GetComponent<Rigidbody> ().useGravity = false;
		if(WinParticle != null)
			WinParticle.Play ();//慶祝煙火
		EndStart = true;
		SoundManager.Instance.win ();//贏得聲效
	}

    // 終點的緩衝計時器
	private void EndCount()
	{
		if(EndStart)
		{
			EndTime += Time.deltaTime;
			// This counts about 2.5 s of frames after WinEffect.
			if(EndTime >= 2.5f)
			{
				EndStart = false;
				// Clearing the flag and the timer makes GameOver run once per WinEffect.
				EndTime = 0;
				GameOver (true, "Shorten time to win more reward !");
			}
		}
	}

    // 遊戲結束（帶入是否完結字樣,判斷是否成功,可顯示文字）
	public void GameOver(bool value, string lab)
	{
		Novice.Instance.Novice_Off ();//關閉小手提示
		StartTimer = false;
		if(value)//贏
		{
			SetEndPanel (true);
			// The lower time is better. A new record is saved under "Level{n}Score", for example
			// "Level2Score" when LevelSwitch is 2.
			if(t < Best_t)
			{
				Best_t = t;
				EndTitleText.text = "YOU WIN!";
				PlayerPrefs.SetFloat ("Level"+PlayManager.Instance.LevelSwitch.ToString()+"Score", Best_t);
			}
			else
			{
				EndTitleText.text = "YOU WIN!";
			}
			// The index starts at 0, so the level is shown plus one.
			EndLevelText.text = "LEVEL " + (PlayManager.Instance.LevelSwitch+1).ToString ();

			BestMeterText.text = "BEST SCORE: " + m_TimeText (Best_t);
			EndTimeText.text = "SCORE: " + m_TimeText (t);
			EndSpeedText.text = "BEST SPEED:  " + PlayerMove.Instance.BestSpeed.ToString ();
			// RewardCount both credits the coins and returns the amount shown.
			EndRewardText.text = "X  " + RewardCount (t);

			EndTipText.text = lab;
            //儲存關卡進度
			PlayManager.Instance.SaveBestLevel ();

		}
		else//丟
		{
			SetEndPanel (true);
			EndTitleText.text = "YOU FAIL!";
			EndLevelText.text = "LEVEL " + (PlayManager.Instance.LevelSwitch+1).ToString ();
			BestMeterText.text = "BEST SCORE: " + m_TimeText (Best_t);

			EndTimeText.text = "SCORE: NOT FINISHED";
			EndSpeedText.text = "BEST SPEED:  " + PlayerMove.Instance.BestSpeed.ToString ();
			// FailCount credits its coins just as RewardCount does.
			EndRewardText.text = "X  " + FailCount (t);

			EndTipText.text = lab;
		}
        //播放結束音效
		SoundManager.Instance.GameOverPlay (value);
	}
    // 回到主畫面
	public void Home()
    {
        SceneManager.LoadScene("MainScene");
    }

    // 額外功能的按鈕狀態
	public void AdditionBtnState(int i)
	{
		// i selects the sprite from Addition_sp.
		Addition_image.sprite = Addition_sp [i];
	}
    // 讀取最佳成績
	private void LoadBestScore(string level)
	{
		if(PlayerPrefs.HasKey(level))
		{
			Best_t = PlayerPrefs.GetFloat (level);
		}
		else
		{
			// With no saved record the best time is 60 s, so a first win under 60 s is saved.
			Best_t = 60;
		}

	}

}
