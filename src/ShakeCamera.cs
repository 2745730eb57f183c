/*
 * Shakes the camera by jittering its viewport rect while isShake is set. After 0.5 s of shaking it
 * restores the full rect and resets its values.
 */
using UnityEngine;
//**********摄像机震动脚本***********
public class ShakeCamera : MonoBehaviour
{
	[HideInInspector]
	public float ShakeTime = 0.02f;         //0.02
	[HideInInspector]
	public float ShakeDelta = 0.005f;
	public bool isShake = false;
	private float fps = 60.0f;				//设定的帧数
	private float frameTime;
	private static ShakeCamera instance;
	public Camera cam;

	public static ShakeCamera Call() { return instance; }		//保存单例

	void Awake()
	{
		if (instance == null)
			instance = this;
		// Start runs only after every Awake, so a SetFPS in the scene overrides this 30.
		Application.targetFrameRate = 30;
		
	}
	void Start()
	{
		ShakeTime = 0.5f;
		fps = 60.0f;
		frameTime = 0.03f;
		ShakeDelta = 0.005f;
		isShake = false;
	}

	void Update()
	{
		if (isShake && ShakeTime > 0)
		{
			ShakeTime -= Time.deltaTime;
			if (ShakeTime <= 0)
			{
				cam.rect = new Rect(0f,0f,1f,1f);
				isShake = false;
				ShakeTime = 0.5f;
				fps = 60.0f;
				frameTime = 0.03f;
				ShakeDelta = 0.005f;
			}
			else
			{
				frameTime += Time.deltaTime;

				// A new offset is drawn about every 1/60 s. frameTime starts at 0.03, so the first
				// shaking frame moves at once.
				if (frameTime > 1.0 / fps)
				{
					frameTime = 0;
					// The x offset falls between -ShakeDelta and ShakeDelta, and y between
					// ShakeDelta and 2 × ShakeDelta.
					cam.rect = new Rect(
						ShakeDelta * (-1 + 2.0f * Random.value),
						ShakeDelta * (1 + Random.value),
						1, 1);
				}
			}

		}
	}
}
