/*
 * Runs the spike on a pooled spike cube, its parent. During play it loops the animation and
 * returns the parent to the pool once the parent scrolls a column behind TravelDistance. On player
 * contact, outside sprint, it ends the game unless the player is invincible; when invincible it
 * calls DecHoldNum and despawns. An AddedCube reaching the spike breaks it for a bonus and a short
 * effect.
 */
using UnityEngine;
using System.Collections;

public class Spike : MonoBehaviour
{
	public Transform myTransform;						//尖刺自身

	public Transform SpikeCube;                         //尖刺地裤站体
	Animation SpikeAnimation;							//尖刺自身动画
	/// <summary>
	/// 0 means idle, 1 animating and 2 stopped. During play, Update restarts the animation whenever
	/// the state is not 1.
	/// </summary>
	int SpikeStates;									//尖刺状态
	float SpikeHeight;
	private Transform spikeEffect;
	private Vector3 spikeEffectPos;

	void Awake()
	{
		ScriptInitialize();
	}

	// Use this for initialization
	void Start()
	{
		ScriptFunctionInitialize();
	}

	// Update is called once per frame
	void Update()
	{
		if (GameAttribute.gameAttribute.gameState == Set_GameSate.GamePlaying)
		{
			if (1 != SpikeStates)
			{
				SpikeStart();
			}
			// Example: a parent at x 900 is despawned once TravelDistance exceeds 990.
			if (SpikeCube.localPosition.x + 90 < RunManager.Call().TravelDistance)
			{
				//返回对象池
				SpikeReset();
			}
		}
		else if (GameAttribute.gameAttribute.gameState == Set_GameSate.GameOver)
		{
			// Setting state 2 without stopping the animation means Update restarts it if play
			// resumes.
			SpikeStates = 2;
		}
	}

	void ScriptInitialize()
	{
		myTransform = transform;
		SpikeCube = myTransform.parent;
		SpikeAnimation = GetComponent<Animation>();
		SpikeStates = 0;
		// Reset places the spike one sprite height below its parent.
		SpikeHeight = GetComponent<UISprite>().height;
	}

	void ScriptFunctionInitialize()
	{
		//初始化
	}

	/// <summary>
	/// The spike goes back below the parent with its animation stopped and state 0, so the next
	/// spawn starts clean. It then despawns the parent cube, not this object.
	/// </summary>
	void SpikeReset()
	{
		//重设位置
		myTransform.localPosition = new Vector3(0, -SpikeHeight, 0);

		//停止动画
		SpikeAnimation.Stop();

		//重设状态
		SpikeStates = 0;

		//归还到池
		RunManager.Call().SpawnPool.Despawn(SpikeCube);
	}

	void SpikeStop()
	{
		SpikeAnimation.Stop();
		SpikeStates = 2;
	}

	void SpikeStart()
	{
		SpikeAnimation.Play();
		SpikeAnimation.wrapMode = WrapMode.PingPong;
		SpikeStates = 1;
	}

	IEnumerator playSpikeEffet()
	{
		// Uses the shared pool, so the effect is returned by this coroutine after 0.2 s even if
		// the spike is gone.
		spikeEffect = RunManager.Call().SpawnPool.Spawn("dici");
		spikeEffect.eulerAngles = new Vector3(-90, 0, 0);
		spikeEffect.position = spikeEffectPos;
		yield return new WaitForSeconds(0.2f);
		RunManager.Call().SpawnPool.Despawn(spikeEffect);
	}
	void OnTriggerEnter(Collider other)
	{
		if (GameAttribute.gameAttribute.gameState == Set_GameSate.GamePlaying)
		{
			if (other.gameObject.tag.Equals("Player") && false == GameAttribute.gameAttribute.sprintBool)
			{
				if (false == GameAttribute.gameAttribute.invincible)
				{
					GameController.instace.GameOver(1);
					SpikeStop();
				}
				else
				{
					PlayerController.instace.DecHoldNum();
					spikeEffectPos = new Vector3(other.gameObject.transform.position.x, other.gameObject.transform.position.y - 0.125f, other.gameObject.transform.position.z);
					SpikeReset();
				}

			}
			else if (other.gameObject.tag.Equals("AddedCube"))
			{
				// Breaks only when the AddedCube's local y is less than 20 above the spike cube's.
				if (other.transform.localPosition.y - transform.parent.transform.localPosition.y < 20)
				{
					AudioManager.instance.PlayFxSound("SpikeBroke");
					GameController.instace.UpdateObstacleEffect();
					// Takes the first of bol1, bol2 or bol3 equal to 1 and awards 50, 100 or 150,
					// marking bol1 or bol2 as 2 or calling ResetObstacleNum after bol3. With none
					// equal to 1, it awards 20.
					if (GameController.instace.bol1 == 1)
					{
						GameController.instace.UpdateBonLabel(50, other.gameObject.transform);
						GameController.instace.bol1 = 2;
					}
					else
						if (GameController.instace.bol2 == 1)
						{
							GameController.instace.UpdateBonLabel(100, other.gameObject.transform);
							GameController.instace.bol2 = 2;
						}
						else
							if (GameController.instace.bol3 == 1)
							{
								GameController.instace.UpdateBonLabel(150, other.gameObject.transform);
								GameController.instace.ResetObstacleNum();
							}
							else
							{
								GameController.instace.UpdateBonLabel(20, other.gameObject.transform);
							}



					spikeEffectPos = new Vector3(other.gameObject.transform.position.x + 0.125f, other.gameObject.transform.position.y, other.gameObject.transform.position.z);
					StopCoroutine(playSpikeEffet());
					// The effect stays for 0.2 s before returning to the pool; it runs on RunManager, since
					// SpikeReset deactivates this spike.
					RunManager.Call().StartCoroutine(playSpikeEffet());
					SpikeReset();
				}
			}
		}
	}
}
