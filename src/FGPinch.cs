/*
 * Stores a target Transform, a private pinching flag whose setter writes only on change, and a
 * scale factor; it defines no behaviour.
 */
using UnityEngine;

//Pinchクラスの定義
public class FGPinch : MonoBehaviour
{
	public Transform target; //操作の対象
	private bool pinching; //ピンチ操作中かどうか
	private bool Pinching {
		get {
			return pinching;
		}
		set {
			if(pinching != value) {
				pinching = value;
			}
		}
	}
	public float pinchScaleFactor = 0.02f; //ピンチ量に対する指数倍率量
}
