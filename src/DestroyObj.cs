using UnityEngine;

/// <summary>
/// エフェクトの破棄用クラス
/// </summary>
public class DestroyObj : MonoBehaviour
{
	/// <summary>
	/// Initializes a new instance of the <see cref="DestroyObj"/> class.
	/// </summary>
	public DestroyObj()
	{
	}

	/// <summary>
	/// Destroys the this object.
	/// </summary>
	public void destroyThisObj()
	{
		// Destroys the whole GameObject after the current frame, not only this component.
		Destroy (this.gameObject);
	}
}
