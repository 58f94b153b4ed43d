using UnityEngine;
using MyLibrary;
	
/// <summary>
/// 広告表示用クラス
/// </summary>
public class AdsUseDefine : MonoBehaviour
{
    private static AdsUseDefine myInstance;
	
    [HideInInspector]
    public bool AdsIconDisplaySizeViewFlg = true;  // アイコン1つの表示サイズが十分かどうか
	
	/// <summary>
	/// Initializes a new instance of the <see cref="AdsUseDefine"/> class.
	/// </summary>
	public AdsUseDefine()
	{
    }
	
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>
	/// The instance.
	/// </value>
    public static AdsUseDefine Instance {
        get {
            if (myInstance == null) {
                // When this getter runs first, it takes whichever instance the scene search finds.
                myInstance = FindObjectOfType(typeof(AdsUseDefine)) as AdsUseDefine;
            }
			
            return myInstance;
        }
    }
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
        // Only the first instance computes the flag, also when Instance found it before this Awake;
        // any later copy keeps its default of true.
        if (null == myInstance || this == myInstance) {
            myInstance = this;
	
            AdsIconDisplaySizeRatio();
        }
    }

	/// <summary>
	/// アイコンの表示サイズ関連
	/// </summary>
	private void AdsIconDisplaySizeRatio()
	{
        // Dividing both sides by the GCD leaves the height-to-width ratio unchanged.
        float TmpGCD = MyLibrary.MyMethod.GreatestCommonDivisor(Screen.height, Screen.width);
        float TmpHeight = Screen.height / TmpGCD;
        float TmpWidth = Screen.width / TmpGCD;
		
        // For example, 1920x1080 gives GCD 120 and 16/9 = 1.78, so true. 1024x768 gives 4/3 =
        // 1.33, so false.
        AdsIconDisplaySizeViewFlg = (TmpHeight / TmpWidth) >= 1.64f;
	}
}
