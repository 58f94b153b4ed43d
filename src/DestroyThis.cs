/*
 * Destroys the GameObject this component sits on when destroyThisObj is called.
 */
using UnityEngine;

public class DestroyThis : MonoBehaviour {
    public DestroyThis (){
	}
	
	/// <summary>
	/// オブジェクトの破壊
	/// </summary>
	public void destroyThisObj()
	{
		Destroy (this.gameObject);
	}

}
