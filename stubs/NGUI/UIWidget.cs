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

/// <summary>Steps through its sprite's animation frames while enabled (there is no atlas here, so
/// it keeps only the time into the animation).</summary>
public class UISpriteAnimation : MonoBehaviour
{
	private float fTime;

	public void ResetToBeginning() { fTime = 0f; }

	void Update() { fTime += Time.deltaTime; }
}
