using UnityEngine;

/// <summary>
/// The shop's buying. Page is the open tab, set by ShopManager: 0 roles, 1 cubes, 2 coin packs.
/// Roles and cubes are bought with the saved coins; coin packs are paid through the SDK.
/// </summary>
public class IAPManager : MonoBehaviour
{
	public int Page;

	private int rolePrice = 0;
	private int cubePrice = 0;

	private static IAPManager CommunalIAPManager;

	public static IAPManager Call() { return CommunalIAPManager; }

	void Awake()
	{
		CommunalIAPManager = this;
		rolePrice = 2000;
		cubePrice = 1000;
	}

	// Buying goes through the SDK, so the shop opens only while it is there.
	public bool IsProductBuyAvailable()
	{
		return SDKMgr.valid;
	}

	public bool IsCoinsEnoughToBuy()
	{
		return GameData.LoadGolds() >= (Page == 1 ? cubePrice : rolePrice);
	}

	/// <summary>
	/// An owned role or cube goes into use; an unowned one is bought first when the coins cover it,
	/// else nothing changes. Coin packs are paid through the SDK, which adds the coins itself.
	/// </summary>
	public void OnClickBuyButton(string name)
	{
		if (Page == 2)
		{
			SDKMgr.mInstance.Pay(name);
			return;
		}
		bool owned = Page == 0
			? name == "defaultrole" || GameData.LoadIsRoleBuyed(name) == 1
			: name == "defaultcube" || GameData.LoadIsCubeBuyed(name) == 1;
		if (!owned)
		{
			if (!IsCoinsEnoughToBuy())
				return;
			GameController.instace.DeductGlods(Page == 0 ? rolePrice : cubePrice);
			if (Page == 0)
				GameData.SaveRoleBuy(name, 1);
			else
				GameData.SaveCubeBuy(name, 1);
		}
		if (Page == 0)
		{
			GameData.SaveCurrentUsedRole(name);
			GameController.instace.PlayerChange();
		}
		else
		{
			GameData.SaveCurrentUsedCube(name);
		}
		ShopManager.Call().ShowCoins();
	}

	// Asks the platform to sign in again, for the leaderboard.
	public void UnLogoinGameCenter()
	{
		Social.localUser.Authenticate(success => Debug.Log("sign in: " + success));
	}

	public void ToCommentOn()
	{
		Application.OpenURL("market://details?id=com.cube.test");
	}
}
