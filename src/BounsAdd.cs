/*
 * Shows a floating "+score" label from the Bouns prefab. DOTween scales it from 1.2 down to 1 over
 * 0.5 s, and then the label is removed.
 */
using UnityEngine;
using DG.Tweening;

public class BounsAdd : MonoBehaviour {
	public GameObject Bouns;

	public void CreateBouns(int Score)
	{
		GameObject bounsObj = (GameObject)Object.Instantiate(Bouns,transform.position,Quaternion.identity);
		bounsObj.transform.parent = transform;
		bounsObj.transform.localScale = new Vector3(1.2f,1.2f,1);
		// The prefab needs a child named TextLabel that carries a UILabel.
		bounsObj.transform.FindChild ("TextLabel").GetComponent<UILabel> ().text = "+" + Score.ToString();

		// On completion only this pop-up is destroyed.
		bounsObj.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.5f).SetEase (Ease.Linear).SetAutoKill (true).OnComplete (() => Destroy (bounsObj));

	}

	public void CreateBouns(int Score, Transform postrans)
	{
		GameObject bounsObj = (GameObject)Object.Instantiate(Bouns,transform.position,Quaternion.identity);
		// Parented three levels above postrans and placed 0.12 left of it and 0.12 above it in
		// world space.
		bounsObj.transform.parent = postrans.parent.parent.parent;
		bounsObj.transform.position = new Vector3 (postrans.position.x - 0.12f, postrans.position.y + 0.12f, postrans.position.z);
		bounsObj.transform.localScale = new Vector3(1.2f,1.2f,1);
		bounsObj.transform.FindChild ("TextLabel").GetComponent<UILabel> ().text = "+" + Score.ToString();

		bounsObj.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.5f).SetEase (Ease.Linear).SetAutoKill (true);
		// Destroyed 0.6 s after creation, which is 0.1 s after the tween ends.
		DestorySelf(bounsObj);
		
	}

	/// <summary>
	/// Removes every child of this transform, including pop-ups that the first overload parented
	/// here.
	/// </summary>
	public void DestorySelf(){
		NGUITools.DestroyChildren (transform);
	}

	public void DestorySelf(GameObject bounsObj)
	{
		Destroy (bounsObj, 0.6f);
	}
}
