// Stand-in for NGUI's widgets and containers: UIWidget, UISprite, UILabel, UITexture, UIPanel,
// UIAtlas, UIGrid, UIScrollView. They hold what the game sets; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100, height = 100, depth;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1f;

	// There are no sprite images here, so no native size to take: width and height stay as they are.
	public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public Texture2D mainTexture;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	public Vector2 clipOffset;
}

public class UIAtlas : MonoBehaviour { }

public class UIGrid : MonoBehaviour { }

public class UIScrollView : MonoBehaviour
{
	// Nothing is laid out here, so there is no scroll to undo; the caller resets the panel's offset.
	public void ResetPosition() { }
}
