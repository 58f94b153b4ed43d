/*
 * Drives the character sprite through wandering, idling, speaking and eating, using the shared
 * objects and flags held by GameMng and the current level from PPMng. Start chooses standing still
 * for the ending or wandering; when a move tween ends, setCharaObjTwpEnd idles the character and
 * scSetCharaIdolingEnd sends it wandering again two seconds later. Fed food ids queue in
 * gcGame.listFoodEat: execFoodEatMove tweens to the food, the tween's onFinished calls
 * execFoodEat, and scFoodEat bites, removes the food, grants experience and chains to the next
 * queued id until the queue is empty. Per-level offsets come from gcGame.arrS_CPDT[gcPP.iNowlv -
 * 1], so the level must be 1 or more.
 */
using System.Collections;
using UnityEngine;
using MyLibrary;

/// <summary>
/// じゃがバタ君の制御クラス
/// </summary>
public class CharaCtrl : MonoBehaviour {

	// 別スクリプト参照用
	private GameObject goManager = null;
	private GameMng gcGame = null;
	private PPMng gcPP = null;
	
	/// <summary>
	/// Last argument to getTwpDurationTime for wandering and single-food moves; fMoveSpeedFast
	/// replaces it when more than one food is queued, and fMoveSpeedFastItem replaces that when
	/// gcGame.bItemUseFlg is set.
	/// </summary>
	private float fMoveSpeed = 0.0025f;  // じゃがバタ君が画面内を動く速さ
	private float fMoveSpeedFast = 0.001f;  // じゃがバタ君が画面内を動く速さ
	private float fMoveSpeedFastItem = 0.0005f; // じゃがバタ君が画面内を動く速さ
	
    /// <summary>
    /// True from the first queued food until scFoodEat finds the queue empty; while true,
    /// setFoodEatMove only queues ids and setCharaAutoMove returns at once.
    /// </summary>
    [HideInInspector]
	public bool bEat = false;
	
	/// <summary>
	/// Index into gcGame.listFoodAppear of the food being eaten; scFoodEat removes that entry, so
	/// the value is stale until the next execFoodEatMove.
	/// </summary>
	[HideInInspector]
	public int iFoodListNum = 0;

	/// <summary>
	/// Delay before the bite sound. A multi-food meal sets it to 0.2, a single one back to 0.5.
	/// </summary>
	private float fEatActWaitTime1 = 0.5f;

	/// <summary>
	/// Delay while the eat image shows. A multi-food meal sets it to 0.5, a single one back to 1.0.
	/// </summary>
	private float fEatActWaitTime2 = 1.0f;

	/// <summary>
	/// Holds the "CharaVoice" object only while an AudioSource is added to it.
	/// </summary>
	private GameObject goTmp;
	
	/// <summary>
	/// デストラクタ
	/// </summary>
	void OnDestroy ()
	{
		// Stops the named coroutines first so none of them resumes after the references below are
		// cleared.
		stopCharaCoroutine();  // StartCoroutine停止
		
		// 別スクリプト参照用
		goManager = null;
		gcGame = null;
		gcPP = null;
		
		fMoveSpeed = 0.0f;
	
		fMoveSpeedFast = 0.0f;
		
		bEat = false;
	
		iFoodListNum = 0;
		
		fEatActWaitTime1 = 0.0f;
		fEatActWaitTime2 = 0.0f;
		goTmp = null;
	}

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start ()
	{
		// Needs an object tagged "Manager" carrying GameMng and PPMng; if none exists the next
		// line throws a NullReferenceException.
		goManager = GameObject.FindGameObjectWithTag("Manager");  // マネージャーオブジェクト取得
		gcGame = goManager.GetComponent<GameMng>();
		gcPP = goManager.GetComponent<PPMng>();
		gcGame.setCharaProperty(ref gcGame.S_ObjChara);  // じゃがばたくんのプロパティ設定
	
		if(gcGame.bEndingEnd)
			setCharaIdol();  // つっ立ってる
		else
			setCharaAutoMove();  // 画面内をランダムに歩き回らせる
	}
	
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update ()
	{
		// Draw depth is -(y - fYPosDepth), rounded, so a character lower on screen draws in front;
		// e.g. y = -100 with fYPosDepth = 50 gives depth 150. Skipped while eating so
		// execFoodEat's depth of 9998 is kept.
		if(!gcGame.bEndingEnd)
		{
			// レベルアップ時は処理しない
			if(!gcGame.bLvUp)
			{
				// 移動中もときどき判定する
				if(gcGame.E_CharaState != MyLibrary.MyDataType.EnumCharaState.Eat
					&& gcGame.E_CharaState != MyLibrary.MyDataType.EnumCharaState.MoveEat)
				{
					//じゃがバタ君に隠れ効果 必殺技が描画よりも前面に
					gcGame.S_ObjChara.uisObjImgChara.depth = Mathf.RoundToInt((gcGame.S_ObjChara.goObj.transform.localPosition.y 
						- gcGame.arrS_CPDT[gcPP.iNowlv - 1].fYPosDepth) * -1);
				}
			}
			else
			{
				// レベルアップ中はコルーチン停止
				stopCharaCoroutine();
			}
		}
	}

	/// <summary>
	/// じゃがバタ君を画面内で自動的に動かす
	/// </summary>
	public void setCharaAutoMove()
    {
        // These guards keep stopVoice and scSetCharaIdolingEnd from breaking into the ending, a
        // level-up or a meal.
        if(gcGame.bEndingEnd || gcGame.bLvUp || bEat)
		return;

		stopCharaIdol();
		
		gcGame.E_CharaState = MyLibrary.MyDataType.EnumCharaState.Move;

		//ランダムでゴール地点を決める
		float fRandomX = UnityEngine.Random.Range(gcGame.arrS_CPDT[gcPP.iNowlv - 1].fXposMin, gcGame.arrS_CPDT[gcPP.iNowlv - 1].fXposMax);
		
		// X and Y are drawn independently inside the level's box, with the bottom edge lowered by
		// fYPosPivotDiff.
		float fRandomYmin = gcGame.arrS_CPDT[gcPP.iNowlv - 1].fYposMin
				- gcGame.arrS_CPDT[gcPP.iNowlv - 1].fYPosPivotDiff;
		
		float fRandomYmax = gcGame.arrS_CPDT[gcPP.iNowlv - 1].fYposMax;

		float fRandomY = UnityEngine.Random.Range(fRandomYmin, fRandomYmax);
		
		
		//じゃがばたくんが画面内でふらふら動く処理
		gcGame.S_ObjChara.twpObj.style = UITweener.Style.Once;
		// The tween starts from where the character now stands, so a move begun mid-way does not
		// jump.
		gcGame.S_ObjChara.twpObj.from = new Vector3(gcGame.S_ObjChara.goObj.transform.localPosition.x
												   ,gcGame.S_ObjChara.goObj.transform.localPosition.y ,0);

		gcGame.S_ObjChara.twpObj.to = new Vector3(fRandomX, fRandomY, 0);
		
		//左右の向きの調整
		if(gcGame.S_ObjChara.goObj.transform.localPosition.x < fRandomX) {
			MyLibrary.MyMethod.setLocalRotate(ref gcGame.S_ObjChara.goObjImgChara, new Vector3(0f ,180f ,0f));
		} else {
			MyLibrary.MyMethod.setLocalRotate(ref gcGame.S_ObjChara.goObjImgChara, Vector3.zero);
		}
		
		gcGame.S_ObjChara.twpObj.duration =
			MyLibrary.MyMethod.getTwpDurationTime(gcGame.S_ObjChara.goObj.transform.localPosition.x, fRandomX,
											   gcGame.S_ObjChara.goObj.transform.localPosition.y, fRandomY, fMoveSpeed);
		
		// The tween plays Once, so it must be reset to from before each Play or it would stay
		// finished.
		gcGame.S_ObjChara.twpObj.ResetToBeginning();  // 実行直前に初期化
		
		// The image animation runs only while walking; setCharaIdol and ctrlCharaVoice turn it
		// off.
		if(gcGame.S_ObjChara.uisaObjImgChara) gcGame.S_ObjChara.uisaObjImgChara.enabled = true;

		gcGame.S_ObjChara.twpObj.Play();  // TweenPosition再生
    }

	/// <summary>
	/// 移動終了時の処理
	/// </summary>
	public void setCharaObjTwpEnd()
	{
		// On a level-up it starts the level-up effect instead; during the ending it does nothing.
		if(gcGame.bEndingEnd)
			return;
		
		// レベルアップ中は実行しない
		if(!gcGame.bLvUp)
		{
			// アイドル中は実行しない。食事以外
			if(gcGame.E_CharaState != MyLibrary.MyDataType.EnumCharaState.Idoling
				&& gcGame.E_CharaState != default(MyLibrary.MyDataType.EnumCharaState)
				&& gcGame.E_CharaState != MyLibrary.MyDataType.EnumCharaState.Serif)
			{
				setCharaIdol();  // つっ立ってる
				// Started by name so stopCharaCoroutine can stop it by the same name.
				StartCoroutine("scSetCharaIdolingEnd");  // ２秒つっ立ってたらまたうろうろさせる
			}
		}
		else
		{
			gcGame.setLvUpEffect();  // レベルアップ時の演出
		}
	}

	/// <summary>
	/// 2秒後にじゃがバタ君を移動させる
	/// </summary>
	/// <returns>IEnumerator</returns>
	IEnumerator scSetCharaIdolingEnd()
	{
		yield return new WaitForSeconds(2.0f);
		// setCharaAutoMove overwrites this with Move unless one of its guards returns early, in
		// which case Idol remains.
		gcGame.E_CharaState = MyLibrary.MyDataType.EnumCharaState.Idol;  // 強制的に状態をアイドル時に
		setCharaAutoMove();  // じゃがバタ君、ウロウロし始める
	}
	
	/// <summary>
	/// じゃがバタ君をつっ立たせる
	/// </summary>
	public void setCharaIdol()
	{
		// Runs whenever no level-up is under way, and always during the ending.
		if(!gcGame.bLvUp || gcGame.bEndingEnd)
		{
			if(gcGame.S_ObjChara.uisaObjImgChara) gcGame.S_ObjChara.uisaObjImgChara.enabled = false;
	
			// つっ立ち画像にする
			gcGame.S_ObjChara.uisObjImgChara.spriteName = "chara" + gcPP.iNowlv.ToString("00") + "_0";
			gcGame.E_CharaState = MyLibrary.MyDataType.EnumCharaState.Idoling;
			
			// During the ending the bob tween runs for one second.
			if(gcGame.bEndingEnd)
				gcGame.S_ObjChara.twpObjImgChara.duration = 1f;

			setUpDownAct();  // じゃがバタ君上下に移動させる
		}
	}

	/// <summary>
	/// アイドル状態時の小刻みに移動させる
	/// </summary>
	public void setUpDownAct()
    {
		if(!gcGame.bLvUp)
		{
			//Tweenを再び利用して上げて下げるモーション
			gcGame.S_ObjChara.twpObjImgChara.from = Vector3.zero;
			// The image bobs 10 units up from its rest offset; stopCharaIdol disables this tween
			// and zeroes the offset again.
			gcGame.S_ObjChara.twpObjImgChara.to = new Vector3(0f, 10f, 0f);
			gcGame.S_ObjChara.twpObjImgChara.PlayForward();
		}
	}

	/// <summary>
	/// アイドル中止
	/// </summary>
	public void stopCharaIdol()
	{
		if(gcGame.bEndingEnd)
			return;
		
		// レベルアップ時は実行しない
		if(!gcGame.bLvUp)
		{
			// Without resetting the offset the image could stay shifted up to 10 units while
			// walking.
			gcGame.S_ObjChara.twpObjImgChara.enabled = false;

			gcGame.S_ObjChara.goObjImgChara.transform.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// じゃがバタ君のランダムボイス
	/// </summary>
	public void ctrlCharaVoice()
	{
		// レベルアップ時は実行しない
		if(!gcGame.bLvUp)
		{
			// stopVoice destroys the AudioSource, so each voice line adds a fresh one to
			// "CharaVoice".
			if(!gcGame.asCharaVoice) {
				goTmp = GameObject.Find("CharaVoice");
				goTmp.AddComponent<AudioSource>();
				gcGame.asCharaVoice = goTmp.GetComponent<AudioSource>();
				goTmp = null;
			}

			// The panel is dimmed to 0.3 while the line plays; stopVoice restores it to 1.
			gcGame.goPanel3.GetComponent<UIPanel>().alpha = 0.3f;

			stopCharaCoroutine();

			gcGame.S_ObjChara.twpObj.enabled = false;
			gcGame.E_CharaState = MyLibrary.MyDataType.EnumCharaState.Serif;
			gcGame.S_ObjChara.uisaObjImgChara.enabled = false;

			gcGame.S_ObjChara.uisObjImgChara.spriteName = "chara" + gcPP.iNowlv.ToString("00") + "_00";

			// じゃがバタ君短く上下に動く
			setUpDownAct();

			//ボイス再生
			int iVoiceNo = UnityEngine.Random.Range(1, 11);
			// Random.Range with ints excludes the upper bound, so iVoiceNo is 1 to 10; level 3 and
			// voice 7 give "Voice/Chara3/chara03_serif07", the folder using the unpadded level.
			gcGame.asCharaVoice.clip = Resources.Load("Voice/Chara" + gcPP.iNowlv.ToString()
					+ "/chara" + gcPP.iNowlv.ToString("00") + "_serif"
					+ (iVoiceNo).ToString("00")) as AudioClip;

			gcGame.asCharaVoice.PlayOneShot(gcGame.asCharaVoice.clip);
	
			// Collider stays off for the whole line; stopVoice turns it back on.
			gcGame.S_ObjChara.bcObjImgChara.enabled = false;  // じゃがバタ君のコライダーの当たり判定を無効にする

			// The speech bubble sprite uses the same name as the clip file.
			gcGame.S_ObjChara.uisObjImgSerif.spriteName = "chara" + gcPP.iNowlv.ToString("00") + "_serif" + (iVoiceNo).ToString("00");
			gcGame.S_ObjChara.goObjImgSerif.SetActive(true);

			StartCoroutine("scCharaVoicePlay");
		}
	}

	/// <summary>
	/// じゃがバタ君のランダムボイスを再生後、再度アクションを起こす
	/// </summary>
	/// <returns>IEnumerator</returns>
	IEnumerator scCharaVoicePlay()
	{
		// Waits the clip's length plus three seconds, then stopVoice; with no AudioSource it ends
		// without calling stopVoice.
		if(gcGame.asCharaVoice != null)
		{
			Debug.Log("gcGame.asCharaVoice: " + gcGame.asCharaVoice);
			yield return new WaitForSeconds(gcGame.asCharaVoice.clip.length);

			yield return new WaitForSeconds(3.0f);  // ボイス後３秒待ってから
			
			stopVoice();
						
			// In the ending stopVoice goes through setCharaIdol, which disables the image
			// animation, so it is turned back on here.
			if(gcGame.bEndingEnd)
				gcGame.S_ObjChara.uisaObjImgChara.enabled = true;  // エンディング時はまたアニメーション再開
		}
	}
	
	/// <summary>
	/// ボイス再生ストップ
	/// </summary>
	public void stopVoice()
	{
		gcGame.goPanel3.GetComponent<UIPanel>().alpha = 1f;

		// Clearing the reference after Destroy makes ctrlCharaVoice build a new source next time.
		Destroy(gcGame.asCharaVoice);
		gcGame.asCharaVoice = null;

		// Frees the clip once its source is gone.
		Resources.UnloadUnusedAssets();  // サウンドメモリ解放

		gcGame.S_ObjChara.bcObjImgChara.enabled = true;  // じゃがバタ君のコライダーの当たり判定を有効にする

		gcGame.S_ObjChara.goObjImgSerif.SetActive(false);
		
		if(gcGame.bEndingEnd) {
			setCharaIdol ();  // つっ立ち
		} else {
			// execFoodEatMove calls stopVoice too, but bEat is already true then, so this wander
			// call returns at once.
			setCharaAutoMove ();  // うろ
		}
	}
	/// <summary>
	/// フードを食べる動作
	/// </summary>
	/// <param name="strArrArg">食べるフードの番号</param>
	public void setFoodEatMove(string[] strArrArg)
	{
		// Only strArrArg[0] is used. Every id is queued; only a call made while no meal runs
		// starts moving, later ids wait for scFoodEat to chain to them.
		if(gcGame.bEndingEnd)
			return;

		// レベルアップ時は実行しない
		if(!gcGame.bLvUp) {
			gcGame.listFoodEat.Add (strArrArg [0]);
            if (bEat) return;
				// bEat is set before execFoodEatMove so the wander call inside its stopVoice is
				// blocked.
				bEat = true;
				execFoodEatMove (strArrArg);
		}
	}
	
/// <summary>
	/// フードを食べる動作
	/// </summary>
	/// <param name="strArrArg">食べるフードの番号</param>
	public void execFoodEatMove(string[] strArrArg)
	{
		if(gcGame.bEndingEnd)
			return;

		// レベルアップ時は実行しない
		if(!gcGame.bLvUp)
		{
			stopVoice();

			gcGame.S_ObjChara.bcObjImgChara.enabled = false;  // じゃがバタ君のコライダーの当たり判定を無効にする

			// scFoodEat is left running because it calls execFoodEatMove itself for the next
			// queued food.
			stopCharaCoroutineEat();
			
			stopCharaIdol();
						
			gcGame.E_CharaState = MyLibrary.MyDataType.EnumCharaState.MoveEat;
			
			// int.Parse throws FormatException on a non-numeric id.
			iFoodListNum = MyLibrary.MyMethod.getFoodTargetNum(ref gcGame.listFoodAppear, int.Parse(strArrArg[0]));

			//じゃがばたくんが食べるフードへ移動する処理
			float fToPosX = gcGame.listFoodAppear[iFoodListNum].goObj.transform.localPosition.x;
			
			// The goal is offset toward the screen centre: food at x = 200 with fXPosEatDiff 80
			// gives 120, at x = -200 gives -120; x = 0 takes the plus branch.
			if(0 < fToPosX) {
					fToPosX -= gcGame.arrS_CPDT[gcPP.iNowlv - 1].fXPosEatDiff;
			} else {
					fToPosX += gcGame.arrS_CPDT[gcPP.iNowlv - 1].fXPosEatDiff;
			}
			
			float fToPosY = gcGame.listFoodAppear[iFoodListNum].goObj.transform.localPosition.y;
			
				fToPosY += gcGame.arrS_CPDT[gcPP.iNowlv - 1].fYPosEatDiff;
			
			if(gcGame.S_ObjChara.goObj.transform.localPosition.x < fToPosX)
			{
				MyLibrary.MyMethod.setLocalRotate(ref gcGame.S_ObjChara.goObjImgChara, new Vector3(0f ,180f ,0f));
			}
			else
			{
				MyLibrary.MyMethod.setLocalRotate(ref gcGame.S_ObjChara.goObjImgChara, Vector3.zero);
			}
			
			float fMoveSpeedTmp = fMoveSpeed;

			// The eaten food's id stays in listFoodEat until scFoodEat removes it, so a count
			// above 1 means at least one more food waits.
			if(1 < gcGame.listFoodEat.Count) {
				fMoveSpeedTmp = fMoveSpeedFast;

				if(gcGame.bItemUseFlg) {
					fMoveSpeedTmp = fMoveSpeedFastItem;
				}
			}

			gcGame.S_ObjChara.twpObj.style = UITweener.Style.Once;
			gcGame.S_ObjChara.twpObj.from = new Vector3(gcGame.S_ObjChara.goObj.transform.localPosition.x
					, gcGame.S_ObjChara.goObj.transform.localPosition.y, 0f);
			
			gcGame.S_ObjChara.twpObj.to = new Vector3(fToPosX, fToPosY, 0f);

			gcGame.S_ObjChara.twpObj.duration = 
				MyLibrary.MyMethod.getTwpDurationTime(gcGame.S_ObjChara.goObj.transform.localPosition.x ,fToPosX ,
						gcGame.S_ObjChara.goObj.transform.localPosition.y, fToPosY, fMoveSpeedTmp);

			// The tween is disabled, reset and played, then enabled explicitly, so it starts from
			// the new from value.
			gcGame.S_ObjChara.twpObj.enabled = false;  // 食事前はTweenPositionストップ
			gcGame.S_ObjChara.twpObj.ResetToBeginning();  // 実行直前に初期化
			gcGame.S_ObjChara.twpObj.Play();
			
			gcGame.S_ObjChara.twpObj.enabled = true;  // TweenPosition開始

			gcGame.S_ObjChara.uisaObjImgChara.ResetToBeginning();  // 実行直前に初期化
			gcGame.S_ObjChara.uisaObjImgChara.enabled = true;
	
			// Set replaces onFinished, so arrival calls execFoodEat rather than setCharaObjTwpEnd;
			// scFoodEat restores setCharaObjTwpEnd.
			EventDelegate.Set(gcGame.S_ObjChara.twpObj.onFinished, execFoodEat);  // 指定のオブジェクトのTweenのonFinishedにメソッドを設定する
		}
	}
	
	/// <summary>
	/// じゃがバタ君の実際の食事
	/// </summary>
	public void execFoodEat()
	{
		if(gcGame.bEndingEnd)
			return;
			
		// レベルアップ時は実行しない
		if(!gcGame.bLvUp)
		{
			gcGame.E_CharaState = MyLibrary.MyDataType.EnumCharaState.Eat;			
	
	  		// 食べる時は横一方向を向くようにする
			if(gcGame.S_ObjChara.goObj.transform.localPosition.x <
					gcGame.listFoodAppear[iFoodListNum].goObj.transform.localPosition.x)
			{
				MyLibrary.MyMethod.setLocalRotate(ref gcGame.S_ObjChara.goObjImgChara, new Vector3(0f ,180f ,0f));
			}
			else
			{
				MyLibrary.MyMethod.setLocalRotate(ref gcGame.S_ObjChara.goObjImgChara, Vector3.zero);
			}
			
			gcGame.S_ObjChara.uisaObjImgChara.enabled = false;
			// Both depths put the character and, one above it, the food in front of anything using
			// the per-frame depth from Update.
			gcGame.S_ObjChara.uisObjImgChara.depth = 9998;
			
			// 食事中のフードの深さはマネージャー内のUI最前面へ
			gcGame.listFoodAppear[iFoodListNum].foodscriptObj.bDepth = false;  // フードの位置上のデプス更新を切る
			gcGame.listFoodAppear[iFoodListNum].uisObj.depth = 9999;
			
			gcGame.S_ObjChara.uisObjImgChara.spriteName = "chara" + gcPP.iNowlv.ToString("00") + "_3";

			// A queue of two or more shortens the meal from 0.5 + 1.0 seconds to 0.2 + 0.5
			// seconds.
			if(1 < gcGame.listFoodEat.Count) {
				fEatActWaitTime1 = 0.2f;
				fEatActWaitTime2 = 0.5f;
			} else {
				fEatActWaitTime1 = 0.5f;
				fEatActWaitTime2 = 1.0f;
			}

			StartCoroutine("scFoodEat");
		}
	}
	
	/// <summary>
	/// Returns true for levels 1, 2, 5, 9 and any level outside 1 to 11; false for the rest.
	/// </summary>
	bool returnLvSE(int iLv)
	{
		switch(iLv) {
			case 1:
				return true;
			case 2:
				return true;
			case 3:
				return false;
			case 4:
				return false;
			case 5:
				return true;
			case 6:
				return false;
			case 7:
				return false;
			case 8:
				return false;
			case 9:
				return true;
			case 10:
				return false;
			case 11:
				return false;
			default:
				return true;
		}
	}
	
	/// <summary>
	/// じゃがバタ君の実際の食事
	/// </summary>
	/// <returns>IEnumerator</returns>
	IEnumerator scFoodEat()
	{
		yield return new WaitForSeconds(fEatActWaitTime1);
		setEatSE(gcPP.iNowlv);

		// Food type is kept because the entry is removed before addExp.
		int iFoodTypeTmp = gcGame.listFoodAppear[iFoodListNum].iFoodType;
		
		gcGame.listFoodAppear[iFoodListNum].uisObj.enabled = false;
		
		// 元気　喜んで食べる顔に
		gcGame.S_ObjChara.uisObjImgChara.spriteName = "chara" + gcPP.iNowlv.ToString("00")
				+ "_4_" + gcGame.listFoodAppear[iFoodListNum].iFoodType; 
		
		//エフェクトの生成
		generateParticle();
		//口から出現
		gcGame.S_ObjChara.goObjImgEat.SetActive(true);
		yield return new WaitForSeconds(fEatActWaitTime2);
		//口から消去
		gcGame.S_ObjChara.goObjImgEat.SetActive(false);
		
		//フード出現させない設定
		gcPP.setPPDelFoodAppearNum(gcGame.listFoodAppear[iFoodListNum].iFoodType);
		
		//未食リストの中身が０以上かつ、一致する項目がある場合リストから消す
		if(0 < gcGame.listFoodEat.Count)
		{
			// The head of the queue is removed only when it equals the eaten food's iNum as a
			// string; otherwise the queue is left unchanged.
			if(gcGame.listFoodEat[0] == gcGame.listFoodAppear[iFoodListNum].iNum.ToString())
			{
				gcGame.listFoodEat.RemoveAt(0);
			}
		}
		
		//金のエフェクト生成
		gcGame.createMoney(gcGame.listFoodAppear[iFoodListNum].iFoodType ,gcGame.listFoodAppear[iFoodListNum].goObj.transform.localPosition);
		
		//フードを消す
		MonoBehaviour.Destroy(gcGame.listFoodAppear[iFoodListNum].goObj);
		
		//フードリスト初期化
		gcGame.listFoodAppear[iFoodListNum] = new MyDataType.ObjFoodType();
		
		//フードリストから該当番号を削除
		gcGame.listFoodAppear.RemoveAt(iFoodListNum);
		
		Resources.UnloadUnusedAssets();
		
		// Puts back the handler that execFoodEatMove replaced, so later move tweens end in idling.
		EventDelegate.Set(gcGame.S_ObjChara.twpObj.onFinished, setCharaObjTwpEnd);  // 食事終了後、じゃがばたくん動かすイベント設定
		
		//+レベルアップ後は勝手にうろうろし始めるのでボイス呼ばない
		if(!gcGame.bLvUp)
		{
			// State is still Eat here, so this idles the character and starts the two-second
			// wander timer.
			setCharaObjTwpEnd();
		}
		
		gcGame.S_ObjChara.bcObjImgChara.enabled = true;  // じゃがバタ君のコライダーの当たり判定を有効にする

		// If addExp starts a level-up, the check below skips chaining to the next food and leaves
		// bEat as it is.
		gcGame.addExp(iFoodTypeTmp);
		
		if(!gcGame.bLvUp) {
			//未食のフードが残っていれば次のフードへ移動
			if(0 < gcGame.listFoodEat.Count && gcGame.listFoodEat[0] != string.Empty && gcGame.listFoodEat[0] != null) {
				// bEat stays true while chaining, so wandering stays blocked between foods.
				execFoodEatMove(new string[]{gcGame.listFoodEat[0]});
			} else {
				bEat = false;
            }
        }
	}
		
	/// <summary>
	/// コルーチン強制終了
	/// </summary>
	public void stopCharaCoroutine() {
		// StopCoroutine by string stops only coroutines started by string, which all three are.
		StopCoroutine("scSetCharaIdolingEnd");
		StopCoroutine("scCharaVoicePlay");
		StopCoroutine("scFoodEat");
	}
	
	/// <summary>
	/// コルーチン強制終了
	/// </summary>
	public void stopCharaCoroutineEat() {
		StopCoroutine("scSetCharaIdolingEnd");
		StopCoroutine("scCharaVoicePlay");
	}
	
	/// <summary>
	/// コルーチン強制開始
	/// scFoodEat is started again only while a meal is under way.
	/// </summary>
    public void startCharaCoroutine() {
		// Starting by name begins each coroutine from its top, so waits restart in full rather
		// than resume.
		StartCoroutine("scSetCharaIdolingEnd");
		StartCoroutine("scCharaVoicePlay");
		if(bEat)
			StartCoroutine("scFoodEat");
    }
	
	
	/// <summary>
	/// 食事時のSE
	/// </summary>
	/// <param name="iLv">レベル番号</param>
	void setEatSE(int iLv)
	{
		// Levels share sounds in bands, e.g. level 7 plays "eat3"; a level outside 1 to 11 plays
		// nothing.
		switch(iLv)
		{
		case 1:
		case 2:
			gcGame.setOneShot("eat1");
			break;

		case 3:
		case 4:
		case 5:
		case 6:
			gcGame.setOneShot("eat2");
			break;

		case 7:
			gcGame.setOneShot("eat3");
			break;

		case 8:
		case 9:
			gcGame.setOneShot("eat4");
			break;
			
		case 10:
		case 11:
			gcGame.setOneShot("eat5");
			break;

		default:
			break;
		}
	}
	
	/// <summary>
	/// フードを食べるエフェクト
	/// </summary>
	void generateParticle ()
	{
		// No particle while gcGame.bPopUpFlg is set.
		if(!gcGame.bPopUpFlg)
		{	
			//エフェクトの生成
			GameObject particle = (GameObject)Instantiate (gcGame.goAttackParticle);
			
			//生成位置の調整
			float fvecX = gcGame.listFoodAppear [iFoodListNum].goObj.transform.localPosition.x;
			if (0 < fvecX) {
					// A particle offset of 0 falls back to the eat offset, so the effect then sits
					// where the character stands to eat.
					if(gcGame.arrS_CPDT[gcPP.iNowlv - 1].fXPosParticleDiff == 0f)
						fvecX -= gcGame.arrS_CPDT[gcPP.iNowlv - 1].fXPosEatDiff;  // 右端
					else
						fvecX -= gcGame.arrS_CPDT[gcPP.iNowlv - 1].fXPosParticleDiff;
			} else {
					if(gcGame.arrS_CPDT[gcPP.iNowlv - 1].fXPosParticleDiff == 0f)
						fvecX += gcGame.arrS_CPDT[gcPP.iNowlv - 1].fXPosEatDiff;  // 左端
					else
						fvecX += gcGame.arrS_CPDT[gcPP.iNowlv - 1].fXPosParticleDiff;
			}

			float fvecY = gcGame.listFoodAppear [iFoodListNum].goObj.transform.localPosition.y;
			
			if(gcGame.arrS_CPDT[gcPP.iNowlv - 1].fYPosParticleDiff == 0f)
				fvecY += gcGame.arrS_CPDT[gcPP.iNowlv - 1].fYPosEatDiff;
			else
				fvecY += gcGame.arrS_CPDT[gcPP.iNowlv - 1].fYPosParticleDiff;
			
			// Parented to goPanel2 at unit scale with z = 1.
			MyLibrary.MyMethod.setParrent(ref particle, ref gcGame.goPanel2, Vector3.one,
				new Vector3(fvecX, fvecY ,1),"");

			//親の再描画
			particle.SetActive (true);
			
			//不要時のパーティクル破棄 ループ属性のオンオフ時は必須
			ParticleSystem particleSystem = particle.GetComponent<ParticleSystem> ();
			// Only looping systems get the auto-stop and auto-destruct components; non-looping
			// ones get nothing here.
			if (particleSystem != null && particleSystem.loop) {
				particleSystem.gameObject.AddComponent<CFX_AutoStopLoopedEffect>();
				particleSystem.gameObject.AddComponent<CFX_AutoDestructShuriken>();
			}
		}
	}
}
