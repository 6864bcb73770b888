/*
 * Sets up a stage at Start using ReadAllText and TempData: it shifts the on-screen controls,
 * starts the BGM, places the first tilemap, positions the camera, spawns the player after a delay
 * and sets up the timer. The stage ends through Victory, VictoryMiniGame or Lose. All three pass
 * through GameOver, so only the first call plays its result. GameType 3 and 4 spawn mini-game
 * players, and GameType 3 also uses the countdown timer and mini-game music.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelManager : Singleton<LevelManager>
{
	[Header("Level")]
	public GameObject[] playerPrefab;
	[SerializeField] GameObject[] miniGamePlayer;

	int characterID;
	int skinIDTan;
	public GameObject player;
	bool stageCleared = false;
	/// <summary>
	/// This cached 2-second wait is shared by Victory2 and Lose3.
	/// </summary>
	readonly WaitForSeconds waitForDelayFill = new WaitForSeconds(2);

    [Header("UI")]
    public Animator levelCanvas;
    public Animator animWinUI;
    public Animator animLoseUI;
    public RectTransform[] controlBtn;

	AllStageInfo allStageInfo;
	Options options;

	int stageID;
	int tilemapID;

	/// <summary>
	/// IHaveVictoryAnim sets this. When it is set, Lose plays the boss's victory first and shows
	/// the lose screen 2 seconds later.
	/// </summary>
	bool bossVictoryAnim = false;
	AI bossAnim;

    void Start()
    {
		allStageInfo = ReadAllText.AllStageInfo();
        stageID = TempData.GetStageID();
        characterID = TempData.GetCharacterID();
		skinIDTan = TempData.GetSkinIDTan();

		options = ReadAllText.Options();
		// Each slider step moves a control 4 local units. Controls 0 and 1 move right and 2 to 4
		// move left, while controls 1 and 3 move by the sum of both sliders. For example, slider0
		// 2 and slider1 3 shift the controls by +8, +20, -8, -20 and -8.
		int slider0 = options.ControlSlider0;
		int slider1 = options.ControlSlider1;
		controlBtn[0].localPosition = new Vector2(controlBtn[0].localPosition.x + slider0 * 4, controlBtn[0].localPosition.y);
		controlBtn[1].localPosition = new Vector2(controlBtn[1].localPosition.x + (slider1+slider0) * 4, controlBtn[1].localPosition.y);
		controlBtn[2].localPosition = new Vector2(controlBtn[2].localPosition.x - slider0 * 4, controlBtn[2].localPosition.y);
		controlBtn[3].localPosition = new Vector2(controlBtn[3].localPosition.x - (slider1+slider0) * 4, controlBtn[3].localPosition.y);
		controlBtn[4].localPosition = new Vector2(controlBtn[4].localPosition.x - slider0 * 4, controlBtn[4].localPosition.y);

        //SoundManager
		PersistentSingleton<SoundManager>.Instance.PlayBGM(allStageInfo.stageInfos[stageID].StageBGM);

        //Tilemaps
        tilemapID = TempData.GetTilemapID();
        // The first tilemap goes at the origin. SetupTilemap also refreshes the camera triggers
        // for the new layout.
        SetupTilemap(tilemapID, Vector2.zero);

        Singleton<CameraController>.Instance.SetCameraPos();
        // The player appears 1 second later at the checkpoint, and the timer only starts running
        // at that point. SetTimer runs now, so the timer display is ready before the player
        // exists.
        StartCoroutine(MakePlayer(1));

		SetTimer();
    }

	public void SetupTilemap(int ID, Vector2 stv2)
	{
		Singleton<TilemapManager>.Instance.SetupTilemap(ID, stv2);
		Singleton<CameraController>.Instance.UpdateCameraTrigger();
	}

	public void UninstallTilemap()
	{
		Singleton<TilemapManager>.Instance.UninstallTilemap();
		Singleton<CameraController>.Instance.UpdateCameraTrigger();
	}

	IEnumerator MakePlayer(float delay)
    {
        yield return new WaitForSeconds(delay);

        Vector2 playerPos = TempData.GetCheckPointV2();
		
		if(allStageInfo.stageInfos[stageID].GameType == 3){
			player = Instantiate(miniGamePlayer[0], playerPos, miniGamePlayer[0].transform.rotation);
		}else if(allStageInfo.stageInfos[stageID].GameType == 4){
			player = Instantiate(miniGamePlayer[1], playerPos, miniGamePlayer[1].transform.rotation);
		}else{
			// Character 5 with skin 1 uses prefab 8. Every other case uses the prefab at
			// characterID.
			if(characterID == 5 && skinIDTan == 1)
				player = Instantiate(playerPrefab[8], playerPos, playerPrefab[8].transform.rotation);
			else
				player = Instantiate(playerPrefab[characterID], playerPos, playerPrefab[characterID].transform.rotation);
		}

        Singleton<CameraController>.Instance.FindHero();
		Singleton<GameTimer>.Instance.Timing(true);
    }

	void SetTimer()
	{
		// The GameType 3 countdown is always shown. Other stages use a stopwatch whose visibility
		// comes from the LevelTimerOn option.
		if(allStageInfo.stageInfos[stageID].GameType == 3){
			Singleton<GameTimer>.Instance.TimerInit(1, true);
		}else{
			Singleton<GameTimer>.Instance.TimerInit(0, options.LevelTimerOn);
		}
	}

    #region Victory
    public void Victory()
    {
        if (GameOver())
            return;
        
		//업적
		PersistentSingleton<AchievementManager>.Instance.StageCleard(stageID);
		
		//저장
		SaveData.StageCleard(stageID, new StageResult(Singleton<GameTimer>.Instance.GetBeatTime(stageID), false));

		// Invulnerability is switched on at once, before Victory2 waits 2 seconds to play the
		// player's victory, the BGM and the UI triggers.
		player.GetComponent<PlayerControl>().InvulnerableTrue(true);
        
        StartCoroutine(Victory2());
    }

	IEnumerator Victory2()
	{
		yield return waitForDelayFill;

		//플레이어
        player.GetComponent<PlayerControl>().Victory();

		//사운드
		PersistentSingleton<SoundManager>.Instance.PlayVictoryBGM(characterID);

		//애니메이션
		levelCanvas.SetTrigger("Victory");
        animWinUI.SetTrigger("on");
	}

	public void VictoryMiniGame()
    {
        if (GameOver())
            return;

		// Mini-games save a score from GamePoints instead of a clear time. PlayerControl is
		// checked because a mini-game player may not have one.
		SaveData.StageCleard(stageID, new StageResult(Singleton<GamePoints>.Instance.GetBeatPoints(stageID), false));

		//플레이어
        if (player.GetComponent<PlayerControl>() != null)
            player.GetComponent<PlayerControl>().Victory();

		//사운드
		PersistentSingleton<SoundManager>.Instance.PlayMiniVictoryBGM();

		//애니메이션
		levelCanvas.SetTrigger("Victory");
        animWinUI.SetTrigger("on");
    }

	#endregion

	#region Lose
	public void Lose()
    {
        if (GameOver())
            return;

        // With a registered boss, the boss's victory plays first and the lose screen follows after
        // the shared 2-second wait.
        if(bossVictoryAnim == true)
        {
            bossAnim.Victory();
            StartCoroutine(Lose3());
        }
        else
            Lose2();
    }

	void Lose2()
    {
		//사운드
		if(allStageInfo.stageInfos[stageID].GameType == 3){
			PersistentSingleton<SoundManager>.Instance.PlayMiniLoseBGM();
		}else{
			PersistentSingleton<SoundManager>.Instance.PlayLoseBGM(characterID);
		}

		//애니메이션
        levelCanvas.SetTrigger("Lose");
        animLoseUI.SetTrigger("on");
    }

	IEnumerator Lose3()
	{
        yield return waitForDelayFill;

		Lose2();
	}
    #endregion

	/// <summary>
	/// The first call marks the stage as over, stops the timer and returns false. Later calls
	/// return true, so the caller returns early.
	/// </summary>
	bool GameOver()
	{
        //다중 체크 방지
        if (stageCleared == true)
            return true;

        stageCleared = true;
        Singleton<GameTimer>.Instance.Timing(false);
		return false;
	}

	public void IHaveVictoryAnim(AI boss)
	{
		bossVictoryAnim = true;
		bossAnim = boss;
	}
}
