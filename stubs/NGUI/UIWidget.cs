// Stand-in for NGUI (stubs/NGUI): the widgets the game's scripts use. Nothing is drawn; each
// widget keeps what it would show.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int depth;
	public Color color = Color.white;

	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
	public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

/// <summary>Steps through the frames of its sprite's animation while enabled.</summary>
public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	private float fTime;

	public int frame { get { return (int)(fTime * framesPerSecond); } }

	public void ResetToBeginning() { fTime = 0f; }

	void Update() { fTime += Time.deltaTime; }
}
