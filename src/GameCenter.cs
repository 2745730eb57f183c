/*
 * Signs the local player into Unity's Social platform when the object starts, and on success loads
 * the friend list and logs each friend. Score reporting and the leaderboard screen both do nothing
 * unless the player is signed in. When signed in, the rank button reports two stored best scores
 * to separate leaderboard IDs and then opens the board; otherwise it hands control to the IAP
 * manager.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameCenter : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Social.localUser.Authenticate(HandleAuthenticated);
    }

    void HandleAuthenticated(bool success)
    {
        Debug.Log("*** HandleAuthenticated: success = " + success);
        if (success)
        {
            Social.localUser.LoadFriends(HandleFriendsLoaded);
        }
    }

    void HandleFriendsLoaded(bool success)
    {
        Debug.Log("*** HandleFriendsLoaded: success = " + success);
        foreach (IUserProfile user in Social.localUser.friends)
            Debug.Log("*   friend = " + user);
    }

    public void ReportScore(string leaderboardId, long score)
    {
        if (Social.localUser.authenticated)
        {
            // The result is only logged, and a failed report is not retried.
            Social.ReportScore(score, leaderboardId, HandleScoreReported);
        }
    }

    public void HandleScoreReported(bool success)
    {
        Debug.Log("*** HandleScoreReported: success = " + success);
    }

    public void ShowLeaderboard()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
    }
	
    public void OnClickRankButton()
    {
		AudioManager.instance.PlayFxSound("buttonfx");

        if (Social.localUser.authenticated) {

			ReportScore("com.cube.test",GameData.LoadHScore());
			
			ReportScore("com.cube.distance",GameData.LoadHDisScore());
			
			ShowLeaderboard();

		}

        else

            IAPManager.Call().UnLogoinGameCenter();

    }

    public void OnClickCommentButton()
    {
		AudioManager.instance.PlayFxSound("buttonfx");
        IAPManager.Call().ToCommentOn();
    }



}
