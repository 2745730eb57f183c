/*
 * Starts Vungle ads and ties them to the game's TV buttons. Every 2.5 seconds it shows or hides
 * those buttons according to whether an ad is available. A click plays an ad, and the finished
 * event grants a reward only for a completed view. In the idle state the reward opens the menu
 * reward panel, and in any other state it opens the result panel's award panel.
 */
using UnityEngine;

public class VungleInterface : MonoBehaviour
{

		private bool bAvaliable;
		private float fTime;
		string logTag = "VungleSample-UNITY-";
		// Use this for initialization
		void Start ()
		{
				Vungle.init ("ANDROID_APP_ID", "IOS_APP_ID", "WINDOWS_APP_ID");

				initializeEventHandlers ();
		}
	
		
		public void OnClickPlaylAd ()
		{
			// ResPanelBtnBool blocks repeated clicks. It is set here and cleared in
			// PlayAwardAnimation's non-idle branch, so it stays set if no ad plays or the ad is
			// not watched through.
			if (GameController.instace.ResPanelBtnBool) {
				return;
		}
		GameController.instace.ResPanelBtnBool = true;
		AudioManager.instance.PlayFxSound ("buttonfx");
		//结合广告完成量/条件，自行发放游戏内奖励
				if (Vungle.isAdvertAvailable ()) {
						Vungle.playAd (false, string.Empty, 6);
				}
		}
		public void OnClickPlaylAdMemu ()
		{
		AudioManager.instance.PlayFxSound ("buttonfx");
		//结合广告完成量/条件，自行发放游戏内奖励
				if (Vungle.isAdvertAvailable ()) {
						Vungle.playAd (false, string.Empty, 6);
						GameAttribute.gameAttribute.StartBtnBool = false;
						MemuPanelCon.instance.oldMusicOff = GameAttribute.gameAttribute.MuteBool;
						if (GameAttribute.gameAttribute.MuteBool == true) {
								AudioManager.instance.SetVolume ();
						}
				}
		
		}
		
		private void initializeEventHandlers ()
		{
				Vungle.onAdStartedEvent += () => {
						DebugLog ("Ad event is starting!  Pause your game  animation or sound here.");
				};
		
				// Incomplete views grant nothing.
				Vungle.onAdFinishedEvent += (AdFinishedEventArgs args) => {
						DebugLog ("Ad finished - watched time:" + args.TimeWatched + ", total duration:" + args.TotalDuration + ", was call to action clicked:" + args.WasCallToActionClicked + ", is completed view:" + args.IsCompletedView);
						//判断广告是否完整观看
						if (args.IsCompletedView) {
					//处理广告完成奖励
						PlayAwardAnimation ();
				}
			
			};
			
			Vungle.adPlayableEvent += (bool adPlayable) => { 
				DebugLog( "Ad's playable state has been changed! Now: " + adPlayable );
			};
		
		}
		
		/// <summary>
		/// The body is empty, so every message is discarded.
		/// </summary>
		void DebugLog (string message)
		{
		}
		void Update ()
		{
				fTime += Time.deltaTime;
				if (fTime > 2.5f) {
						fTime = 0;
						// fTime throttles this availability poll. The menu button stays hidden
						// while the shop background is active or the game is being played.
						bAvaliable = Vungle.isAdvertAvailable ();
						ResPanel.instance.showTvButton (bAvaliable);
					if (ShopManager.Call ().transform.FindChild ("bg").gameObject.activeSelf || GameAttribute.gameAttribute.gameState == Set_GameSate.GamePlaying) {
							MemuPanelCon.instance.showWatchTvBtn (false);
					} else {
							MemuPanelCon.instance.showWatchTvBtn (bAvaliable);
					}
				}
		}
		
		void PlayAwardAnimation ()
		{
				if (GameAttribute.gameAttribute.gameState == Set_GameSate.GameIdel) {
						GameAttribute.gameAttribute.StartBtnBool = true;
						MemuPanelCon.instance.openJiangliPanel ();
				} else {//打开奖励面板
			GameController.instace.ResPanelBtnBool = false;
			ResPanel.instance.OpenAwardPanel ();
		}
		
		}
}
