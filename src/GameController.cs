/*
 * Runs the flow of a Unity runner game (menu, start, play, pause, result panel, end panel, revive
 * and restart) by sliding NGUI panels with DOTween and timing steps with coroutines.
 * GameAttribute.gameAttribute.gameState gates most button handlers. The flags pausePanelBtnBool,
 * pauseBtnBol, ResPanelBtnBool and EndPanelBtnBool lock a button path until the OnComplete
 * callback of its tween clears them. The player object is built from playerPref using a stored or
 * trial role and is rebuilt when the role may have changed. Score and obstacle calls are grouped
 * by the time gap between them, which drives the bonus pop-ups and the Good/Great/Perfect pop-ups.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using String = System.String;

public class GameController : MonoBehaviour {

	public UIPanel MemuPanel;
	public UIPanel Gamepanel;
	public UIPanel EndPanel;
	public UIPanel ResPanel;
	public UIPanel PausePanel;
	public UIPanel HelpPanel;
	public UILabel StarLabel;
	public GameObject ToolBar;
	public UILabel DisLabel;
	public UILabel SpeedLabel;
	public GameObject pauseBtn;
	public GameObject startBtn;
	public UIPanel CutScencePanel;
	public UISprite BounsSprite;
	public GameObject mask1;
	public GameObject mask2;
	public GameObject combo1;
	public GameObject combo2;
	public GameObject combo3;
	public GameObject combo;
	/// <summary>
	/// CreatePlayer indexes this with selectPlayer, which is 0–4 from getPlayerStyle or any
	/// awardValue passed to TrialGame, so the array must be long enough for those values.
	/// </summary>
	public GameObject[] playerPref;
	public int selectPlayer;
	public Vector3 platerPos;
	/// <summary>
	/// Assigned in Awake, so other scripts can reach the controller through it.
	/// </summary>
	public static GameController instace;
	private float ScenceChangeTime;
	public UISprite scenceChangeTex;
	private GameObject Player;
	/// <summary>
	/// ComboNum counts score calls that arrive within 0.5 s of each other. oldComboNum keeps that
	/// streak so a bonus can be paid once the streak breaks.
	/// </summary>
	private int ComboNum;
	private int oldComboNum;
	private float ComboTime;
	/// <summary>
	/// Same scheme as the combo counters, but with a 2 s window, for obstacle events.
	/// </summary>
	private int obstacleNum;
	private int oldObstacleNum;
	private float obstacleTime;
	private bool isPause;
	private bool isFocus;
	public bool isPopPause;
	public GameObject ShowScoreBar;
	private bool pausePanelBtnBool;
	public bool ResPanelBtnBool;
	private bool EndPanelBtnBool;
	/// <summary>
	/// bol1–bol3 gate the Good/Great/Perfect tiers: 0 means the tier can fire, 1 means it has
	/// fired, and 2 means a higher tier has blocked it.
	/// </summary>
	[HideInInspector]
	public int bol1;
	[HideInInspector]
	public int bol2;
	[HideInInspector]
	public int bol3;
	/// <summary>
	/// 0 is a normal run. 1 keeps the AddCubeName set by TrialGame, and 2 keeps the selectPlayer
	/// set by TrialGame. StartGame puts it back to 0.
	/// </summary>
	public int startTrialGamebol;
	private bool restartBol;
	/// <summary>
	/// 0 means idle, 1 means the resume slide is running, and 2 means a back-home is running.
	/// ClosePauseCom and ClosePauseCom1 return it to 0.
	/// </summary>
	private int pauseBtnBol;
	public float speedAdd = 0.1f;
	public float speedMax = 5f;
	private int escapeTimes = 1;

	/// <summary>
	/// Sets the static instance first, then clears the combo and obstacle counters and every button
	/// lock.
	/// </summary>
	private void Awake () {
		instace = this;
		ResetStarNum ();
		ResetObstacleNum ();
		pausePanelBtnBool = false;
		ResPanelBtnBool = false;
		EndPanelBtnBool = false;
		restartBol = false;
		pauseBtnBol = 0;
		startTrialGamebol = 0;
	}

	private void OnEnable(){
		isPause = false;
		isFocus = false;
		isPopPause = false;
	}
	
	public  void setPauseState(){
		isPause = false;
		isFocus = false;
		isPopPause = false;
	}
	
	/// <summary>
	/// The first call only sets isPause. A second call while isPause is still set arms isFocus,
	/// which the next OnApplicationFocus reacts to.
	/// </summary>
	void OnApplicationPause(){
		if(isPause){
			isFocus=true;
		}
		isPause=true;
	}
	
	/// <summary>
	/// When armed and the guide is finished (stage 3), this opens the pause panel unless the escape
	/// key has set isPopPause. The early return leaves isFocus set.
	/// </summary>
	void OnApplicationFocus (){
		if(isFocus){
			
			if(GameAttribute.gameAttribute.NewguideBool == 3){
				if(isPopPause){
					return;
				}
				PopupPausePanel();
			}
			
			isPause=false;
			isFocus =false;
			if(isPause){
				isFocus=true;
			}
		}
	}
	/// <summary>
	/// Starts at the menu with the menu music, builds the player from the stored role and shows the
	/// stored gold total.
	/// </summary>
	private void Start () {
		AudioManager.instance.PlayMusicSoundOverlap ("BG1", true);
		CreatePlayer ();
		UpdateGlodsLabel ();
		startBtn.GetComponent<UIButton>().enabled = false;
		GameAttribute.gameAttribute.gameState = Set_GameSate.GameMenu;
		RunManager.Call ().jiasuEffect.SetActive (false);
		MemuPanel.GetComponent<MemuPanelCon>().PlayButtonAni();
	}

	/// <summary>
	/// Puts the game back in menu state with speed 3. If scenceMark is 2, it goes back to 1 and the
	/// cubes are refreshed. The player is rebuilt so the current role applies, and is shown only
	/// while the shop's "bg" child is inactive.
	/// </summary>
	void memuTweenCom(){
		AudioManager.instance.PlayMusicSoundOverlap ("BG1", true);
		GameAttribute.gameAttribute.gameState = Set_GameSate.GameMenu;
		MemuPanel.GetComponent<MemuPanelCon>().PlayButtonAni();
		GameAttribute.gameAttribute.speed = 3.0f;
		RunManager.Call ().jiasuEffect.SetActive (false);

		mask1.SetActive(false);
		mask2.SetActive(false);
		if(GameAttribute.gameAttribute.scenceMark ==2){
			GameAttribute.gameAttribute.scenceMark =1;
			RunManager.Call().MapChangeCubeRefresh ();
		}
		PlayerChange ();
		if(!ShopManager.Call ().transform.FindChild ("bg").gameObject.activeSelf){
			PlayerController.instace.setGreenBoy (true);
		}
	}
	
	/// <summary>
	/// Acts only in GameMenu when StartBtnBool allows it. Setting the state to Null at once makes a
	/// second tap fail the menu check until StartGame sets GamePlaying.
	/// </summary>
	public void StartBtnClik(){
		
		if(GameAttribute.gameAttribute.gameState == Set_GameSate.GameMenu){
			
			if(!GameAttribute.gameAttribute.StartBtnBool){
				return;
			}
			
			AudioManager.instance.PlayFxSound ("buttonfx");
			GameAttribute.gameAttribute.gameState =Set_GameSate.Null;
			startBtn.GetComponent<UIButton>().enabled = false;
			AudioManager.instance.PlayMusicSoundOverlap ("BG2", true);
			ToolBar.GetComponent<ToolBarControll>().showToolTween();
			StartCoroutine (StartGame());
			UpdateScoreLabel (0.0f);
			DisLabel.text = "0";
			UpdateGlodsLabel ();
			RunManager.Call ().MapStart ();
			MemuPanel.GetComponent<MemuPanelCon>().hideWatchTvBtn();
			MemuPanel.GetComponent<MemuPanelCon>().PlayCloseButtonAni();
			// Stopping by name first means at most one cut scene runs. Starting by string is what
			// makes the StopCoroutine by name work.
			StopCoroutine ("PlayCutScences");
			StartCoroutine ("PlayCutScences");
		}
	}	
	
	/// <summary>
	/// Timeline: after 1 s the player is hidden and a 0.5 s flash starts. 0.2 s later the cut scene
	/// plays for 5 s. The player is then shown again unless the shop is open, about 6.2 s in all.
	/// </summary>
	IEnumerator PlayCutScences(){
		yield return new WaitForSeconds (1.0f);
		PlayerController.instace.setGreenBoy (false);
		SceenShark (0.5f);
		yield return new WaitForSeconds (0.2f);
		CutScencePanel.gameObject.SetActive (true);
		CutScencePanel.GetComponent<CutScences> ().PlayAni ();
		AudioManager.instance.PlayFxSound ("Eaglefx");
		yield return new WaitForSeconds (5.0f);
		CutScencePanel.GetComponent<CutScences> ().Reset ();
		CutScencePanel.gameObject.SetActive (false);
		if(!ShopManager.Call ().transform.FindChild ("bg").gameObject.activeSelf){
			PlayerController.instace.setGreenBoy (true);
		}
	}
	/// <summary>
	/// Cuts the cut scene short. Unlike the end of the coroutine, it shows the player even if the
	/// shop is open.
	/// </summary>
	public void CloseCutScences(){
		StopCoroutine ("PlayCutScences");
		CutScencePanel.GetComponent<CutScences> ().Reset ();
		CutScencePanel.gameObject.SetActive (false);
		PlayerController.instace.setGreenBoy (true);
	}
	void memuTweenCom1(){
		MemuPanel.transform.localPosition = new Vector3(-1260,0,0);
	}
	/// <summary>
	/// The zero wait defers the work by a frame. On guide stage 0, touch stays off until the second
	/// guide mask is clicked. restartBol makes a restart rebuild the player so a trial role takes
	/// effect.
	/// </summary>
	IEnumerator StartGame(){
		yield return new WaitForSeconds (0.0f);
		if(GameAttribute.gameAttribute.NewguideBool == 0){
			TouchManager.Call().SetActive(false);
		}else{
			ToolBar.GetComponent<ToolBarControll>().showLeftToolTween();
			TouchManager.Call().SetActive(true);
		}
		
		GameAttribute.gameAttribute.isPlaying = true;
		if(restartBol){
			PlayerChange();
		}
		PlayerController.instace.StartGravity ();
		GameAttribute.gameAttribute.gameState = Set_GameSate.GamePlaying;

		//用CurrentUsedCube中存储的Item进行替换
		if(startTrialGamebol != 1){
			GameAttribute.gameAttribute.AddCubeName = getAddCubeStyle(GameData.LoadCurrentUsedCube());
		}
		RunManager.Call ().MapEditorIsEnable = false;

		startTrialGamebol = 0;
		yield return new WaitForSeconds (0.2f);
		PlayerController.instace.setGreenBoy (true);
	}
	void SetPlayer(){
		PlayerController.instace.Reset ();
		PlayerController.instace.GetComponent<AnimatorController> ().PlayWalk ();
	}
	
	/// <summary>
	/// Calling Stop before Play restarts the particles from the beginning even if they are still
	/// running. The effect is hidden after 2.5 s.
	/// </summary>
	public IEnumerator RebirthEffect(){
		PlayerController.instace.rebirthEffect.SetActive(true);
		PlayerController.instace.rebirthEffect.GetComponent<ParticleSystem>().Stop();
		PlayerController.instace.rebirthEffect.GetComponent<ParticleSystem>().Play();
		yield return new WaitForSeconds (2.5f);
		PlayerController.instace.rebirthEffect.SetActive(false);
	}
	/// <summary>
	/// Maps a stored cube name to a style number from 1 to 8. "defaultcube" and any unknown name
	/// both give 1, and "defaultcube2", for example, gives 6.
	/// </summary>
	int getAddCubeStyle(string name){
		switch(name){
		case "defaultcube":
			return 1;
		case "defaultcube0":
			return 2;
		case "defaultcube01":
			return 3;
		case "defaultcube5":
			return 4;
		case "defaultcube6":
			return 5;
		case "defaultcube2":
			return 6;
		case "defaultcube3":
			return 7;
		case "defaultcube4":
			return 8;
		default:
			return 1;
		}
	}
	/// <summary>
	/// Maps a stored role name to a playerPref index. Unknown names fall back to 0.
	/// </summary>
	int getPlayerStyle(string name){
		switch(name){
		case "defaultrole":
			return 0;
		case "defaultrole1":
			return 1;
		case "defaultrole2":
			return 2;
		case "defaultrole3":
			return 3;
		case "defaultrole4":
			return 4;
		default:
			return 0;
		}
		
	}

	/// <summary>
	/// changeType 0 sets a trial cube; any other value sets a trial role. Setting alpha to 0 hides
	/// the end panel at once, and endPanelBtnReset sets it back to 1. ResetGame slides the panel
	/// only when the state is GameOver.
	/// </summary>
	public void TrialGame(int changeType,int awardValue){
		EndPanelEffect.instace.HideChest ();
		if(changeType == 0){
			startTrialGamebol = 1;
			GameAttribute.gameAttribute.AddCubeName = awardValue;
		}else{
			startTrialGamebol = 2;
			selectPlayer = awardValue;
		}
		EndPanel.GetComponent<UIPanel> ().alpha = 0;
		ResetGame ();
	}
	/// <summary>
	/// Does nothing before the first CreatePlayer. Otherwise it destroys the player and builds it
	/// again so selectPlayer is reapplied, leaving it hidden.
	/// </summary>
	public void PlayerChange(){
		if (Player != null) {
			DeletePlayer ();
			CreatePlayer ();
			PlayerController.instace.setGreenBoy (false);
		} 
	}

	public void UpdateBonLabel(int bonus){
		BounsSprite.GetComponent<BounsAdd> ().CreateBouns (bonus);
	}
	public void UpdateBonLabel(int bonus, Transform trans){
		BounsSprite.GetComponent<BounsAdd> ().CreateBouns (bonus, trans);
	}

	/// <summary>
	/// Writes the stored gold total, not the score, into SpeedLabel.
	/// </summary>
	public void UpdateGlodsLabel(){
		SpeedLabel.text = GameData.LoadGolds ().ToString ();
	}
	
	/// <summary>
	/// A call more than 0.5 s after the previous one ends the streak. A finished streak of 7–13
	/// pays 50 and one of 14–27 pays 100, and ComboNum restarts at 1. Quick calls raise ComboNum;
	/// reaching 28 pays 150 and zeroes both counters. Example: ten quick calls and then a late one
	/// pay 50.
	/// </summary>
	public void UpdateScoreLabel(float addScore){
		if (Time.time - ComboTime > 0.5f) {
			ComboNum = 1;
			if(oldComboNum >= 14 && oldComboNum < 28){
				UpdateBonLabel(100);
			}
			if(oldComboNum >= 7 && oldComboNum < 14){
				UpdateBonLabel(50);
			}
			oldComboNum = 0;
		} else {
			ComboNum ++;
			oldComboNum = ComboNum;
			if(oldComboNum >= 28){
				UpdateBonLabel(150);
				ResetStarNum();
			} 
		}
		ComboTime = Time.time;
		
		// The cast truncates each call separately, so 2.9 adds 2.
		GameAttribute.gameAttribute.score += (int)addScore;
		StarLabel.text = GameAttribute.gameAttribute.score.ToString ();
	}

	/// <summary>
	/// A call more than 2 s after the last one clears all counters and only starts a new window. In
	/// the window, obstacleNum rises 3→6→10 for Good, Great and Perfect. Each pop-up zeroes
	/// oldObstacleNum, so the later range checks in the same call fail.
	/// </summary>
	public void UpdateObstacleEffect(){
		if(Time.time - obstacleTime > 2.0f){
			ResetObstacleNum();
		}else{
			obstacleNum ++;
			oldObstacleNum = obstacleNum;
			// This runs after TweenEvaluateEffect has zeroed the bol flags, so after a Perfect
			// every tier stays blocked until ResetObstacleNum.
			if(oldObstacleNum >= 10 && bol3 == 0){
				TweenEvaluateEffect(3);
				oldObstacleNum = 0;
				bol3 = 1;
				bol2 = 2;
				bol1 = 2;
			}
			if(oldObstacleNum >= 6 && oldObstacleNum < 10 && bol2 == 0){
				TweenEvaluateEffect(2);
				oldObstacleNum = 0;
				bol2 = 1;
				bol1 = 2;
			}
			if(oldObstacleNum >= 3 && oldObstacleNum < 6 && bol1 == 0){
				TweenEvaluateEffect(1);
				oldObstacleNum = 0;
				bol1 = 1;
			}
		}
		obstacleTime = Time.time;
	}
	/// <summary>
	/// Zero or negative distances are skipped, since a run can start below zero. Example: 450 shows
	/// "5", because integer division drops the rest.
	/// </summary>
	public void UpdateDisLabel(){
		if(RunManager.Call().TravelDistance <= 0){return;}
		DisLabel.text = ((int)(RunManager.Call().TravelDistance / 90)).ToString ();
	}
	
	/// <summary>
	/// Only pauses from GamePlaying. SetUpdate(true) makes DOTween run the slide on unscaled time,
	/// so it plays even if the time scale is changed.
	/// </summary>
	public void PopupPausePanel(){
		AudioManager.instance.PlayFxSound ("buttonfx");
		if(GameAttribute.gameAttribute.gameState == Set_GameSate.GamePlaying){
			ToolBar.GetComponent<ToolBarControll>().hideToolTween();
			ToolBar.GetComponent<ToolBarControll>().hidePauseLeftToolTween();
			
			PausePanel.transform.DOMove(new Vector3(0,0,0),1.0f).SetUpdate(true).SetEase(Ease.InOutBack).OnComplete(pauseCall);
			GameAttribute.gameAttribute.Pause();
			
		}
	}
	void pauseCall(){
		if(GameAttribute.gameAttribute.sprintBool){
			Player.GetComponent<PlayerController>().setGreenBoy (false);
			
		}
	}
	
	/// <summary>
	/// The click sound plays even when the lock rejects the click. The lock stays set until
	/// ClosePauseCom.
	/// </summary>
	public void PauseCloseClick(){
		AudioManager.instance.PlayFxSound ("buttonfx");
		if (pauseBtnBol != 0) {
			return;
		}
		pauseBtnBol = 1;
		ClosePausePanel (false);
	}
	/// <summary>
	/// The resume path shows the toolbars again and ends in ClosePauseCom, which starts a
	/// countdown. The back-home path ends in ClosePauseCom1, which resumes at once.
	/// </summary>
	public void ClosePausePanel(bool isBackHome){
		
		if(!isBackHome){
			ToolBar.GetComponent<ToolBarControll>().showToolTween();
			ToolBar.GetComponent<ToolBarControll>().showPauseLeftToolTween();
			PausePanel.transform.DOMove(new Vector3(0,2,0),1.0f).SetUpdate(true).SetEase(Ease.InOutBack).OnComplete(ClosePauseCom);
		}else{
			PausePanel.transform.DOMove(new Vector3(0,2,0),1.0f).SetUpdate(true).SetEase(Ease.InOutBack).OnComplete(ClosePauseCom1);
		}
		
	}
	
	/// <summary>
	/// Clears the locks and shows the player. The actual resume is left to CountZeroClose.
	/// </summary>
	void ClosePauseCom(){
		pausePanelBtnBool = false;
		pauseBtnBol = 0;
		Player.GetComponent<PlayerController>().setGreenBoy (true);
		CountZero.instance.initCountZero (1);
	}

	public void CountZeroClose(){
		GameAttribute.gameAttribute.Resume();
	}

	void ClosePauseCom1(){
		pausePanelBtnBool = false;
		pauseBtnBol = 0;
		GameAttribute.gameAttribute.Resume();
	}
	
	//结束界面的弹出
	public void PopupResPanel(){
		AudioManager.instance.MusicClose ();
		PlayerController.instace.MarionetteSpeed.SetActive (false);
		ResPanel.transform.DOMove(new Vector3(0,0,0),0.5f).SetDelay(0.5f).SetUpdate(true).SetEase(Ease.InOutBack).OnComplete(initResPanel);
		ToolBar.GetComponent<ToolBarControll>().hideLeftToolTween();
	}
	void initResPanel(){
		ResPanel.GetComponent<ResPanel>().initSetButton();
	}
	
	/// <summary>
	/// Reloads the stored total before adding so the in-memory value matches storage. Example:
	/// stored 120 plus 30 saves 150.
	/// </summary>
	public void AddGlods(int glods){
		GameAttribute.gameAttribute.Glods = GameData.LoadGolds ();
		GameAttribute.gameAttribute.Glods += glods;
		GameData.SaveGlods (GameAttribute.gameAttribute.Glods);
		UpdateGlodsLabel ();
	}
	/// <summary>
	/// Subtracts without a bounds check, so a stored 20 minus 30 saves -10.
	/// </summary>
	public void DeductGlods(int glods){
		GameAttribute.gameAttribute.Glods = GameData.LoadGolds ();
		GameAttribute.gameAttribute.Glods -= glods;
		GameData.SaveGlods (GameAttribute.gameAttribute.Glods);
		UpdateGlodsLabel ();
	}
	
	public void OpenHelpPanel(){
		 
		AudioManager.instance.PlayFxSound ("buttonfx");
		if(GameAttribute.gameAttribute.gameState == Set_GameSate.GameMenu){
			HelpPanel.gameObject.SetActive(true);
			HelpPanel.GetComponent<HelpPanel>().initHelp();
		}
	}
	
	/// <summary>
	/// ResPanelBtnBool blocks repeat taps until CloseResPanel, which then brings up the end panel.
	/// </summary>
	public void initCloseButton(){
		if(ResPanelBtnBool){return;}
		AudioManager.instance.PlayFxSound ("ClosepanFx");
		ResPanelBtnBool = true;
		ResPanel.GetComponent<ResPanel>().CloseResButton();
		ResPanel.transform.DOMove(new Vector3(0,-2,0),0.5f).SetUpdate(true).SetEase(Ease.InOutBack).OnComplete(CloseResPanel);
	}

	public void CloseResPanel(){
		ResPanelBtnBool = false;
		PopupOverPanel();
	}
	
	void PopupOverPanel(){
		EndPanel.transform.DOMove(new Vector3(0,0,0),1.0f).SetUpdate(true).SetEase(Ease.InOutBack);
		// Per its own note, CalculateScore works out the final figures shown on the end panel as
		// it slides in.
		GameAttribute.gameAttribute.CalculateScore();//加载分数，加载勇气火苗，计算performance数值
		PlayerController.instace.setGreenBoy (false);
		PlayerController.instace.DieStarEffect.SetActive(false);
	}
	
	/// <summary>
	/// Unless a trial role is set, the role comes from storage. After parenting to Gamepanel, scale
	/// and localPosition are overwritten, so the final place comes from playerStartPos.
	/// </summary>
	void CreatePlayer(){
		if(startTrialGamebol != 2){
			selectPlayer = getPlayerStyle (GameData.LoadCurrentUsedRole ());
		}
		Player = (GameObject) Instantiate (playerPref [selectPlayer], platerPos, Quaternion.identity);
		Player.transform.parent = Gamepanel.transform;
		Player.transform.localScale = new Vector3(1,1,1);
		Player.transform.localPosition = GameAttribute.gameAttribute.playerStartPos;
		PlayerController.instace.GetComponent<AnimatorController> ().adjustAnimationTimeScale (1.73f);
		
		PlayerController.instace.SetGravityValue (true);
		PlayerController.instace.StartGravity ();
	}
	void DeletePlayer(){
		Destroy (Player);
	}
	
	/// <summary>
	/// Only every tenth frame during play, to update the distance and the guide. Stage 0 moves to 1
	/// at distance -300 and stage 1 to 2 at -20. Each step freezes the run and saves "NewbieGuide".
	/// Because the checks run one after the other, a distance already at -20 moves 0 to 2 in one
	/// pass.
	/// </summary>
	void Update () {
		if(Time.frameCount % 10 == 0){
			if(GameAttribute.gameAttribute.gameState == Set_GameSate.GamePlaying){
				UpdateDisLabel ();
				//防止玩家快速奔跑造成出现体验难题出现其他现象
				if(GameAttribute.gameAttribute.NewguideBool == 0){
					if(RunManager.Call().TravelDistance >= -300.0f){
						GameAttribute.gameAttribute.NewguideBool = 1;
						PlayerPrefs.SetInt ("NewbieGuide", 1);
						NewguideSet(1);
					} 
				} 
				if(GameAttribute.gameAttribute.NewguideBool == 1){
					if(RunManager.Call().TravelDistance >= -20.0f){
						GameAttribute.gameAttribute.NewguideBool = 2;
						PlayerPrefs.SetInt ("NewbieGuide", 2);
						NewguideSet(2);
					} 
				}
			}
		}
		
		// isPopPause stops the next focus event from opening the pause panel, then LogOut is
		// called.
		if(Input.GetKeyDown(KeyCode.Escape)){
			isPopPause = true;
			SDKMgr.mInstance.LogOut();
		}
	} 
	IEnumerator resetTimes(){
		yield return new WaitForSeconds(1.0f);
		escapeTimes = 1;
	}
	
	/// <summary>
	/// Shows nothing unless playing. Type 1 is Good, 2 is Great, and any other value is Perfect,
	/// which also clears the obstacle counters. Each pop-up goes under Gamepanel at local
	/// (100,150).
	/// </summary>
	void TweenEvaluateEffect(int type){
		if(GameAttribute.gameAttribute.gameState != Set_GameSate.GamePlaying){
			return;
		}
		if(type == 1){//Good!!!
			AudioManager.instance.PlayFxSound ("good");
			combo = (GameObject)Instantiate(combo1, new Vector3(0,0,0), Quaternion.identity);
		}
		else if(type ==2){//Grate!!!
			AudioManager.instance.PlayFxSound ("great");
			combo = (GameObject)Instantiate(combo2, new Vector3(0,0,0), Quaternion.identity);
		}
		else{//Perfect！！！！！
			AudioManager.instance.PlayFxSound ("perfect");
			combo = (GameObject)Instantiate(combo3, new Vector3(0,0,0), Quaternion.identity);
			bol1 = 0;
			bol2 = 0;
			bol3 = 0;
			obstacleNum = 0;
			oldObstacleNum = 0;
		}
		combo.transform.parent = Gamepanel.transform;
		combo.transform.localScale = new Vector3(1,1,1);
		combo.transform.localPosition = new Vector3 (100.0f,150.0f,0);
	}
	
	
	/// <summary>
	/// Speed 0 and touch off hold the run while the guide mask is shown.
	/// </summary>
	void NewguideSet(int type){
		GameAttribute.gameAttribute.speed = 0.0f;
		TouchManager.Call().SetActive(false);
		if(type == 1){
			mask1.SetActive(true);
		}else{
			mask2.SetActive(true);
		}
	}
	
	/// <summary>
	/// Restores speed through changeSpeed and asks TouchManager for a cube at (180,180,0). The
	/// stage stays 1.
	/// </summary>
	public void NewguiMask1BtnClick(){
		mask1.SetActive(false);
		RunManager.Call().changeSpeed();
		TouchManager.Call().CreateCube(new Vector3(180,180,0));
		GameAttribute.gameAttribute.NewguideBool = 1;
		PlayerPrefs.SetInt ("NewbieGuide", 1);
	}
	/// <summary>
	/// Ends the guide at stage 3, which turns touch and the left toolbar on and lets focus loss
	/// open the pause panel.
	/// </summary>
	public void NewguiMask2BtnClick(){
		mask2.SetActive(false);
		RunManager.Call().changeSpeed();
		TouchManager.Call().CreateCube(new Vector3(450,270,0));
		GameAttribute.gameAttribute.NewguideBool = 3;
		PlayerPrefs.SetInt ("NewbieGuide", 3);
		TouchManager.Call().SetActive(true);
		ToolBarControll.instace.showLeftToolTween();
	}
	
	public void ChangeGameScence(){
		AudioManager.instance.PlayFxSound ("ChangScreen");
		SceenShark (0.2f);
		BGMoveController.instance.SetBGTexture (GameAttribute.gameAttribute.scenceMark);
	}
	
	/// <summary>
	/// Restarts the flash with a new duration at full alpha. Stopping by name keeps two fades from
	/// running at once.
	/// </summary>
	public void SceenShark(float time){
		StopCoroutine ("ScenceChange");
		ScenceChangeTime = time;
		scenceChangeTex.gameObject.SetActive (true);
		scenceChangeTex.alpha = 1.0f;
		StartCoroutine ("ScenceChange");
	}
	
	/// <summary>
	/// Alpha drops 0.04 per frame whatever the duration, so it is gone after 25 frames. The texture
	/// is hidden only when the time runs out. Example: 0.5 s at 60 fps is 30 frames.
	/// </summary>
	IEnumerator ScenceChange(){
		while(ScenceChangeTime >0){
			ScenceChangeTime-= 1.0f*Time.deltaTime;
			if(scenceChangeTex.alpha > 0){
				scenceChangeTex.alpha -= 0.04f;
			}else{
				scenceChangeTex.alpha = 0;
			}
			yield return 0;
		}
		scenceChangeTex.gameObject.SetActive (false);
	}
	
	//重置
	public void BackHome(){
		
		// Rejected while a pause action holds the locks or the resume slide runs.
		// ClosePausePanel(true) ends in ClosePauseCom1, which clears the locks.
		if(pausePanelBtnBool || pauseBtnBol == 1){return;}
		
		pauseBtnBol = 2;
		pausePanelBtnBool = true;
		restartBol = false;
		
		GameAttribute.gameAttribute.gameState = Set_GameSate.GameMenu;
		AudioManager.instance.PlayFxSound ("buttonfx");
		ClosePausePanel(true);
		SetPlayer();
		PlayerController.instace.setPlayerActive (true);
		TouchManager.Call().SetActive(false);
		ResetMap();
		ResetStarNum();
		ResetObstacleNum();
		
		ToolBar.GetComponent<ToolBarControll>().hideToolTween();
		ToolBar.GetComponent<ToolBarControll>().hideLeftToolTween();
		memuTweenCom();
	}
	/// <summary>
	/// Leaves the end panel for the menu. EndPanelBtnBool stays set until the 0.5 s slide ends.
	/// </summary>
	public void OverBackHome(){
		
		if(EndPanelBtnBool){return;}
		
		restartBol = false;
		EndPanelBtnBool = true;
		AudioManager.instance.PlayFxSound ("buttonfx");
		
		GameAttribute.gameAttribute.gameState = Set_GameSate.GameMenu;
		EndPanel.gameObject.GetComponent<EndPanelEffect>().Reset();
		EndPanel.transform.DOMove(new Vector3(0,-2f,0),0.5f).SetUpdate(true).SetEase(Ease.InOutBack).OnComplete(OverBtnReset);
		SetPlayer();
		PlayerController.instace.setPlayerActive (true);
		TouchManager.Call().SetActive(false);
		ResetMap();
		ResetStarNum();
		ResetObstacleNum();
		
		
		ToolBar.GetComponent<ToolBarControll>().hideToolTween();
		ToolBar.GetComponent<ToolBarControll>().hideLeftToolTween();
		memuTweenCom();
	}
	void OverBtnReset(){
		EndPanelBtnBool = false;
	}
	
	//Game Over
	public void GameOver(int dieType){
		GameAttribute.gameAttribute.gameState = Set_GameSate.GameOver;
		PlayerController.instace.setPlayerActive (false);
		PlayerController.instace.GetComponent<AnimatorController> ().PlayDied ();
		if(dieType == 1){
			AudioManager.instance.PlayFxSound ("deathFx");
		}else{
			AudioManager.instance.PlayFxSound ("DieDown");
		}
		
		PlayerController.instace.DieStarEffect.SetActive(true);
		TouchManager.Call().SetActive(false);
		RunManager.Call().showShakeCube();
		
		
		PopupResPanel();
	}
	
	
	/// <summary>
	/// Removes any TweenAlpha and adds a fresh one that fades between 0.4 and 1 over the given
	/// time, in the direction isIn selects.
	/// </summary>
	private void PanelOutIn(UIPanel  uipanel,bool isIn,float time = 0.5f){
		GameObject panelObj = uipanel.gameObject;
		TweenAlpha ta = panelObj.GetComponent<TweenAlpha>();
		if(ta!=null)
		{
			GameObject.Destroy(ta); 
		}
		if(isIn){
			ta = panelObj.AddComponent<TweenAlpha>();
			ta.from = 0.4f;
			ta.to = 1;
			ta.method = UITweener.Method.Linear;
			ta.style = UITweener.Style.Once;
			ta.duration = time;
		}else{
			ta = panelObj.AddComponent<TweenAlpha>();
			ta.from = 1.0f;
			ta.to = 0.4f;
			ta.method = UITweener.Method.Linear;
			ta.style = UITweener.Style.Once;
			ta.duration = time;
		}
	}
	
	
	
	//host游戏死亡复活
	public void PlayerRebirth(){
		AudioManager.instance.PlayFxSound ("Button");
		AudioManager.instance.PlayMusicSoundOverlap ("BG2", true);
		// The rebirth itself waits until the result panel has slid away.
		ResPanel.transform.DOMove(new Vector3(0,-2,0),1.0f).SetUpdate(true).SetEase(Ease.InOutBack).OnComplete(resRebirth);
	}
	/// <summary>
	/// Refreshes the map and touch groups and resets the counters. The game is then paused and
	/// countdown 2 starts, so play resumes only through CountZeroClose.
	/// </summary>
	public void resRebirth(){
		ResPanelBtnBool = false;
		AudioManager.instance.PlayFxSound ("rebirthfx");
		ToolBar.GetComponent<ToolBarControll>().showLeftToolTween();
		
		RunManager.Call().ResurrectionMapRefresh();
		
		TouchManager.Call().ResurrectionTouchGroupRefresh();
		
		GameAttribute.gameAttribute.BirthReset();//reset distance speed score adjust
		PlayerController.instace.setPlayerActive (true);
		PlayerController.instace.MarionetteSpeed.SetActive (false);
		TouchManager.Call().SetActive(true);
		GameAttribute.gameAttribute.gameState = Set_GameSate.GamePlaying;

		SetPlayer ();
		ResetStarNum ();
		ResetObstacleNum ();
		PlayerController.instace.setGreenBoy (false);
		GameAttribute.gameAttribute.Pause();
		CountZero.instance.initCountZero (2);
	}
	
	void ResetMap(){
		RunManager.Call().MapRestart();
		GameAttribute.gameAttribute.Reset();
		StarLabel.text = "0";
		DisLabel.text = "0";
		// Sets the time scale back to 1 so a restart is not left slowed or stopped.
		Time.timeScale = 1.0f;
	}
	//暂停按钮reset游戏，没有padding效果
	public void PauseResetGame(){
		// Only from the pause panel with no other pause action running. Unlike ResetGame, the
		// restart starts at once and does not wait for the slide.
		if(pausePanelBtnBool || pauseBtnBol != 0){return;}
		restartBol = true;
		pausePanelBtnBool = true;
		AudioManager.instance.PlayFxSound ("buttonfx");
		AudioManager.instance.PlayMusicSoundOverlap ("BG2", true);
		if(GameAttribute.gameAttribute.gameState == Set_GameSate.GamePause){	
			ToolBar.GetComponent<ToolBarControll>().showToolTween();
			ToolBar.GetComponent<ToolBarControll>().showPauseLeftToolTween();
			// ClosePauseCom1 clears pausePanelBtnBool and resumes once the panel is gone.
			PausePanel.transform.DOMove(new Vector3(0,2,0),1.0f).SetUpdate(true).SetEase(Ease.InOutBack).OnComplete(ClosePauseCom1);
		}
		PlayerController.instace.ClosePlayerEffect ();
		RestMapAndPlayer();
	}
	
	public void ResetObstacleNum(){
		obstacleNum = 0;
		oldObstacleNum = 0;
		bol1 = 0;
		bol2 = 0;
		bol3 = 0;
	}
	void ResetStarNum(){
		ComboNum = 0;
		oldComboNum = 0;
	}
	
	/// <summary>
	/// Called with restartBol set, so StartGame rebuilds the player.
	/// </summary>
	public void RestMapAndPlayer(){
		ResetStarNum();
		ResetObstacleNum();
		ResetMap();
		StartCoroutine(StartGame());
	}
	
	/// <summary>
	/// EndPanelBtnBool blocks repeats. Only in GameOver does the end panel slide away over 0.8 s
	/// and lead to the restart in endPanelBtnReset.
	/// </summary>
	public void ResetGame(){
		if(EndPanelBtnBool){return;}
		restartBol = true;
		EndPanelBtnBool = true;
		AudioManager.instance.PlayFxSound ("buttonfx");
		AudioManager.instance.PlayMusicSoundOverlap ("BG2", true);
		
		if(GameAttribute.gameAttribute.gameState == Set_GameSate.GameOver){
			EndPanel.gameObject.GetComponent<EndPanelEffect>().Reset();
			EndPanel.transform.DOMove(new Vector3(0,-2f,0),0.8f).SetUpdate(true).SetEase(Ease.InOutBack).OnComplete(endPanelBtnReset);
		}
	}
	void endPanelBtnReset(){
		EndPanelBtnBool = false;
		// Restores the alpha that TrialGame set to 0.
		EndPanel.GetComponent<UIPanel> ().alpha = 1;
		ToolBar.GetComponent<ToolBarControll>().showLeftToolTween();
		
		PlayerController.instace.GetComponent<AnimatorController> ().reBirthPlayWalk ();
		
		RestMapAndPlayer ();
		
	}
	
	public void ExitGame(){
		Application.Quit ();
	}
}
