/*
 * Scrolls the background layers sideways as an endless strip. Each layer is two 1280-wide tiles
 * that move left every frame by the game speed times a factor for that layer. A tile that reaches
 * -1280 jumps 2560 to the right, behind its partner. Update drives the distant and bottom layers
 * while the game is playing or on the menu. SetBGTexture swaps the textures for each scene, and
 * ResetViewPos puts the tiles back at their starting offsets. Start must run before any of these,
 * because it looks up the tile transforms.
 */
using UnityEngine;

public class BGMoveController : MonoBehaviour {
	public GameObject 			_myGameObeject;
	private 	Transform 	_backView;
	private 	Transform 	_DistantView;
	private 	Transform 	_DistantView1;
	private 	Transform 	_MidDistantView;
	private 	Transform 	_MidDistantView1;
	private 	Transform 	_TopBackView;
	private 	Transform 	_BottomView;
	private 	Transform 	_BottomView1;
	private 	Transform 	_myMidView;
	private 	Transform 	_myMidView1;
	private 	Transform 	_myFrontView;
	private 	Transform 	_myFrontView1;

	public 		Texture2D[] bg1;
	public		Texture2D[] bg2;

	[HideInInspector]
	public bool isMove = false;
	[HideInInspector]
	public float moveScale = 0.5f;

	/// <summary>
	/// Set in Start, not Awake, so it is null for scripts that read it before this object's first
	/// Start.
	/// </summary>
	public static BGMoveController instance;


	/// <summary>
	/// Looks children up by fixed names. A missing child makes FindChild return null, and the
	/// trailing .transform then throws.
	/// </summary>
	void Start () {
		instance = this;
		_backView = gameObject.transform.FindChild ("BackView").transform;
		_DistantView = gameObject.transform.FindChild ("DistantView").transform.FindChild ("View1").transform;
		_DistantView1 = gameObject.transform.FindChild ("DistantView").transform.FindChild ("View2").transform;
		_BottomView = gameObject.transform.FindChild ("BottomView").transform.FindChild ("View1").transform;
		_BottomView1 = gameObject.transform.FindChild ("BottomView").transform.FindChild ("View2").transform;

	}

	protected void DistantViewMove()
	{
		// The step is taken per frame with no deltaTime, so scroll speed follows the frame rate.
		// At speed 10 the distant tiles move 1 unit per frame and the bottom tiles 4, which gives
		// the parallax.
		float speed = GameAttribute.gameAttribute.speed * 0.1f; 
		_DistantView.localPosition = _DistantView.localPosition - new Vector3 (speed, 0f, 0f);
		_DistantView1.localPosition = _DistantView1.localPosition - new Vector3 (speed, 0f, 0f);

		// With tiles starting at 0 and 1280, tile one reaches -1280 when tile two is at 0. Adding
		// 2560 puts it at 1280, right after tile two.
		if(_DistantView.localPosition.x <= -1280f)
		{
			// The wrap sets y to 0 and takes z from the world position.
			_DistantView.localPosition = new Vector3(_DistantView.localPosition.x + 2560,0,_DistantView.position.z);
		}
		if(_DistantView1.localPosition.x <= -1280f)
		{
			_DistantView1.localPosition = new Vector3(_DistantView1.localPosition.x + 2560,0,_DistantView1.position.z);
		}
	}
	protected void FrontViewMove()
	{
		float speed = GameAttribute.gameAttribute.speed * 0.45f; 
		_myFrontView.localPosition = _myFrontView.localPosition - new Vector3 (speed, 0f, 0f);
		_myFrontView1.localPosition = _myFrontView1.localPosition - new Vector3 (speed, 0f, 0f);

		if(_myFrontView.localPosition.x <= -1280f)
		{
			_myFrontView.localPosition = new Vector3(_myFrontView.localPosition.x + 2560,0,_myFrontView.position.z);
		}
		if(_myFrontView1.localPosition.x <= -1280f)
		{
			_myFrontView1.localPosition = new Vector3(_myFrontView1.localPosition.x + 2560,0,_myFrontView1.position.z);
		}
	}

	/// <summary>
	/// Moves the same _MidDistantView pair as MidViewMove, with a factor of 0.13 against 0.14.
	/// </summary>
	protected void MidDistantViewMove()
	{
		float speed = GameAttribute.gameAttribute.speed * 0.13f; 
		_MidDistantView.localPosition = _MidDistantView.localPosition - new Vector3 (speed, 0f, 0f);
		_MidDistantView1.localPosition = _MidDistantView1.localPosition - new Vector3 (speed, 0f, 0f);
		if(_MidDistantView.localPosition.x <= -1280f)
		{
			_MidDistantView.localPosition = new Vector3(_MidDistantView.localPosition.x + 2560,0,_MidDistantView.position.z);
		}
		if(_MidDistantView1.localPosition.x <= -1280f)
		{
			_MidDistantView1.localPosition = new Vector3(_MidDistantView1.localPosition.x + 2560,0,_MidDistantView1.position.z);
		}
	}
	protected void MidViewMove()
	{
		float speed = GameAttribute.gameAttribute.speed * 0.14f; 
		_MidDistantView.localPosition = _MidDistantView.localPosition - new Vector3 (speed, 0f, 0f);
		_MidDistantView1.localPosition = _MidDistantView1.localPosition - new Vector3 (speed, 0f, 0f);
		if(_MidDistantView.localPosition.x <= -1280f)
		{
			_MidDistantView.localPosition = new Vector3(_MidDistantView.localPosition.x + 2560,0,_MidDistantView.position.z);
		}
		if(_MidDistantView1.localPosition.x <= -1280f)
		{
			_MidDistantView1.localPosition = new Vector3(_MidDistantView1.localPosition.x + 2560,0,_MidDistantView1.position.z);
		}
	}
	protected void MidViewMove1()
	{
		float speed = GameAttribute.gameAttribute.speed * 0.15f; 
		_myMidView.localPosition = _myMidView.localPosition - new Vector3 (speed, 0f, 0f);
		_myMidView1.localPosition = _myMidView1.localPosition - new Vector3 (speed, 0f, 0f);
		if(_myMidView.localPosition.x <= -1280f)
		{
			// This wrap takes y and z from the world-space position rather than the local one.
			_myMidView.localPosition = new Vector3(_myMidView.localPosition.x + 2560,_myMidView.position.y,_myMidView.position.z);
		}
		if(_myMidView1.localPosition.x <= -1280f)
		{
			_myMidView1.localPosition = new Vector3(_myMidView1.localPosition.x + 2560,_myMidView1.position.y,_myMidView1.position.z);
		}
	}
	protected void BottomViewMove()
	{
		float speed = GameAttribute.gameAttribute.speed * 0.4f ; 
		_BottomView.localPosition = _BottomView.localPosition - new Vector3 (speed, 0f, 0f);
		_BottomView1.localPosition = _BottomView1.localPosition - new Vector3 (speed, 0f, 0f);
		if(_BottomView.localPosition.x <= -1280f)
		{
			_BottomView.localPosition = new Vector3(_BottomView.localPosition.x + 2560,_BottomView.localPosition.y,_BottomView.localPosition.z);		
		}
		if(_BottomView1.localPosition.x <= -1280f)
		{
			// The second bottom tile takes y and z from the first, which ResetViewPos sets to -300
			// and 0.
			_BottomView1.localPosition = new Vector3(_BottomView1.localPosition.x + 2560,_BottomView.localPosition.y,_BottomView.localPosition.z);
		}
	}

	/// <summary>
	/// Mark 2 selects bg2; mark 1 and any other value select bg1.
	/// </summary>
	public void SetBGTexture(int scenceMark){
		switch (scenceMark) {
		case 1:
			AtlasChange (bg1);
			break;
		case 2:
			AtlasChange (bg2);
			break;
		default:
			AtlasChange (bg1);
			break;

		}
	}

	/// <summary>
	/// The array needs at least three textures: index 0 for the back view, 1 for both distant tiles
	/// and 2 for both bottom tiles.
	/// </summary>
	private void AtlasChange(Texture2D[] textures)
	{
		_backView.gameObject.GetComponent<UITexture>().mainTexture = textures[0];
		_DistantView.gameObject.GetComponent<UITexture>().mainTexture = textures[1];
		_DistantView1.gameObject.GetComponent<UITexture>().mainTexture = textures[1];

		_BottomView.gameObject.GetComponent<UITexture>().mainTexture = textures[2];
		_BottomView1.gameObject.GetComponent<UITexture>().mainTexture = textures[2];

	}

	/// <summary>
	/// Puts each pair exactly one tile width apart, which the -1280/+2560 wrap depends on. The
	/// bottom tiles sit at y -300.
	/// </summary>
	public void ResetViewPos()
	{
		_DistantView.localPosition = new Vector3(0,0,0);
		_DistantView1.localPosition = new Vector3(1280,0,0);
		_BottomView.localPosition = new Vector3(0,-300,0);
		_BottomView1.localPosition = new Vector3(1280,-300,0);

	}

	/// <summary>
	/// Only the distant and bottom layers move here; this class never calls its other Move methods.
	/// </summary>
	void Update () {

		// Also scrolls on the menu.
		if (GameAttribute.gameAttribute.gameState == Set_GameSate.GamePlaying || GameAttribute.gameAttribute.gameState == Set_GameSate.GameMenu)
		{
				DistantViewMove ();
			BottomViewMove ();

		}
	}
}
