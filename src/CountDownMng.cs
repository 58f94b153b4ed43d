/*
 * Runs a pre-battle countdown on its own UISprite. Start sends each tween to a random destination,
 * then countDown shows "Fight_3", "Fight_2" and "Fight_1" one second apart with a sound each, and
 * at zero shows "Fight_0", activates goStart and calls evStry.buttleStart. twpArray and twaArray
 * are paired by index, so twaArray needs at least as many entries.
 */
using System;
using UnityEngine;

/// <summary>
/// バトル前３、２、１、Ｓｔａｒｔ！
/// </summary>
public class CountDownMng : MonoBehaviour
{
	[SerializeField]
	private EventStory evStry;
	
	private UISprite uisObj;
	
	[SerializeField]
	private GameObject goStart;
	
	[SerializeField]
	private TweenPosition[] twpArray;
	
	[SerializeField]
	private TweenAlpha[] twaArray;
	
	private float[] fTweenEndXPos;
	private float[] fTweenEndYPos;
	
	/// <summary>
	/// Starting at 4 makes the first decrement show "Fight_3"; once it reaches 0 further calls do
	/// nothing.
	/// </summary>
	private int iCount = 4;

	[HideInInspector]
	public AudioSource asOneShot;

	/// <summary>
	/// デストラクタ
	/// </summary>
	void OnDestroy ()
	{
		goStart = null;
		twpArray = null;
		twaArray = null;

		fTweenEndXPos = null;
		fTweenEndYPos = null;
	}
	
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start ()
	{
		fTweenEndXPos = new float[twpArray.Length];
		fTweenEndYPos = new float[twpArray.Length];

		uisObj = this.gameObject.GetComponent<UISprite>();
		randomPosSetting();
		countDown();
	}
	
	/// <summary>
	/// 演出の移動先をランダムに設定する
	/// </summary>
	void randomPosSetting()
	{
		for(int i = 0; i < twpArray.Length; i++)
		{
			twpArray[i].duration = 1.0f;
			twaArray[i].duration = 1.0f;
			
			// Destinations fall within x -353 to 353 and y -600 to 600.
			fTweenEndXPos[i] = UnityEngine.Random.Range(-353f, 353f);
			fTweenEndYPos[i] = UnityEngine.Random.Range(-600f, 600f);

			twpArray[i].to.x = fTweenEndXPos[i];
			twpArray[i].to.y = fTweenEndYPos[i];
		}
	}
	
	/// <summary>
	/// カウントダウン演出
	/// </summary>
	void countDown()
	{
		if(iCount != 0)
		{
			iCount--;
			uisObj.spriteName = "Fight_" + iCount.ToString("0");
			
			if(iCount == 0)
			{
				setOneShot("Event_ready2");
				goStart.SetActive(true);
				evStry.buttleStart();  // バトル用イベントストーリー開始
			}
			else
			{
				setOneShot("Event_ready1");
				Invoke("countDown", 1f);
			}
		}
	}


	/// <summary>
	/// SEを再生する
	/// </summary>
	/// <param name="strSEName">String se name.</param>
	public void setOneShot(string strSEName)
	{
		// 同種類のオーディオを消すために以下から全て消してしまう
		GameObject goTmp = GameObject.Find ("Sound");
		// Needs an object named "Sound"; every idle AudioSource on it is destroyed, playing ones
		// are kept, and a new source plays "Sounds/" plus the name.
		AudioSource[]  asTmp = goTmp.GetComponents<AudioSource>();
		for(int i = 0; i < asTmp.Length; i++)
		{
			if(!asTmp[i].isPlaying)
			{
				UnityEngine.Object.Destroy (asTmp[i]);
				asTmp[i] = null;
			}
		}

		Resources.UnloadUnusedAssets();

		asOneShot = goTmp.AddComponent<AudioSource>();
		goTmp = null;
		
		asOneShot.clip = Resources.Load("Sounds/" + strSEName) as AudioClip;
		asOneShot.PlayOneShot(asOneShot.clip);
	}
}
