/*
 * Drives the main scene of a level-up pet game: it restores saved progress in Start, spawns food
 * on a timer in Update and credits food missed while the app was closed or paused, turns eaten
 * food into experience, coins and level-ups, and runs the opening, the endings, the popups and the
 * ad flows. Almost all state lives in fields of the GamePropertyMng base class and in the PPMng
 * component (gcPP), whose get* calls load saved values and whose set* calls persist them. Most
 * screens are prefabs instantiated under goPanel1–goPanel5 and destroyed again, each followed by
 * UnloadUnusedAssets. Timed steps run as coroutines started by name, and goAllNoneActive is
 * switched on to block input while they run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyLibrary;

public class GameMng : GamePropertyMng {
	#region bool
	/// <summary>
	/// Set once the final true-ending level-up has been staged in scLastLvUp; while true, Update
	/// stops spawning food. Cleared again by scExecResetGameData.
	/// </summary>
	private bool blastSceneFlg = false;
	/// <summary>
	/// Raised when an ending replay starts in Start and in setLastLvUp, and lowered by a full data
	/// reset.
	/// </summary>
	private bool bEndNowFlg = false;
	#endregion
	#region AudioSource
	/// <summary>
	/// AudioSource on the "UI Root" object, fetched in Start; its volume is set to zero whenever an
	/// ending screen is entered.
	/// </summary>
	private AudioSource asUIRoot = null;
	#endregion
	#region bool
	private bool bInitExec = false;//AwakeのOnApplicationPause対策用
	private bool bEnemyMode = false;//エネミー発生率100パーセント切り替えフラグ
	private int iTest = 0;
	private bool bBugChk = false;//動画広告視聴前回避フラグ
	/// <summary>
	/// Re-entry guard for showMovieAD, so a second tap during the same call does not request
	/// another video.
	/// </summary>
	private bool bADShowFlg = false;
	#endregion
	
	// Dictionaryのサンプル参考コード.
	static Dictionary<string, int> dl = new Dictionary<string, int>(){
		{ "water", 1 },
		{ "milk", 2 },
		{ "coffee", 3 },
	};
	static Dictionary<string, int> dm = new Dictionary<string, int>(){
		{ "water", 1 },
		{ "milk", 2 },
		{ "coffee", 3 },
	};
	static Dictionary<string, int> dn = new Dictionary<string, int>(){
		{ "water", 1 },
		{ "milk", 2 },
		{ "coffee", 3 },
	};
	static Dictionary<string, int> dp = new Dictionary<string, int>(){
		{ "water", 1 },
		{ "milk", 2 },
		{ "coffee", 3 },
	};
	
	// Use this for initialization
	void Awake () {
		// The wall objects are found by name once; their local y positions later bound the random
		// height of every food, coin and ad character that is placed.
		goWallTop = GameObject.Find("WallTop");
		goWallDown = GameObject.Find("WallDown");
		goWallRight = GameObject.Find("WallRight");
		goWallLeft = GameObject.Find("WallLeft");
	}
	
	void Start () {
		// Marks that Start has run, so OnApplicationPause only does its catch-up work after the
		// components and saved values below have been loaded.
		bInitExec = true;
		goUIRoot = GameObject.Find("UI Root");
		gcApp = GetComponent<AppMng>();
		gcPP = GetComponent<PPMng>();
		// Loads the saved audio flag first so the listener volume is right before any BGM starts:
		// 1 means sound on, any other value mutes everything.
		gcPP.getPPAudioSetting();
		if(gcPP.iAudioSetting == 1){
			AudioListener.volume = DefaultDate.f1;
		}else{
			AudioListener.volume = DefaultDate.f0;
		}
		// These loads fill the gcPP fields (level, opening state, money, item, ending state,
		// review, last battle state) that the branching below reads, so they must come before it.
		gcPP.getPPNowLv();
		gcPP.getPPOpeningState();
		gcPP.getPPHaveMoney();
		gcPP.getPPHaveItem();
		gcPP.getPPEndingState();
		gcPP.getPPReview();
		gcPP.getPPLastBattleState();
		asUIRoot = goUIRoot.GetComponent<AudioSource>();
		
		//Admod
		AdsManager.instance.ctrlShowBanner(1, true);
		
		// エンディング周回開始
		if(gcPP.strEndingState == "Start1" || gcPP.strEndingState == "Start2"|| gcPP.strEndingState == "End1" || gcPP.strEndingState == "End2"){
			// An ending replay starts from level 11 at most; the capped value is written both to
			// the cached field and straight to PlayerPrefs under "NowLv".
			if(12 <= gcPP.iNowlv){
				gcPP.iNowlv = 11;
				PlayerPrefs.SetInt("NowLv", 11);
			}
			// Replays run with the UI root muted, the food spec loaded and the normal spawn
			// interval, then jump directly into the chosen epilogue without showing the Yes/No
			// choice.
			asUIRoot.volume = 0.0f;
			bEndNowFlg = true;
			setFoodSpec();
			fFoodInterval = fFoodAppearTime;
			setCharaPosData();
			setEndingReplay();
		}else{
			// エンディング終了後ゲーム続きから？
			if(gcPP.iLastBattleState == 2){
				// Last battle state 2 means the app was left during the ending, so the ending is
				// restarted from its first screen instead of the game.
				setEndingStart();
			}else{
				// 初ゲーム開始？続きから？
				if(gcPP.iOpeningState == 1){
					// State 1 here resets the saved state and the current experience to 0 before
					// the game screen is built, so that level starts over from an empty gauge.
					if(gcPP.iLastBattleState == 1){
						gcPP.setPPLastBattleState(0);
						gcPP.setPPExp(0);
					}
					setGameDisplay();
				}else{
					setOpeningDisplay();
				}
			}
			
			// Food is rebuilt only outside the ending. The loop reads the saved count for each of
			// the three food types and recreates that many objects, so the field looks as it did
			// when the app was closed.
			if(gcPP.iLastBattleState != 2){
				int iFoodNum = 0;
				//最後に強制終了したとき、PPに記録されていたフードを生成する
				for(int i=1; i<=3; i++){
					iFoodNum = gcPP.getPPFoodAppearNum(i);
					if(0 < iFoodNum){
						for(int j=0; j<iFoodNum; j++){
							// Food ids count up and wrap back to 1 at int.MaxValue, so every id
							// stays positive; setFoodEat later looks foods up by this id.
							if(iListFoodNum < int.MaxValue){
								iListFoodNum++;
							}else{
								iListFoodNum = 1;
							}
							MyMethod.addListLastFood(ref listFoodAppear, iListFoodNum, i, (strGameResPath + "Food/Food" + i));
							// The int overload of Random.Range excludes its upper bound, so x
							// falls in -248..247; y is a float between the bottom and top walls.
							float endX = UnityEngine.Random.Range(-248, 248);
							float endY = UnityEngine.Random.Range(goWallDown.transform.localPosition.y, goWallTop.transform.localPosition.y);
							MyMethod.setParrent(ref listFoodAppear, ref goPanel2, new Vector3(0.9f, 0.9f, 0.9f), new Vector3(endX, endY, DefaultDate.fDefaultZero), DefaultDate.strUnder);
						}
					}
				}
				// Offline catch-up: food that would have appeared since the last recorded spawn is
				// created now, unless the last spawn time is missing or empty or the level is
				// already iMaxLv.
				string strLastAppearTime = gcPP.getPPLastFoodAppearTime();
				if(strLastAppearTime != null && strLastAppearTime != DefaultDate.strEmpty && gcPP.iNowlv < iMaxLv){
					long lStart = System.Convert.ToInt64(strLastAppearTime);//最後に記録した時間を取得
					long lEnd = System.DateTime.Now.Ticks;//現在の時間を記録
					// DateTime ticks are 100-nanosecond units; the difference is divided by
					// DefaultDate.l10000000 to get elapsed whole seconds.
					long lElapsedSec = (lEnd - lStart) / DefaultDate.l10000000;//記録した時から現在の時の経過時間を計算
					// Example: with fFoodAppearTime at 30 and 95 seconds elapsed, 95 / 30 = 3.17
					// and the cast to int gives 3 foods.
					int iAppearNum =  (int)(lElapsedSec / fFoodAppearTime);//記録した時から現在の経過時間、経過時間の間に生成された個数を算出
					// Example of the cap: with iFoodMaxNum 20, 18 foods already listed and 5 owed,
					// 5 - ((18 + 5) - 20) = 2, so the field ends up exactly full; a negative
					// result is clamped to 0 below.
					if(iFoodMaxNum < iAppearNum + listFoodAppear.Count){//生成限界値を超えないように調整
						iAppearNum -= ((listFoodAppear.Count + iAppearNum) - iFoodMaxNum);
					}
					if(iAppearNum < 0){
						iAppearNum = 0;
					}
					// Each setAppearFood call stamps the current time as the last spawn time, so
					// only whole intervals are credited and the remainder of a partial interval
					// starts over from now.
					for(int i=0; i<iAppearNum; i++){
						setAppearFood();//経過時間の間に生成された個数のフードを生成
					}
				}
			}
			// Clears any enemy flag so food taps can again give experience and roll for an enemy.
			bEnemyAppearFlg = false;
		}
	}
	
	// アプリ非アクティブ→アプリに戻った時に呼ばれる
	void OnApplicationPause(bool isPause) {
		// Runs only on resume (isPause false), and only after Start has run, repeating Start's
		// offline catch-up with the time spent in the background.
		if(!isPause){
			if(bInitExec){//初回ゲーム開始意外は最新フードを反映
				bEnemyAppearFlg = false;
				// The component references are fetched again before use, so the catch-up never
				// reads gcApp or gcPP before they are set.
				gcApp = GetComponent<AppMng>();
				gcPP = GetComponent<PPMng>();
				if(gcPP.iLastBattleState != 2){
					int iFoodCnt = 0;
					string strLastAppearTime = gcPP.getPPLastFoodAppearTime();
					if(strLastAppearTime != null && strLastAppearTime != DefaultDate.strEmpty && gcPP.iNowlv < iMaxLv){
						long lStart = System.Convert.ToInt64(strLastAppearTime);
						long lEnd = System.DateTime.Now.Ticks;
						long lElapsedSec = (lEnd - lStart) / DefaultDate.l10000000;
						int iAppearNum =  (int)(lElapsedSec / fFoodAppearTime);
						if(iFoodMaxNum < iAppearNum + listFoodAppear.Count){
							iAppearNum -= ((listFoodAppear.Count + iAppearNum) - iFoodMaxNum);
						}
						if(iAppearNum < 0){
							iAppearNum = 0;
						}
						for(int i=0; i<iAppearNum; i++){
							setAppearFood();
						}
					}
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// While an item is active, the elapsed item time is saved every frame so a restart can
		// resume it, and food uses the faster item interval; once the time runs out setItemUseEnd
		// restores the normal state.
		if(bItemUseFlg){
			fItemUseTimer += Time.deltaTime;
			if(fItemUseTimer <= fItemUseTime){
				gcPP.setPPItemRestTime(fItemUseTimer);
				fFoodInterval = fFoodAppearTimeItem;
			}else{
				setItemUseEnd();
			}
		}else{
			fFoodInterval = fFoodAppearTime;
		}
		// Food spawns only after the opening has been seen, below the field limit and before the
		// final true-ending stage; otherwise the timer is held at zero so a full field does not
		// spawn at once when space frees up.
		if(gcPP.iOpeningState == 1 && listFoodAppear.Count < iFoodMaxNum && !blastSceneFlg){
			fFoodAppearTimer += Time.deltaTime;
			// When the interval elapses the timer restarts from zero, so any overshoot of that
			// frame is dropped.
			if(fFoodInterval <= fFoodAppearTimer){
				fFoodAppearTimer = DefaultDate.f0;
				setAppearFood();
			}
		}else{
			fFoodAppearTimer = DefaultDate.f0;
		}
	}
	
	/// <summary>
	/// Debug helper that calls gcApp.DebugSet and logs that everything was cleared.
	/// </summary>
	void dateReset(){
		gcApp.DebugSet();
		Debug.Log("All Clear!!!!!!!!");
	}
	
	#region DebugFunc
	/// <summary>
	/// Debug toggle for the experience of food type 1 (fArrFoodSpec[1,1]): the button label shows
	/// the value just set, and the button's own argument is swapped to the other value so the next
	/// tap flips it back.
	/// </summary>
	public void changeEXP(string[] sArry){
		float fExp = float.Parse(sArry[0]);
		fArrFoodSpec[1,1] = fExp;
		if(sArry[0] == "3"){
			goChangeExpLabel.GetComponent<BtnMng>().strArrArg[0] = "300";
			goChangeExpLabel.transform.FindChild(DefaultDate.strLabel).gameObject.GetComponent<UILabel>().text = "exp : 3";
		}else{
			goChangeExpLabel.GetComponent<BtnMng>().strArrArg[0] = "3";
			goChangeExpLabel.transform.FindChild(DefaultDate.strLabel).gameObject.GetComponent<UILabel>().text = "exp : 300";
		}
	}
	/// <summary>
	/// Debug toggle for the enemy roll chance used in addExp: enemy mode sets fEnemyAppear to
	/// DefaultDate.f0p500, the other mode sets it to DefaultDate.f0, and the label changes with it.
	/// </summary>
	public void changeEnemyMode(){
		if(bEnemyMode){
			bEnemyMode = false;
			goChangeEnemyModeLabel.transform.FindChild(DefaultDate.strLabel).gameObject.GetComponent<UILabel>().text = "EnemyMode";
			fEnemyAppear = DefaultDate.f0;
		}else{
			bEnemyMode = true;
			goChangeEnemyModeLabel.transform.FindChild(DefaultDate.strLabel).gameObject.GetComponent<UILabel>().text = "0Mode";
			fEnemyAppear = DefaultDate.f0p500;
		}
	}
	#endregion
	
	#region Ending
	/// <summary>
	/// エンディング再プレイ開始
	/// </summary>
	public void setEndingReplay(){
		// Rebuilds the ending screen for a replay: the banner is hidden, bEnding stops food
		// spawning, and the EndStart prefab and its first text are created so their child buttons
		// can be looked up.
		AdsManager.instance.ctrlShowBanner(1, false);
		bEnding = true;
		S_Ending.goObj = MyMethod.setInstantiate(strGameResPath + "Ending/EndStart");
		MyMethod.setParrent(ref S_Ending.goObj, ref goPanel5, Vector3.one, Vector3.zero, DefaultDate.strUnder);
		S_Ending.goObjYes = S_Ending.goObj.transform.FindChild("Yes").gameObject;
		S_Ending.goObjNo = S_Ending.goObj.transform.FindChild("No").gameObject;
		S_Ending.goObjNext = S_Ending.goObj.transform.FindChild("Next").gameObject;
		S_Ending.goObjReset = S_Ending.goObj.transform.FindChild("Reset").gameObject;
		S_Ending.goEndStartText = MyMethod.setInstantiate(strGameResPath + "Ending/EndStartText1");
		MyMethod.setParrent(ref S_Ending.goEndStartText, ref goPanel5, Vector3.one, Vector3.zero, DefaultDate.strUnder);
		goAllNoneActive.SetActive(true);
		// Both Start and End states of a route map to that route's type and are saved back as its
		// Start state, so a replay interrupted again resumes the same route.
		if(gcPP.strEndingState == "Start1" || gcPP.strEndingState == "End1"){
			iEndingType = 1;
			gcPP.setPPEndingState("Start1");
		}else if(gcPP.strEndingState == "Start2" || gcPP.strEndingState == "End2"){
			iEndingType = 2;
			gcPP.setPPEndingState("Start2");
		}
		if(iEndingType == 1){
			setBgm("BGM3");
		}else{
			setBgm("BGM2");
		}
		// In a replay the Yes/No choice and the intro text are not needed, so they are removed and
		// only Next stays; setEpilogue(1) then shows the first epilogue of the chosen route.
		S_Ending.goObjNo.GetComponent<TweenScale>().enabled = false;
		S_Ending.goObjYes.GetComponent<TweenScale>().enabled = false;
		if(S_Ending.goObjNo){
			Destroy(S_Ending.goObjNo);
			S_Ending.goObjNo = null;
		}
		if(S_Ending.goObjYes){
			Destroy(S_Ending.goObjYes);
			S_Ending.goObjYes = null;
		}
		if(S_Ending.goEndStartText){
			Destroy(S_Ending.goEndStartText);
			S_Ending.goEndStartText = null;
		}
		UnloadUnusedAssets();
		S_Ending.goObjNext.SetActive(true);
		// Input is released right after the first epilogue is built, since no fade is used on this
		// path.
		setEpilogue(DefaultDate.i1);
		goAllNoneActive.SetActive(false);
	}
	#endregion
	
	#region Sounds
	/// <summary>
	/// BGMを鳴らす.
	/// </summary>
	/// <param name='strBgmName'>
	/// ゲームデータフォルダに格納されている鳴らすBGM名.
	/// </param>
	public void setBgm(string strBgmName=""){
		// Replaces the BGM by destroying the previous AudioSource component and adding a fresh one
		// to the "BGM" object. When a source existed, an empty name just stops the music and
		// returns.
		if(asBgm){
			Destroy(asBgm);
			asBgm = null;
			UnloadUnusedAssets();
			if(strBgmName == string.Empty) return;
		}
		// The new source loops the clip loaded from Resources/Sounds/ with the given name at
		// volume DefaultDate.f0p450.
		goTmp = GameObject.Find("BGM");//bgmゲームオブジェクト取得
		asBgm = goTmp.AddComponent<AudioSource>();
		goTmp = null;
		asBgm.clip = Resources.Load("Sounds/" + strBgmName) as AudioClip;
		asBgm.loop = true;
		asBgm.volume = DefaultDate.f0p450;
		asBgm.Play();		
	}

	/// <summary>
	/// OneShotで効果音を鳴らす.
	/// </summary>
	/// <param name='strSEName'>
	/// ゲームデータフォルダに格納されている鳴らすSE名.
	/// </param>
	public void setOneShot(string strSEName){
		// Plays a sound effect on the "Sound" object. Finished sources are destroyed first, so
		// sources pile up only while effects overlap, then a new source is added for this clip.
		goTmp = GameObject.Find("Sound");//SEゲームオブジェクト取得
		AudioSource[] arrAudio;

		arrAudio = goTmp.GetComponents<AudioSource>();
		
		// Only sources that have stopped are removed, so effects still playing are not cut short.
		for(int i=0; i<arrAudio.Length; i++){
			if(!arrAudio[i].isPlaying){
				Destroy(arrAudio[i]);
				arrAudio[i] = null;
			}
		}
		Resources.UnloadUnusedAssets();
		
		// PlayOneShot is given the source's own clip, loaded from Resources/Sounds/ by name.
		asOneShot = goTmp.AddComponent<AudioSource>();
		goTmp = null;
		asOneShot.clip = Resources.Load("Sounds/" + strSEName) as AudioClip;
		asOneShot.PlayOneShot(asOneShot.clip);
	}
	#endregion

	#region gameFirstOpeningDisplay
	/// <summary>
	/// オープニング開始
	/// </summary>
	public void setOpeningDisplay(){
		// Opening screen: icon and banner ads are hidden, the header and popup panels are enabled,
		// and the shared background, the first opening image and a tap button are instantiated on
		// panel 5.
		AdsManager.instance.ctrlShowIcon(1, false);
		AdsManager.instance.ctrlShowBanner(1, false);
		goPanel3.SetActive(true);
		goPanel4.SetActive(true);
		setBgm("OP");
		goOPEDBg = MyMethod.setInstantiate(strCommonResPath + DefaultDate.strOPEDBg);
		MyMethod.setParrent(ref goOPEDBg, ref goPanel5, Vector3.one, Vector3.zero, DefaultDate.strUnder);
		// The first opening image is always "OP1"; later images are chosen by the tap button's
		// argument in scOpNext.
		setObjOpening("1");
		goOPTap = MyMethod.setInstantiate(strOpeningResPath + DefaultDate.strOPTap);
		MyMethod.setParrent(ref goOPTap, ref goPanel5, Vector3.one, new Vector3(0f, -438f, 0f), DefaultDate.strUnder);
		// The tap button's BtnMng and TweenScale are cached because scOpNext rewrites the button's
		// argument and resets its tween after every tap.
		bmOPTap = goOPTap.GetComponent<BtnMng>();
		twsOPTap = goOPTap.GetComponent<TweenScale>();
	}
	
	/// <summary>
	/// 次のオープニング画像を読み込みシーンを移動
	/// </summary>
	/// <param name='strNum'>
	/// 該当オープニング画像の名前生成に使う引数
	/// </param>
	public void setObjOpening(string strNum){//次のオープニング生成
		goOpening = MyMethod.setInstantiate(strOpeningResPath + "OP" + strNum);
		MyMethod.setParrent(ref goOpening, ref goPanel5, Vector3.one, Vector3.zero, DefaultDate.strUnder);
	}

	/// <summary>
	/// 画面タップ処理
	/// シーンが残り⇒次シーンへ移動
	/// シーンなし⇒ゲームスタート
	/// </summary>
	/// <param name='strArrArg'>
	/// 生成するオープニングシーンの番号
	/// </param>
	public void setOpNext(string[] strArrArg){//タップSE
		// Plays the tap button's sound and its pop tween, starts the fade, then hands the next
		// image number to scOpNext.
		goOPTap.GetComponent<AudioSource>().PlayOneShot(goOPTap.GetComponent<AudioSource>().clip);
		twsOPTap.ResetToBeginning();
		twsOPTap.Play();
		
		//フェードイン・アウト開始
		startFadeInOut();
		
		// The coroutine is started by name so the string argument can be passed through
		// StartCoroutine.
		StartCoroutine("scOpNext", strArrArg[0]);
	}
	/// <summary>
	/// Waits out the fade before swapping images, so the change happens while the overlay covers
	/// the screen.
	/// </summary>
	private IEnumerator scOpNext(string strNextNum){
		yield return new WaitForSeconds(DefaultDate.f1p100);
		Destroy(goOpening);
		goOpening = null;
		// When the requested number passes iOpeningNum the opening is over: its objects are
		// destroyed and the game starts. Example with iOpeningNum 3: a tap carrying "4" starts the
		// game, while "3" shows OP3.
		if(iOpeningNum < int.Parse(strNextNum) ){
			Destroy(goOPEDBg);
			Destroy(goOPTap);
			goOPEDBg = null;
			goOPTap = null;
			bmOPTap = null;
			twsOPTap = null;
			UnloadUnusedAssets();
			AdsManager.instance.ctrlShowBanner(1, true);
			setGameDisplay();
		}else{
			UnloadUnusedAssets();
			setObjOpening(strNextNum);
			// The tap button is re-armed with the following number, so each tap asks for one image
			// further than the last.
			bmOPTap.strArrArg[0] = (int.Parse(strNextNum) + 1).ToString();
			MyMethod.setLocalScale(ref goOPTap, Vector3.one);
			twsOPTap.enabled = false;
			twsOPTap.ResetToBeginning();
		}
	}
	#endregion

	#region GameDisplay
	/// <summary>
	/// ゲーム開始
	/// </summary>
	public void setGameDisplay(){
		// Builds the main game screen; the order matters because createChara and createBg read the
		// current level, and getNextLvExp and getPPExp must run before setExpGauge draws the
		// gauge.
		AdsManager.instance.ctrlShowIcon(1, true);
		setBgm("BGM1");
		// Saving the opening state here means later launches go straight to the game instead of
		// the opening.
		gcPP.setPPOpeningState();
		setCharaPosData();
		createBg();
		createChara();
		createTrump();
		setHeader();
		// The requirement for the next level is computed before the saved experience is loaded,
		// and setExpGauge uses both.
		getNextLvExp();
		gcPP.getPPExp();
		setExpGauge();
		setFoodSpec();
		fFoodInterval = fFoodAppearTime;
		setItemUseOnMidway();
		// First-play detection: level 1 with 0 experience and no saved type-1 food. Such a player
		// gets 10 foods at once, one item if they have none, and the Help popup.
		if(gcPP.iNowlv == 1 && gcPP.iNowExp == 0 && gcPP.getPPFoodAppearNum(1) <= 0){//1回目のみフード生成個数を増やして初期表示
			for(int i=0; i<10; i++){
				setAppearFood();
			}
			if(gcPP.iHaveItem == 0){
				gcPP.setPPHaveItem(DefaultDate.i1);
			}
			string[] sArry = {"Help"};
			openPopUp(sArry);
		}
	}
	
	/// <summary>
	/// アイテム使用中の再起動だった時の処理
	/// </summary>
	public void setItemUseOnMidway(){
		// The saved value is the elapsed item time that Update writes each frame, so a positive
		// value means a restart happened mid-effect; setItemUse is called with strZero so the
		// effect resumes without using another item.
		fItemUseTimer = gcPP.getPPItemRestTime();//アイテム使用中の再起動だったら残り時間を取得
		if(DefaultDate.f0 < fItemUseTimer){
			string[] sArry = {DefaultDate.strZero};
			setItemUse(sArry);
		}
	}
	
	/// <summary>
	/// 経験値ゲージ周り設定
	/// </summary>
	public void setExpGauge(){
		// Below the maximum level the label shows current/needed and the gauge fills in
		// proportion; at the maximum the gauge shows full, using the requirement on both sides of
		// the slash.
		if(gcPP.iNowlv + DefaultDate.i1 <= iMaxLv){
			S_Header.S_Status.uilExpText.text = gcPP.iNowExp + "/" + iNeedExpNextLv.ToString();
			// The cast to float avoids integer division. Example: 30 of 50 experience gives a fill
			// of 0.6.
			S_Header.S_Status.uisExp.fillAmount = (float)gcPP.iNowExp / iNeedExpNextLv;
		}else{
			S_Header.S_Status.uilExpText.text = iNeedExpNextLv.ToString() + "/" + iNeedExpNextLv.ToString();
			S_Header.S_Status.uisExp.fillAmount = DefaultDate.f1;
		}
	}
	#endregion
	#region header
	public void setHeader(){
		// The header is placed on panel 3 at y 395; its child objects are found by name and their
		// components are cached in the S_Header struct for later updates.
		S_Header.goObj = MyMethod.setInstantiate(strGameResPath + DefaultDate.strHeader);
		MyMethod.setParrent(ref S_Header.goObj, ref goPanel3, Vector3.one, new Vector3(0f, 395f, 0f), DefaultDate.strTop);
		S_Header.S_Item.goObj = S_Header.goObj.transform.FindChild(DefaultDate.strItem).gameObject;
		S_Header.S_Gallery.goObj = S_Header.goObj.transform.FindChild(DefaultDate.strGallery).gameObject;
		S_Header.S_Help.goObj = S_Header.goObj.transform.FindChild(DefaultDate.strHelp).gameObject;
		S_Header.S_Setting.goObj = S_Header.goObj.transform.FindChild(DefaultDate.strSetting).gameObject;
		S_Header.S_Status.goObj = S_Header.goObj.transform.FindChild(DefaultDate.strStatus).gameObject;
		// The struct fields are passed by ref, so the cached components are written into S_Header
		// itself and not into a copy.
		getHeaderBtnProperty(ref S_Header.S_Item);
		getHeaderBtnProperty(ref S_Header.S_Gallery);
		getHeaderBtnProperty(ref S_Header.S_Help);
		getHeaderBtnProperty(ref S_Header.S_Setting);
		getHeaderStatusProperty(ref S_Header.S_Status);
		setStatusLvImg();
		// Once bEndingEnd is set, the item button loses its collider and can no longer be tapped.
		if(bEndingEnd){
			//Endingを見終わっている=トロフィー獲得済み=アイテムボタン無効化
			S_Header.S_Item.goObj.GetComponent<BoxCollider>().enabled = false;
		}
	}
	/// <summary>
	/// Caches the button behaviour and the scale tween of one header button into the struct passed
	/// by ref.
	/// </summary>
	public void getHeaderBtnProperty(ref MyDataType.ObjHeaderBtn S_HBtn){
		S_HBtn.bmObj = S_HBtn.goObj.GetComponent<BtnMng>();
		S_HBtn.twsObj = S_HBtn.goObj.GetComponent<TweenScale>();
	}
	/// <summary>
	/// Looks up the experience bar, experience label, level sprite and money label under the status
	/// area, and fills the money label from gcPP right away.
	/// </summary>
	public void getHeaderStatusProperty(ref MyDataType.ObjHeaderStatus S_HStatus){
		S_HStatus.goExp = S_HStatus.goObj.transform.FindChild(DefaultDate.strExp).gameObject;
		S_HStatus.goExpText = S_HStatus.goObj.transform.FindChild(DefaultDate.strExpTxt).gameObject;
		S_HStatus.goLv = S_HStatus.goObj.transform.FindChild(DefaultDate.strLv).gameObject;
		S_HStatus.goMoneyText = S_HStatus.goObj.transform.FindChild(DefaultDate.strMoneyTxt).gameObject;
		S_HStatus.uisExp = S_HStatus.goExp.GetComponent<UISprite>();
		S_HStatus.uilExpText = S_HStatus.goExpText.GetComponent<UILabel>();
		S_HStatus.uisLv = S_HStatus.goLv.GetComponent<UISprite>();
		S_HStatus.uilMoneyText = S_HStatus.goMoneyText.GetComponent<UILabel>();
		S_HStatus.uilMoneyText.text = gcPP.iHaveMoney.ToString();
	}
	public void setStatusLvImg(){
		// The level sprite name uses a two-digit level, e.g. level 7 gives "levelnumber07".
		S_Header.S_Status.uisLv.spriteName = "levelnumber" + gcPP.iNowlv.ToString("00");
	}
	/// <summary>
	/// Saves the new money total first, then redraws the label from the saved value.
	/// </summary>
	public void updateHaveMoney(int iMoney){
		gcPP.setPPHaveMoney(iMoney);
		updateMoneytext();
	}
	public void updateMoneytext(){
		S_Header.S_Status.uilMoneyText.text = gcPP.iHaveMoney.ToString();
	}
	/// <summary>
	/// Plays the coin sound and refreshes the money label from the saved total.
	/// </summary>
	public void getCoinSound(){
		setOneShot("coin");
		updateMoneytext();
	}
	#endregion
	
	#region createGameObj
	/// <summary>
	/// Any previous background is destroyed first, then "Bg" plus the current level is loaded onto
	/// panel 1, so calling this after a level change swaps the scenery.
	/// </summary>
	public void createBg(){
		if(goBg){
			Destroy(goBg);
			goBg = null;
			UnloadUnusedAssets();
		}
		goBg = MyMethod.setInstantiate(strGameResPath + "Bg/Bg" + gcPP.iNowlv.ToString());
		MyMethod.setParrent(ref goBg, ref goPanel1, Vector3.one, Vector3.zero, DefaultDate.strUnder);
	}
	/// <summary>
	/// Rebuilds the character for the current level; the old object, its cached struct and gcChara
	/// are cleared first so nothing keeps pointing at the destroyed object.
	/// </summary>
	public void createChara(){
		if(S_ObjChara.goObj){
			Destroy(S_ObjChara.goObj);
			S_ObjChara.goObj = null;
			S_ObjChara = new MyDataType.ObjCharaType();
			gcChara = null;
			UnloadUnusedAssets();
		}
		// On the true route (iEndingType 2) the level is forced to 12 before the prefab name is
		// built, so that route always loads "Chara12".
		if(iEndingType == 2){
			gcPP.iNowlv = 12;
		}
		S_ObjChara.goObj = MyMethod.setInstantiate(strGameResPath + "Chara/Chara" + gcPP.iNowlv.ToString());
		MyMethod.setParrent(ref S_ObjChara.goObj, ref goPanel2, Vector3.one, Vector3.zero, DefaultDate.strUnder);
		gcChara = S_ObjChara.goObj.GetComponent<CharaCtrl>();
	}
	
	public void testDestroy(){
		Destroy(S_ObjChara.goObj);
		S_ObjChara.goObj = null;
		S_ObjChara = new MyDataType.ObjCharaType();
		UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Fills a character struct with the tweens, collider, sprite, sprite animation and child
	/// objects of its character prefab, found by child name.
	/// </summary>
	public void setCharaProperty(ref MyDataType.ObjCharaType S_ObjChara){
		S_ObjChara.CharaScript = S_ObjChara.goObj.GetComponent<CharaCtrl>();
		S_ObjChara.twpObj = S_ObjChara.goObj.GetComponent<TweenPosition>();
		S_ObjChara.goObjImgChara = S_ObjChara.goObj.transform.FindChild(DefaultDate.strImgChara).gameObject;
		S_ObjChara.bcObjImgChara = S_ObjChara.goObjImgChara.GetComponent<BoxCollider>();
		S_ObjChara.twpObjImgChara = S_ObjChara.goObjImgChara.GetComponent<TweenPosition>();
		S_ObjChara.uisObjImgChara = S_ObjChara.goObjImgChara.GetComponent<UISprite>();
		S_ObjChara.uisaObjImgChara = S_ObjChara.goObjImgChara.GetComponent<UISpriteAnimation>();
		S_ObjChara.goObjImgEat = S_ObjChara.goObj.transform.FindChild(DefaultDate.strImgEat).gameObject;
		S_ObjChara.goObjImgSerif = S_ObjChara.goObj.transform.FindChild(DefaultDate.strImgSerif).gameObject;
		S_ObjChara.uisObjImgSerif = S_ObjChara.goObjImgSerif.GetComponent<UISprite>();
	}
	public void createTrump(){
		
	}
	#endregion
	#region GenerateFood
	/// <summary>
	/// Sets the appear food.
	/// </summary>
	void setAppearFood(){
		// Spawns one food object, chosen at random by rarity; nothing spawns during an ending or
		// while the saved state says the app was left during the ending.
		if(bEnding){//エンディング中はフード生成しない
			return;
		}
		if(gcPP.iLastBattleState == 2){//エンディング中に応急処置でやめた場合はフードを生成しない
			return;
		}
		int NRate;//通常フードの生成確率
		int RRate;//レアフードの生成確率
		int SRRate;//超レアフードの生成確率
		// An active item swaps in its own rarity weights.
		if(bItemUseFlg){//アイテム効果発動中
			NRate = iFoodNRateItem;
			RRate = iFoodRRateItem;
			SRRate = iFoodSRRateItem;
		}else{
			NRate = iFoodNRate;
			RRate = iFoodRRate;
			SRRate = iFoodSRRate;
		}
		int SumFoodRate = NRate + RRate + SRRate;//生成確率の合計を算出
		// The int overload of Random.Range excludes the upper bound, so rFood runs from 1 to the
		// sum. Example with weights N 80, R 15, SR 5: 1–5 gives super rare, 6–20 rare, 21–100
		// normal.
		int rFood = UnityEngine.Random.Range(DefaultDate.i1, SumFoodRate + DefaultDate.i1);//1から合計生成値の間で乱数値を生成
		// Food ids count up and wrap back to 1 at int.MaxValue, so they stay positive.
		if(iListFoodNum < int.MaxValue){
			iListFoodNum++;
		}else{
			iListFoodNum = 1;
		}
		// The saved count for the chosen type is raised as well, which is what Start reads to
		// rebuild the field after a restart.
		if(rFood <= SRRate){//超レアフード
			MyMethod.addListLastFood(ref listFoodAppear, iListFoodNum, DefaultDate.i3, (strGameResPath + "Food/Food3"));//リストにフード情報を追加
			gcPP.setPPAddFoodAppearNum(DefaultDate.i3);
		}else if(rFood <= (SRRate + RRate)){//レアフード
			MyMethod.addListLastFood(ref listFoodAppear, iListFoodNum, DefaultDate.i2, (strGameResPath + "Food/Food2"));
			gcPP.setPPAddFoodAppearNum(DefaultDate.i2);
		}else{//通常フード
			MyMethod.addListLastFood(ref listFoodAppear, iListFoodNum, DefaultDate.i1, (strGameResPath + "Food/Food1"));
			gcPP.setPPAddFoodAppearNum(DefaultDate.i1);
		}
		float endX = UnityEngine.Random.Range(-248, 248);
		float endY = UnityEngine.Random.Range(goWallDown.transform.localPosition.y, goWallTop.transform.localPosition.y);
		MyMethod.setParrent(ref listFoodAppear, ref goPanel2, new Vector3(0.9f, 0.9f, 0.9f), new Vector3(endX, endY, DefaultDate.fDefaultZero), DefaultDate.strUnder);
		// The spawn time is saved in ticks as text; Start and OnApplicationPause compare it with
		// the current time to credit missed spawns.
		gcPP.setPPLastFoodAppearTime(System.DateTime.Now.Ticks.ToString());//フード生成時点の時間を記録
	}
	#endregion
	
	#region genCM
	/// <summary>
	/// 動画広告キャラクター表示判定
	/// アイドル2で2個経過で実行
	///	動画広告キャラクター一斉掃射チャンスを与えつつ少し焦らす
	/// </summary>
	public void screenCMChara(){
		// The ad character appears only when none is on screen, no level-up, ending, enemy or item
		// is active, a video is available and no ad countdown is running, and then only with
		// probability fPercentScreenCMChara.
		if(!bCMCharaScreen
		   && !bLvUp
		   && !bEnding
		   && !bEnemyAppearFlg
		   && !bItemUseFlg
		   && AdsManager.instance.chkShowVideo()
		   && !bCMCountTimeFlg
		   && ( UnityEngine.Random.value <= fPercentScreenCMChara )
		  ){
			// The flag blocks another ad character until the before-video popup's close path
			// clears it.
			bCMCharaScreen = true;
			goCMChara = MyMethod.setInstantiate(strGameResPath + "Food/Food4");
			float endX = UnityEngine.Random.Range(-248, 248);
			float endY = UnityEngine.Random.Range(goWallDown.transform.localPosition.y, goWallTop.transform.localPosition.y);
			MyMethod.setParrent(ref goCMChara, ref goPanel2, new Vector3(0.9f, 0.9f, 0.9f), new Vector3(endX, endY, DefaultDate.fDefaultZero), DefaultDate.strUnder);
		}
	}
	#endregion
	
	#region DigesterMigrationSystem
	/// <summary>
	/// フードタップ時に呼ばれ、タップしたフードの変態と移動を実行する
	/// </summary>
	/// <param name='strArrArg'>
	/// タップしたフードのuuid
	/// </param>
	public void setFoodEat(string[] strArrArg){
		// The tapped food is found by the id in strArrArg[0]: the tap particle is placed at its
		// position and the food is told that its tap has started.
		generateParticle(listFoodAppear[MyMethod.getFoodTargetNum(ref listFoodAppear, int.Parse(strArrArg[0]))].goObj);//フードからタップエフェクに渡すタップした座標を取得
		listFoodAppear[MyMethod.getFoodTargetNum(ref listFoodAppear, int.Parse(strArrArg[0]))].goObj.SendMessage(DefaultDate.strSetTapStart);
		// The character gets the same argument array, so it knows which food to move to.
		S_ObjChara.goObj.SendMessage(DefaultDate.strSetFoodEatMove, strArrArg);
	}
	#endregion

	#region TapParticle
	void generateParticle(GameObject obj)//objはフードオブジェクト
	{
		// A copy of goTapParticle is placed at the food's local position on panel 2.
		var particle = (GameObject)Instantiate(goTapParticle);
		MyMethod.setParrent(ref particle, ref goPanel2, Vector3.one, obj.transform.localPosition, string.Empty);
		particle.SetActive(true);
		// This is Particle auto destroy
		ParticleSystem ps = particle.GetComponent<ParticleSystem>();
		// Looped particle systems get the auto-stop and auto-destruct components, so the copy
		// stops and removes itself instead of playing forever.
		if (ps != null && ps.loop)
		{
			ps.gameObject.AddComponent<CFX_AutoStopLoopedEffect>();
			ps.gameObject.AddComponent<CFX_AutoDestructShuriken>();
		}
	}
	#endregion
	
	#region moneyCreate
	/// <summary>
	/// 硬貨オブジェクト受け渡し用一時的に取得
	/// </summary>
	/// <param name='iFoodType'>
	/// タップしたフードの種類
	/// </param>
	/// <param name='v3Pos'>
	/// 硬貨を生成する座標
	/// </param>
	public void createMoney(int iFoodType, Vector3 v3Pos){
		// The coin position is kept in a field that genCoin reads, so all coins of this burst
		// appear at the tapped food's spot.
		v3MoneyPos = v3Pos;
		string[] sarry = new string[DefaultDate.i2];
		// Food type sets the coin count: 1 gives 1 coin, 2 gives 3 and 3 gives 5, each with a
		// "0.1" interval; only these three types fill the array.
		switch (iFoodType){
		case 1 :
			sarry[0] = "1";
			sarry[1] = "0.1";
			break;
		case 2 :
			sarry[0] = "3";
			sarry[1] = "0.1";
			break;
		case 3 :
			sarry[0] = "5";
			sarry[1] = "0.1";
			break;
		}
		// Started by name so the string array reaches scCreateMoney.
		StartCoroutine("scCreateMoney", sarry);
	}
	/// <summary>
	/// 硬貨オブジェクト生成
	/// 指定個数をそれぞれ時間差で生成
	/// </summary>
	/// <param name='strArrArg'>
	/// 生成個数と生成間隔
	/// </param>
	IEnumerator scCreateMoney(string[] strArrArg){
		// The first coin appears right after the initial wait, and the remaining count minus one
		// follow, each after the given interval. Example: "5" and "0.1" give one coin, then four
		// more spaced by the interval.
		yield return new WaitForSeconds(DefaultDate.f0);
		int iMoneyNum = int.Parse(strArrArg[0]);
		float fInterval = float.Parse(strArrArg[1]);
		genCoin();
		// A count of 1 or less produces only the first coin.
		if(DefaultDate.i1 < iMoneyNum){
			for (int i=0; i<(iMoneyNum - DefaultDate.i1); i++){
				yield return new WaitForSeconds(fInterval);
				genCoin();
			}
		}
	}
	/// <summary>
	/// Creates one coin at half scale at v3MoneyPos on panel 2.
	/// </summary>
	public void genCoin(){
		goTmp = MyMethod.setInstantiate(strGameResPath + DefaultDate.strMoney);//硬貨生成
		MyMethod.setParrent(ref goTmp, ref goPanel2, new Vector3(0.5f, 0.5f, 0.5f), v3MoneyPos, DefaultDate.strUnder);
		goTmp = null;
	}
	#endregion
	
	#region levelUp
	/// <summary>
	/// 経験値を加算していってLvを上げる処理を行うか判定して実行
	/// </summary>
	/// <param name='iFoodType'>
	/// What type.
	/// </param>
	public void addExp(int iFoodType){
		// Experience is not given while an enemy sequence or a video-ad popup is active.
		if(bEnemyAppearFlg || bCMPopUp){
			return;
		}
		// Column 1 of fArrFoodSpec holds the experience of each food type; it is stored as float
		// and cut to int.
		int iExp = (int)fArrFoodSpec[iFoodType, 1];//獲得経験値を取得
		gcPP.setPPAddExp(iExp);//PPに経験値追加して記録
		setExpGauge();
		// Reaching or passing the requirement starts a level-up; input is blocked and bLvUp
		// suppresses the ad character until the result screen is closed.
		if(iNeedExpNextLv <= gcPP.iNowExp){//経験値が必要数を超えたか判定
			goAllNoneActive.SetActive(true);
			bLvUp = true;
			//Lvアップ演出前に開いてたウィンドウを閉じる
			closePopUp(new string[]{DefaultDate.strItem});
			closePopUp(new string[]{DefaultDate.strHelp});
			closePopUp(new string[]{DefaultDate.strGallery});
			closePopUp(new string[]{DefaultDate.strSetting});
			AdsManager.instance.ctrlShowIcon(1, false);
			//生成中のフードのタップを折り返させて停止状態からの固まり防止
			for(int i=0; i<listFoodEat.Count; i++){
				listFoodAppear[MyMethod.getFoodTargetNum(ref listFoodAppear, int.Parse(listFoodEat[i]))].goObj.SendMessage(DefaultDate.setTapReset);
			}
			listFoodEat = new List<string>();
			
			// At the level just below the maximum, outside the post-ending round, the level-up
			// turns into the ending: the character is posed and moved, then waitForEnemyAppear
			// leads to the "BlackScene" load.
			if(!bEndingEnd && gcPP.iNowlv == (iMaxLv - DefaultDate.i1)){//最終Lv前にフードを食べた場合、かつエンディング最終周回じゃない場合playerPrefsを保存してエンディングへ遷移
				bEnding = true;
				goLvUpBeforeBg = MyMethod.setInstantiate(strGameResPath + DefaultDate.strLvUpBeforeBg);
				MyMethod.setParrent(ref goLvUpBeforeBg, ref goPanel2, Vector3.one, Vector3.zero, DefaultDate.strUnder);
				S_ObjChara.twpObj.enabled = false;
				S_ObjChara.twpObjImgChara.enabled = false;
				S_ObjChara.uisaObjImgChara.enabled = false;
				S_ObjChara.bcObjImgChara.enabled = false;
				S_ObjChara.goObjImgEat.SetActive(false);
				S_ObjChara.goObjImgSerif.SetActive(false);
				S_ObjChara.uisObjImgChara.spriteName = "chara" + gcPP.iNowlv.ToString("00") + "_0";
				// Depth 20002 places the posing character above the other objects on the panel.
				S_ObjChara.uisObjImgChara.depth = 20002;
				goPanel3.SetActive(false);
				goPanel4.SetActive(false);
				// The tween runs from where the character stands to the level-up position stored
				// in arrS_CPDT for the current level; when fScalableDiffPos is positive its y is
				// shifted by that amount.
				S_ObjChara.twpObj.from = S_ObjChara.goObj.transform.localPosition;
				if(DefaultDate.f0 < MyNgui.Scalable.fScalableDiffPos){
					S_ObjChara.twpObj.to = new Vector3(arrS_CPDT[gcPP.iNowlv - 1].v3LvUpPos.x, arrS_CPDT[gcPP.iNowlv - 1].v3LvUpPos.y - MyNgui.Scalable.fScalableDiffPos, arrS_CPDT[gcPP.iNowlv - 1].v3LvUpPos.z);
				}else{
					S_ObjChara.twpObj.to = arrS_CPDT[gcPP.iNowlv - 1].v3LvUpPos;
				}
				MyMethod.setLocalRotate(ref S_ObjChara.goObjImgChara, Vector3.zero);
				S_ObjChara.twpObj.duration = DefaultDate.f1;
				S_ObjChara.twpObj.ResetToBeginning();
				S_ObjChara.twpObj.Play();
				// State 9 is saved before the scene change starts.
				gcPP.setPPLastBattleState(9);//移動中にタップして遷移した時用
				// The same flashing sequence used for enemies ends in the scene load.
				StartCoroutine("waitForEnemyAppear");
			}else{
				// Normal level-up: the level is raised and saved first, because the requirement,
				// the sprites and the prefab names below all read the new level.
				gcPP.setPPNowLv(gcPP.iNowlv + DefaultDate.i1);//一つ段階を促す
				setStatusLvImg();
				// Experience beyond the requirement carries over. Example: a requirement of 50 and
				// 60 earned leaves 10 as the new level's starting experience.
				int iCalculatedExp = gcPP.iNowExp - iNeedExpNextLv;
				//LvUP経験値繰り越し	例)必要経験値50の場合、60獲得でLvUPした場合繰り越しをしなければ10余分な値になる。
				//なのでその10を次Lvの初期値とする。
				gcPP.setPPExp(iCalculatedExp);
				getNextLvExp();
				setExpGauge();
				
				// The dark backdrop is only added outside the post-ending round.
				if(!bEndingEnd){
					goLvUpBeforeBg = MyMethod.setInstantiate(strGameResPath + DefaultDate.strLvUpBeforeBg);
					MyMethod.setParrent(ref goLvUpBeforeBg, ref goPanel2, Vector3.one, Vector3.zero, DefaultDate.strUnder);
				}
				goLvUpBeforeWhite = MyMethod.setInstantiate(strGameResPath + DefaultDate.strLvUpBeforeWhiteFade);
				MyMethod.setParrent(ref goLvUpBeforeWhite, ref goPanel2, Vector3.one, Vector3.zero, DefaultDate.strNone);
				// On the true route the level is forced to 12 before the evolved sprite is picked,
				// matching createChara.
				if(iEndingType == 2){
					gcPP.iNowlv = 12;
				}
				goLvUpEvoChara = MyMethod.setInstantiate(strGameResPath + "Chara/LvUp/LvUpEvoChara" + gcPP.iNowlv.ToString());
				MyMethod.setParrent(ref goLvUpEvoChara, ref goPanel2, Vector3.one, arrS_CPDT[gcPP.iNowlv - 1].v3LvUpPos, DefaultDate.strUnder);
				if(!bEndingEnd){
					S_ObjChara.twpObj.enabled = false;
					S_ObjChara.twpObjImgChara.enabled = false;
					S_ObjChara.uisaObjImgChara.enabled = false;
					S_ObjChara.bcObjImgChara.enabled = false;
					S_ObjChara.goObjImgEat.SetActive(false);
					S_ObjChara.goObjImgSerif.SetActive(false);
					// Since the level was already raised, the old sprite and position use iNowlv -
					// 1 for the name and iNowlv - 2 as the array index.
					S_ObjChara.uisObjImgChara.spriteName = "chara" + (gcPP.iNowlv - 1).ToString("00") + "_0";
					S_ObjChara.uisObjImgChara.depth = 20002;
					goPanel3.SetActive(false);
					goPanel4.SetActive(false);
					S_ObjChara.twpObj.from = S_ObjChara.goObj.transform.localPosition;
					if(DefaultDate.f0 < MyNgui.Scalable.fScalableDiffPos){
						S_ObjChara.twpObj.to = new Vector3(arrS_CPDT[gcPP.iNowlv - 2].v3LvUpPos.x, arrS_CPDT[gcPP.iNowlv - 2].v3LvUpPos.y + MyNgui.Scalable.fScalableDiffPos, arrS_CPDT[gcPP.iNowlv - 2].v3LvUpPos.z);
					}else{
						S_ObjChara.twpObj.to = arrS_CPDT[gcPP.iNowlv - 2].v3LvUpPos;
					}
					MyMethod.setLocalRotate(ref S_ObjChara.goObjImgChara, Vector3.zero);
					S_ObjChara.twpObj.duration = DefaultDate.f1;
					S_ObjChara.twpObj.ResetToBeginning();
					S_ObjChara.twpObj.Play();
				}else{
					// In the post-ending round the character is not moved to a pose first; the
					// flashing effect starts at once.
					setLvUpEffect();
				}
			}
		}else{
			//エネミー生成判定
			screenCMChara();
			// The ad character roll runs first; then the enemy roll is skipped while an enemy, ad
			// character, after-video popup, item, other popup or ad countdown is active.
			if(bEnemyAppearFlg || bCMCharaScreen || goMovieAdAfterPopUp != null || bItemUseFlg || bPopUpFlg || bCMCountTimeFlg){//Lvアップ演出成功後にエネミーが生成されてるのを回避
				return;
			}
			// Random.value is compared with fEnemyAppear, so that field is the chance of an enemy
			// per food eaten.
			if(UnityEngine.Random.value <= fEnemyAppear){
				bEnemyAppearFlg = true;
				S_ObjChara.goObjImgChara.GetComponent<UISpriteAnimation>().enabled = false;
				StartCoroutine("waitForEnemyAppear");
			}
		}
	}
	/// <summary>
	/// Plays the enemy sound and stops the character shortly before the clip ends, then flashes an
	/// opaque white overlay on panel 5 on and off before loading "BlackScene".
	/// </summary>
	IEnumerator waitForEnemyAppear(){
		asEnemyAppear.Play();
		// The wait is the clip length minus DefaultDate.f0p500, so the flashing starts before the
		// sound finishes.
		yield return new WaitForSeconds(asEnemyAppear.clip.length - DefaultDate.f0p500);
		S_ObjChara.goObj.GetComponent<CharaCtrl>().stopCharaCoroutine();
		goPopUpBgBlack = MyMethod.setInstantiate(strGameResPath + DefaultDate.strLvUpBeforeWhiteFade);
		MyMethod.setParrent(ref goPopUpBgBlack, ref goPanel5, Vector3.one, Vector3.zero, DefaultDate.strNone);
		goPopUpBgBlack.GetComponent<UISprite>().color = new Color32(DefaultDate.i255, DefaultDate.i255, DefaultDate.i255, DefaultDate.i255);
		AdsManager.instance.ctrlShowIcon(1, false);
		// The overlay is shown four times, with three hidden gaps between, all at the same short
		// step.
		goPopUpBgBlack.SetActive(true);
		yield return new WaitForSeconds(DefaultDate.f0p100);
		goPopUpBgBlack.SetActive(false);
		yield return new WaitForSeconds(DefaultDate.f0p100);
		goPopUpBgBlack.SetActive(true);
		yield return new WaitForSeconds(DefaultDate.f0p100);
		goPopUpBgBlack.SetActive(false);
		yield return new WaitForSeconds(DefaultDate.f0p100);
		goPopUpBgBlack.SetActive(true);
		yield return new WaitForSeconds(DefaultDate.f0p100);
		goPopUpBgBlack.SetActive(false);
		yield return new WaitForSeconds(DefaultDate.f0p100);
		goPopUpBgBlack.SetActive(true);
		// Loading a new scene ends this one, so nothing after this point runs in this object.
		Application.LoadLevel("BlackScene");
	}
	
	/// <summary>
	/// The flashing effect is skipped while an ending is running.
	/// </summary>
	public void setLvUpEffect(){
		if(bEnding){
			return;
		}
		StartCoroutine("scLvUpEffect");
	}
	/// <summary>
	/// Alternates the old and evolved character images, three slow swaps and then faster ones;
	/// scWhiteFade is started partway so the white fade overlaps the last flashes.
	/// </summary>
	IEnumerator scLvUpEffect(){
		yield return new WaitForSeconds(DefaultDate.f0);
		float fFlashSlowTime = DefaultDate.f0p400;
		float fFlashFastTime = DefaultDate.f0p100;
		float fFlashVeryFastTime = DefaultDate.f0p100;
		
		// Type 2 shows the evolved image and type 1 the old one, so the sequence ends on the old
		// one until the fade takes over.
		setlvUpCharaFlash(DefaultDate.i2);
		yield return new WaitForSeconds(fFlashSlowTime);
		setlvUpCharaFlash(DefaultDate.i1);
		yield return new WaitForSeconds(fFlashSlowTime);
		setlvUpCharaFlash(DefaultDate.i2);
		yield return new WaitForSeconds(fFlashSlowTime);
		setlvUpCharaFlash(DefaultDate.i1);
		yield return new WaitForSeconds(fFlashFastTime);
		setlvUpCharaFlash(DefaultDate.i2);
		yield return new WaitForSeconds(fFlashFastTime);
		setlvUpCharaFlash(DefaultDate.i1);
		yield return new WaitForSeconds(fFlashFastTime);
		setlvUpCharaFlash(DefaultDate.i2);
		yield return new WaitForSeconds(fFlashFastTime);
		setlvUpCharaFlash(DefaultDate.i1);
		yield return new WaitForSeconds(fFlashFastTime);
		setlvUpCharaFlash(DefaultDate.i2);
		yield return new WaitForSeconds(fFlashFastTime);
		setlvUpCharaFlash(DefaultDate.i1);
		// Started here rather than after the loop so the white fade builds while flashing
		// continues; scWhiteFade stops this coroutine once it has covered the screen.
		StartCoroutine("scWhiteFade");
		yield return new WaitForSeconds(fFlashFastTime);
		setlvUpCharaFlash(DefaultDate.i2);
		yield return new WaitForSeconds(fFlashFastTime);
		setlvUpCharaFlash(DefaultDate.i1);
		yield return new WaitForSeconds(fFlashFastTime);
		setlvUpCharaFlash(DefaultDate.i2);
		yield return new WaitForSeconds(fFlashFastTime);
		setlvUpCharaFlash(DefaultDate.i1);
	}
	/// <summary>
	/// Shows exactly one of the two character images: type 1 the old character, any other value the
	/// evolved one.
	/// </summary>
	public void setlvUpCharaFlash(int iType){
		if(iType == 1){
			S_ObjChara.goObjImgChara.SetActive(true);
			goLvUpEvoChara.SetActive(false);
		}else{
			S_ObjChara.goObjImgChara.SetActive(false);
			goLvUpEvoChara.SetActive(true);
		}
	}
	/// <summary>
	/// Fades to white, swaps everything for the new level behind it, then fades the second white
	/// layer out over the result screen.
	/// </summary>
	IEnumerator scWhiteFade(){
		yield return new WaitForSeconds(DefaultDate.f0p500);
		goLvUpBeforeWhite.GetComponent<TweenAlpha>().enabled = true;
		yield return new WaitForSeconds(DefaultDate.f1p100);
		// Flashing is stopped before its objects are destroyed, so no flash step touches a
		// destroyed object.
		StopCoroutine("scLvUpEffect");
		Destroy(goLvUpBeforeBg);
		goLvUpBeforeBg = null;
		Destroy(goLvUpEvoChara);
		goLvUpEvoChara = null;
		// createChara builds the character for the new level (or 12 on the true route) while the
		// screen is white.
		createChara();
		goLvUpBeforeWhite2 = MyMethod.setInstantiate(strGameResPath + DefaultDate.strLvUpBeforeWhiteFade);
		MyMethod.setParrent(ref goLvUpBeforeWhite2, ref goPanel4, Vector3.one, Vector3.zero, DefaultDate.strNone);
		// The second layer runs from alpha 1 to 0, revealing the new scene; it is set to its start
		// before it is shown.
		goLvUpBeforeWhite2.GetComponent<TweenAlpha>().from = DefaultDate.f1;
		goLvUpBeforeWhite2.GetComponent<TweenAlpha>().to = DefaultDate.f0;
		goLvUpBeforeWhite2.GetComponent<TweenAlpha>().ResetToBeginning();
		goLvUpBeforeWhite2.GetComponent<UISprite>().color = new Color32(DefaultDate.i255, DefaultDate.i255, DefaultDate.i255, DefaultDate.i255);
		goPanel4.SetActive(true);
		yield return new WaitForSeconds(DefaultDate.f0p200);
		createBg();
		goPanel3.SetActive(true);
		Destroy(goLvUpBeforeWhite);
		goLvUpBeforeWhite = null;
		UnloadUnusedAssets();
		goLvUpEvoChara = MyMethod.setInstantiate(strGameResPath + "Chara/LvUp/LvUpEvoChara" + gcPP.iNowlv.ToString());
		// At the maximum level the evolved image uses a fixed scale and position; other levels use
		// the stored level-up position.
		if(gcPP.iNowlv == iMaxLv){
			MyMethod.setParrent(ref goLvUpEvoChara, ref goPanel4, new Vector3(0.9f, 0.9f, 0.9f), new Vector3(7.1f, 8.56f, 0f), DefaultDate.strUnder);
		}else{
			MyMethod.setParrent(ref goLvUpEvoChara, ref goPanel4, Vector3.one, arrS_CPDT[gcPP.iNowlv - 1].v3LvUpPos, DefaultDate.strUnder);
		}
		goLvUpEvoChara.GetComponent<UISprite>().depth = DefaultDate.i5;
		goLvUpEvoChara.SetActive(true);
		goLvUpResult = MyMethod.setInstantiate(strGameResPath + DefaultDate.strLvUpResult);
		MyMethod.setParrent(ref goLvUpResult, ref goPanel4, Vector3.one, Vector3.zero, DefaultDate.strUnder);
		goLvUpResultGrow = goLvUpResult.transform.FindChild("GrowMongon").gameObject;
		goLvUpResultGrow.GetComponent<UISprite>().spriteName = "levelup_" + gcPP.iNowlv.ToString("00");
		goPowerUpLabel = goLvUpResult.transform.FindChild("PowerUpLabel").gameObject;
		// The "power up" label is shown only on reaching levels 3 and 7.
		if(gcPP.iNowlv == DefaultDate.i3 || gcPP.iNowlv == DefaultDate.i7){
			goPowerUpLabel.SetActive(true);
		}
		
		goLvUpBeforeWhite2.GetComponent<TweenAlpha>().Play();
		setOneShot(DefaultDate.strLevelUp);
		yield return new WaitForSeconds(DefaultDate.f1);
		
		// Input is released after the reveal; closeLvUpResult is left to the result screen.
		goAllNoneActive.SetActive(false);
	}
	/// <summary>
	/// Tears down the level-up result and returns the character to play, either eating the first
	/// queued food or moving on its own.
	/// </summary>
	public void closeLvUpResult(){
		Destroy(goLvUpEvoChara);
		goLvUpEvoChara = null;
		Destroy(goLvUpBeforeWhite2);
		goLvUpBeforeWhite2 = null;
		Destroy(goLvUpResultGrow);
		Destroy(goLvUpResult);
		goLvUpResultGrow = null;
		goLvUpResult = null;
		UnloadUnusedAssets();
		bLvUp = false;
		// In the post-ending round closing the result settles the character, marks the ending
		// state "End2" and adds the reset button on panel 3.
		if(bEndingEnd){
			gcChara.setCharaIdol();
			// The character's draw depth is computed from its y position relative to fYPosDepth
			// for this level, scaled by DefaultDate.fMinus1 and rounded.
			S_ObjChara.uisObjImgChara.depth = Mathf.RoundToInt((S_ObjChara.goObj.transform.localPosition.y - arrS_CPDT[gcPP.iNowlv - 1].fYPosDepth) * DefaultDate.fMinus1);//キャラクターのdepth値をポジションから算出して決定
			S_ObjChara.uisaObjImgChara.enabled = true;
			S_ObjChara.goObj.transform.localPosition = new Vector3(DefaultDate.f0, DefaultDate.f44p500, DefaultDate.f0);
			gcPP.setPPEndingState("End2");
			goTrueEndReset = MyMethod.setInstantiate(strGameResPath + DefaultDate.strReset);
			MyMethod.setParrent(ref goTrueEndReset, ref goPanel3, Vector3.one, new Vector3(0f, -351.9f, 0f), DefaultDate.strUnder);
		}
		// A non-empty first queue entry makes the character resume eating that food; otherwise it
		// leaves eating mode and starts moving on its own.
		if(0 < listFoodEat.Count && listFoodEat[0] != string.Empty && listFoodEat[0] != null){
			string[] sarry = {listFoodEat[0]};
			S_ObjChara.CharaScript.execFoodEatMove(sarry);
		}else{
			S_ObjChara.CharaScript.bEat = false;
			S_ObjChara.CharaScript.setCharaAutoMove();
		}
		AdsManager.instance.ctrlShowIcon(1, true);
		// Icons come back and an interstitial ad is requested with the value 9999f.
		AdsManager.instance.ctrlShowInters(true, 9999f);
	}
	#endregion
	
	#region admodMethodCall
	/// <summary>
	/// Opens the ad wall through AdsManager.
	/// </summary>
	public void wallOpen(){
		AdsManager.instance.ctrlShowWall();
	}
	public void wallOpen2(){
		AdsManager.instance.ctrlShowWall();
	}
	#endregion
	
	#region openPopUp
	/// <summary>
	/// ポップアップ表示
	/// </summary>
	public void openPopUp(string[] strArrArg){
		// Only the first argument, the popup name, is passed on.
		StartCoroutine("scOpenPopUp", strArrArg[0]);
	}
	/// <summary>
	/// Plays the header button's press tween with input blocked, waits for it, opens the popup,
	/// then resets the button to full scale. Only the four header names select a button.
	/// </summary>
	IEnumerator scOpenPopUp(string strPopUp){
		yield return new WaitForSeconds(DefaultDate.f0);
		MyDataType.ObjHeaderBtn S_HBtn = new MyDataType.ObjHeaderBtn();
		// Opening the gallery also requests an interstitial ad.
		switch(strPopUp){
		case DefaultDate.strItem:
			S_HBtn = S_Header.S_Item;
			break;
		case DefaultDate.strGallery:
			S_HBtn = S_Header.S_Gallery;
			//フルスクリーン広告インスタンス
			AdsManager.instance.ctrlShowInters(true, 9999f);
			break;
		case DefaultDate.strHelp:
			S_HBtn = S_Header.S_Help;
			break;
		case DefaultDate.strSetting:
			S_HBtn = S_Header.S_Setting;
			break;
		}
		S_HBtn.twsObj.ResetToBeginning();
		S_HBtn.twsObj.Play();
		// Input stays blocked while the tween plays, so a second tap cannot open a second popup.
		goAllNoneActive.SetActive(true);
		yield return new WaitForSeconds(DefaultDate.f0p500);
		AdsManager.instance.ctrlShowIcon(1, false);
		createPopUp(strPopUp);
		goAllNoneActive.SetActive(false);
		// The scale and tween are reset so the button is ready for the next press.
		S_HBtn.goObj.transform.localScale = Vector3.one;
		S_HBtn.twsObj.enabled = false;
		S_HBtn.twsObj.ResetToBeginning();
	}
	
	/// <summary>
	/// Every popup gets the shared dark background on panel 4, which closePopUp destroys.
	/// </summary>
	public void createPopUp(string strPopUp){
		goPopUpBgBlack = MyMethod.setInstantiate(strGameResPath + DefaultDate.strPopUpBgBlack);
		MyMethod.setParrent(ref goPopUpBgBlack, ref goPanel4, Vector3.one, Vector3.zero, DefaultDate.strNone);
		switch(strPopUp){
		case DefaultDate.strItem:
			ctrlPopUpItem(true);
			break;
		case DefaultDate.strGallery:
			ctrlPopUpGallery(true);
			break;
		case DefaultDate.strHelp:
			ctrlPopUpHelp(true);
			break;
		case DefaultDate.strSetting:
			ctrlPopUpSetting(true);
			break;
		}
	}
	
	/// <summary>
	/// Builds or tears down the item popup. Creation caches the popup's buttons, colliders, widgets
	/// and labels in S_ItemAndShop, then attaches an ItemShop component to panel 4 that works from
	/// them.
	/// </summary>
	public void ctrlPopUpItem(bool bCreate){
		if(bCreate){
			bPopUpFlg = true;
			//　ItemShopオブジェクト読み込み
			S_ItemAndShop.goObj = MyMethod.setInstantiate(strGameResPath + "Item&Shop");
			MyMethod.setParrent(ref S_ItemAndShop.goObj, ref goPanel4, Vector3.one, Vector3.zero, DefaultDate.strUnder);
			
			//　各Ｇｅｔ
			S_ItemAndShop.goCancel = S_ItemAndShop.goObj.transform.FindChild(DefaultDate.strCancel).gameObject;
			S_ItemAndShop.bmCancel = S_ItemAndShop.goCancel.GetComponent<BtnMng>();
			S_ItemAndShop.goItem = S_ItemAndShop.goObj.transform.FindChild(DefaultDate.strItem).gameObject;
			S_ItemAndShop.bmItem = S_ItemAndShop.goItem.GetComponent<BtnMng>();
			S_ItemAndShop.uisItem = S_ItemAndShop.goItem.GetComponent<UISprite>();
			S_ItemAndShop.bcItem = S_ItemAndShop.goItem.GetComponent<BoxCollider>();
			S_ItemAndShop.goItemBuy = S_ItemAndShop.goObj.transform.FindChild(DefaultDate.strItemBuy).gameObject;
			// The buy window inside this prefab is hidden.
			S_ItemAndShop.goItemBuy.SetActive(false);//もうすでに使ってから購入制にしたから購入ウィンドウはいらない
			S_ItemAndShop.goUse = S_ItemAndShop.goObj.transform.FindChild(DefaultDate.strUse).gameObject;
			S_ItemAndShop.bmUse = S_ItemAndShop.goUse.GetComponent<BtnMng>();
			S_ItemAndShop.bcUse = S_ItemAndShop.goUse.GetComponent<BoxCollider>();
			S_ItemAndShop.uiwUse = S_ItemAndShop.goUse.GetComponent<UIWidget>();
			goTmp = S_ItemAndShop.goUse.transform.FindChild(DefaultDate.strItemHave).gameObject;
			S_ItemAndShop.uiwUseItemHave = goTmp.GetComponent<UIWidget>();
			goTmp = S_ItemAndShop.goUse.transform.FindChild(DefaultDate.strHaveNumTxt).gameObject;
			S_ItemAndShop.uiwUseHaveNumTxt = goTmp.GetComponent<UIWidget>();
			S_ItemAndShop.uilUseHaveNumTxt = goTmp.GetComponent<UILabel>();
			S_ItemAndShop.goShop = S_ItemAndShop.goObj.transform.FindChild(DefaultDate.strShop).gameObject;
			S_ItemAndShop.uiwShop = S_ItemAndShop.goShop.GetComponent<UIWidget>();
			S_ItemAndShop.bcShop = S_ItemAndShop.goShop.GetComponent<BoxCollider>();
			S_ItemAndShop.bmShop = S_ItemAndShop.goShop.GetComponent<BtnMng>();
			S_ItemAndShop.goShopDetail = S_ItemAndShop.goShop.transform.FindChild(DefaultDate.strBtnDetail).gameObject;
			S_ItemAndShop.bmShopDetail = S_ItemAndShop.goShopDetail.GetComponent<BtnMng>();
			S_ItemAndShop.bcShopDetail = S_ItemAndShop.goShopDetail.GetComponent<BoxCollider>();
			S_ItemAndShop.uiwShopDetail = S_ItemAndShop.goShopDetail.GetComponent<UIWidget>();
			S_ItemAndShop.goShopBuy = S_ItemAndShop.goShop.transform.FindChild(DefaultDate.strShopBuy).gameObject;
			goTmp = S_ItemAndShop.goShopBuy.transform.FindChild(DefaultDate.strCancel).gameObject;
			S_ItemAndShop.bmShopBuyCancel = goTmp.GetComponent<BtnMng>();
			goTmp = S_ItemAndShop.goShopBuy.transform.FindChild(DefaultDate.strOk).gameObject;
			S_ItemAndShop.bmShopBuyOk = goTmp.GetComponent<BtnMng>();
			S_ItemAndShop.bcShopBuyOk = goTmp.GetComponent<BoxCollider>();
			S_ItemAndShop.uisShopBuyOk = goTmp.GetComponent<UISprite>();
			goTmp = S_ItemAndShop.goShopBuy.transform.FindChild(DefaultDate.strBuyNumTxt).gameObject;
			S_ItemAndShop.uilBuyNumTxt = goTmp.GetComponent<UILabel>();
			goTmp = S_ItemAndShop.goShopBuy.transform.FindChild(DefaultDate.strHaveMoneyTxt).gameObject;
			S_ItemAndShop.uilHaveMoneyTxt = goTmp.GetComponent<UILabel>();
			goTmp = S_ItemAndShop.goShopBuy.transform.FindChild(DefaultDate.strHaveItemTxt).gameObject;
			S_ItemAndShop.uilHaveItemTxt = goTmp.GetComponent<UILabel>();
			goTmp = S_ItemAndShop.goShopBuy.transform.FindChild(DefaultDate.strNumUp).gameObject;
			S_ItemAndShop.bmShopBuyNumUp = goTmp.GetComponent<BtnMng>();
			goTmp = S_ItemAndShop.goShopBuy.transform.FindChild(DefaultDate.strNumDown).gameObject;
			S_ItemAndShop.bmShopBuyNumDown = goTmp.GetComponent<BtnMng>();
			goTmp = null;
			
			//ItemShopスクリプトアタッチ
			goPanel4.AddComponent(typeof(ItemShop));
			//スクリプト取得
			gcItem = goPanel4.GetComponent<ItemShop>();
			// The popup opens on its "Use" tab.
			gcItem.ctrlPopUpItemTab(new string[]{"Use"});
			
		}else{
			// The gcItem check lets this run even when no item popup exists, for example from
			// addExp closing every popup before a level-up.
			bPopUpFlg = false;
			if(gcItem){//初回回避
				//ItemShop内配列初期化
				gcItem.releaseMemory();
				Destroy(gcItem);
				gcItem = null;
			}
			if(S_ItemAndShop.goObj){
				Destroy(S_ItemAndShop.goObj);
				S_ItemAndShop = new MyDataType.ObjPopUpItemAndShop();
			}
		}
	}
	
	/// <summary>
	/// Replaces the item popup with the purchase-complete window, or closes that window.
	/// </summary>
	public void ctrlItemBuyEnd(bool bCreate){
		if(bCreate){
			// The bought count is read before ctrlPopUpItem(false) destroys the label that holds
			// it.
			string strBuyNum = S_ItemAndShop.uilBuyNumTxt.text;
			ctrlPopUpItem(false);
			// ctrlPopUpItem(false) clears bPopUpFlg, so it is raised again for the new window.
			bPopUpFlg = true;
			UnloadUnusedAssets();
			//　ItemShopオブジェクト読み込み
			S_ItemBuyEnd.goObj = MyMethod.setInstantiate(strGameResPath + DefaultDate.strItemBuyEnd);
			MyMethod.setParrent(ref S_ItemBuyEnd.goObj, ref goPanel4, Vector3.one, Vector3.zero, DefaultDate.strUnder);
			goTmp = S_ItemBuyEnd.goObj.transform.FindChild(DefaultDate.strBuyNumTxt).gameObject;
			S_ItemBuyEnd.uilBuyNumTxt = goTmp.GetComponent<UILabel>();
			S_ItemBuyEnd.uilBuyNumTxt.text = strBuyNum;
			goTmp = null;
		}else{
			bPopUpFlg = false;
			if(gcItem){
				//ItemShop内配列初期化
				gcItem.releaseMemory();
				Destroy(gcItem);
				gcItem = null;
			}
			if(S_ItemBuyEnd.goObj){
				Destroy(S_ItemBuyEnd.goObj);
				S_ItemBuyEnd = new MyDataType.ObjPopUpItemBuyEnd();
			}
		}
	}
	/// <summary>
	/// Opens or closes the popup shown before a video ad; bBugChk makes any call that arrives while
	/// one is still running return at once.
	/// </summary>
	private void ctrlPopUpMovieAdBeforePopUp(string[] openType){
		if(bBugChk){
			return;
		}else{
			//アタッチ地点で呼ばれるのでボタンはすでに活性化しているためタップ数回こっきりの心配
			bBugChk = true;
		}
		goAllNoneActive.SetActive(true);
		// Opening stops the character, removes the ad character and raises the popup flags that
		// block experience and enemy rolls.
		if(openType[0] == DefaultDate.strOpen){
			gcChara.stopCharaCoroutine();//キャラクターの動きを止める
			//画面の動画広告キャラクター削除
			Destroy(goCMChara);
			goCMChara = null;
			UnloadUnusedAssets();
			bCMPopUp = true;
			bPopUpFlg = true;
			goMovieAdBeforePopUp = MyMethod.setInstantiate(strGameResPath + DefaultDate.strMovieAdBeforePopUp);
			bcYesCMPlayBtn = goMovieAdBeforePopUp.transform.FindChild(DefaultDate.strYes).gameObject.GetComponent<BoxCollider>();
			MyMethod.setParrent(ref goMovieAdBeforePopUp, ref goPanel4, Vector3.one, Vector3.zero, DefaultDate.strUnder);
			goPopUpBgBlack = MyMethod.setInstantiate(strGameResPath + DefaultDate.strPopUpBgBlack);
			MyMethod.setParrent(ref goPopUpBgBlack, ref goPanel4, Vector3.one, Vector3.zero, DefaultDate.strNone);
		}else{
			gcChara.startCharaCoroutine();//キャラクターの動きを復活
			// Closing clears bCMCharaScreen, which lets screenCMChara show a new ad character
			// later.
			bCMCharaScreen = false;//動画広告キャラクター非表示処理
			bPopUpFlg = false;
			bCMPopUp = false;
			Destroy(goMovieAdBeforePopUp);
			goMovieAdBeforePopUp = null;
			Destroy(goPopUpBgBlack);
			goPopUpBgBlack = null;
			UnloadUnusedAssets();
		}
		bBugChk = false;
		goAllNoneActive.SetActive(false);
	}
	/// <summary>
	/// Opens or closes the popup shown after a video reward; unlike the before-video popup it has
	/// no re-entry guard and its own black background.
	/// </summary>
	private void ctrlPopUpMovieAdAfterPopUp(string[] openType){
		if(openType[0] == DefaultDate.strOpen){
			bPopUpFlg = true;//タップ無効化
			bCMPopUp = true;
			goMovieAdAfterPopUp = MyMethod.setInstantiate(strGameResPath + DefaultDate.strMovieAdAfterPopUp);
			MyMethod.setParrent(ref goMovieAdAfterPopUp, ref goPanel4, Vector3.one, Vector3.zero, DefaultDate.strUnder);
			goPopUpBgBlack2 = MyMethod.setInstantiate(strGameResPath + DefaultDate.strPopUpBgBlack);
			MyMethod.setParrent(ref goPopUpBgBlack2, ref goPanel4, Vector3.one, Vector3.zero, DefaultDate.strNone);
		}else{
			gcChara.startCharaCoroutine();//キャラクターの動きを復活
			bPopUpFlg = false;
			bCMPopUp = false;
			Destroy(goMovieAdAfterPopUp);
			goMovieAdAfterPopUp = null;
			Destroy(goPopUpBgBlack2);
			goPopUpBgBlack2 = null;
			UnloadUnusedAssets();
		}
	}
	/// <summary>
	/// Resets everything that could be mid-tap before the video plays: the character goes idle, the
	/// eat queue and its counter are cleared, and every object tagged as food resets its tap.
	/// </summary>
	public void showMovieAD(){
		if(!bADShowFlg){
			bADShowFlg = true;
			gcChara.setCharaIdol();//並び状態をリセット
			listFoodEat = new List<string>();//タップ中状態リセット
			gcChara.iFoodListNum = 0;//呼吸待ち状態リセット
			//タップキャンセル処理
			GameObject[] arrFoodNum = GameObject.FindGameObjectsWithTag(DefaultDate.strFood);
			// Every object found with the food tag must carry a Food component.
			for(int i=0; i<arrFoodNum.Length; i++){
				arrFoodNum[i].GetComponent<Food>().setTapReset();
			}
			// The Yes button's collider is disabled and its reference dropped, so the same popup
			// cannot request a second video.
			bcYesCMPlayBtn.enabled = false;
			bcYesCMPlayBtn = null;
			AdsManager.instance.ctrlShowVideo(0);
			bADShowFlg = false;
		}
	}
	/// <summary>
	/// 動画広告からもらった時に呼ばれる処理
	/// </summary>
	public void movieRewardAdd(){
		Debug.Log ("movieRewardAdd Call OK");
		// Reward handler: the ad countdown flag is cleared, the before-video popup is closed if
		// still open, and the after-video popup is shown.
		bCMCountTimeFlg = false;
		// The before-popup is closed only when it exists, since the reward can come while it is
		// already gone.
		if(goMovieAdBeforePopUp != null){
			ctrlPopUpMovieAdBeforePopUp(new string[]{DefaultDate.strClose});
		}
		ctrlPopUpMovieAdAfterPopUp(new string[]{DefaultDate.strOpen});
		setOneShot("Coin2");
		// The reward is DefaultDate.i100 money added through gcPP, then the label is refreshed.
		gcPP.setPPAddMoneyPlus(DefaultDate.i100);
		updateMoneytext();
	}
	
	/// <summary>
	/// The gallery always opens on page 1.
	/// </summary>
	public void ctrlPopUpGallery(bool bCreate){
		if(bCreate){
			bPopUpFlg = true;
			S_Gallery.goObj = MyMethod.setInstantiate(strGameResPath + "Gallery/Gallery");
			MyMethod.setParrent(ref S_Gallery.goObj, ref goPanel4, Vector3.one, Vector3.zero, DefaultDate.strUnder);
			S_Gallery.goObjLeft = S_Gallery.goObj.transform.FindChild(DefaultDate.strLeft).gameObject;
			S_Gallery.goObjRight = S_Gallery.goObj.transform.FindChild(DefaultDate.strRight).gameObject;
			S_Gallery.goObjPageNum = S_Gallery.goObj.transform.FindChild(DefaultDate.strPageNum).gameObject;
			// The page number field is shared with setGalleryPageMove, which steps it up or down.
			iGalleryPageNum = DefaultDate.i1;
			setGalleryPageNum(iGalleryPageNum);
		}else{
			if(S_Gallery.goObj){
				bPopUpFlg = false;
				Destroy(S_Gallery.goObj);
				S_Gallery = new MyDataType.ObjPopUpGallery();
				Destroy(S_GalleryPage.goObj);
				S_GalleryPage = new MyDataType.ObjPopUpGalleryPage();
			}
			// The second check covers a page object that is still there after the gallery object
			// is gone.
			if(S_GalleryPage.goObj){//ギャラリー開いてからplayerPrefsにて1に戻される可能性がある為
				Destroy(S_GalleryPage.goObj);
				S_GalleryPage = new MyDataType.ObjPopUpGalleryPage();
			}
		}
	}
	
	/// <summary>
	/// The label shows "n / 3"; the left arrow is greyed and untappable on page 1, the right arrow
	/// on page 3, and both are active on page 2.
	/// </summary>
	public void setGalleryPageNum(int iPageNum){
		S_Gallery.goObjPageNum.GetComponent<UILabel>().text = iPageNum.ToString() + " / 3";
		// Only pages 1–3 change the arrows; the page contents are then rebuilt.
		switch(iPageNum){
		case 1:
			S_Gallery.goObjLeft.GetComponent<BoxCollider>().enabled = false;
			S_Gallery.goObjLeft.GetComponent<UISprite>().color = new Color32(DefaultDate.i140, DefaultDate.i140, DefaultDate.i140, DefaultDate.i255);
			S_Gallery.goObjRight.GetComponent<BoxCollider>().enabled = true;
			S_Gallery.goObjRight.GetComponent<UISprite>().color = new Color32(DefaultDate.i255, DefaultDate.i255, DefaultDate.i255, DefaultDate.i255);
			break;
		case 2:
			S_Gallery.goObjLeft.GetComponent<BoxCollider>().enabled = true;
			S_Gallery.goObjLeft.GetComponent<UISprite>().color = new Color32(DefaultDate.i255, DefaultDate.i255, DefaultDate.i255, DefaultDate.i255);
			S_Gallery.goObjRight.GetComponent<BoxCollider>().enabled = true;
			S_Gallery.goObjRight.GetComponent<UISprite>().color = new Color32(DefaultDate.i255, DefaultDate.i255, DefaultDate.i255, DefaultDate.i255);
			break;
		case 3:
			S_Gallery.goObjLeft.GetComponent<BoxCollider>().enabled = true;
			S_Gallery.goObjLeft.GetComponent<UISprite>().color = new Color32(DefaultDate.i255, DefaultDate.i255, DefaultDate.i255, DefaultDate.i255);
			S_Gallery.goObjRight.GetComponent<BoxCollider>().enabled = false;
			S_Gallery.goObjRight.GetComponent<UISprite>().color = new Color32(DefaultDate.i140, DefaultDate.i140, DefaultDate.i140, DefaultDate.i255);
			break;
		}
		setGalleryPageContents(iPageNum);
	}
	
	/// <summary>
	/// "1" moves forward and any other value moves back; there is no clamp here, the disabled
	/// arrows on the end pages stop the count from leaving 1–3.
	/// </summary>
	public void setGalleryPageMove(string[] strArrArg){
		if(strArrArg[0] == "1"){//次ページ送り
			iGalleryPageNum++;
		}else{//前ページ送り
			iGalleryPageNum--;
		}
		setGalleryPageNum(iGalleryPageNum);
	}
	/// <summary>
	/// Rebuilds one gallery page of four entries, unlocking each entry whose number is at most the
	/// current level.
	/// </summary>
	public void setGalleryPageContents(int iPageNum){
		if(S_GalleryPage.goObj){
			Destroy(S_GalleryPage.goObj);
			S_GalleryPage = new MyDataType.ObjPopUpGalleryPage();
			UnloadUnusedAssets();
		}
		S_GalleryPage.goObj = MyMethod.setInstantiate(strGameResPath + "Gallery/GalleryP" + iPageNum.ToString());
		MyMethod.setParrent(ref S_GalleryPage.goObj, ref goPanel4, Vector3.one, Vector3.zero, DefaultDate.strUnder);
		// iMod is the number of entries on earlier pages: 0, 4 or 8.
		int iMod = 0;
		switch(iPageNum){
		case 1 :
			iMod = 0;
			break;
		case 2 :
			iMod = 4;
			break;
		case 3 :
			iMod = 8;
			break;
		}
		// Example: on page 2 at level 6, entries 5 and 6 get their "diary05_1" and "diary06_1"
		// sprites and colliders, while 7 and 8 stay locked.
		bool bLvChk = false;
		for(int i=DefaultDate.i1; i<(DefaultDate.i4 + DefaultDate.i1); i++){
			if(iMod + i <= gcPP.iNowlv){
				bLvChk = true;
			}
			switch(i){
			case 1:
				S_GalleryPage.goObjDetail1 = S_GalleryPage.goObj.transform.FindChild("Detail" + (iMod + i).ToString()).gameObject;
				if(bLvChk){
					S_GalleryPage.goObjDetail1.GetComponent<UISprite>().spriteName = "diary" + (iMod + i).ToString("00") + "_1";
					S_GalleryPage.goObjDetail1.GetComponent<BoxCollider>().enabled = true;
				}
				break;
			case 2:
				S_GalleryPage.goObjDetail2 = S_GalleryPage.goObj.transform.FindChild("Detail" + (iMod + i).ToString()).gameObject;
				if(bLvChk){
					S_GalleryPage.goObjDetail2.GetComponent<UISprite>().spriteName = "diary" + (iMod + i).ToString("00") + "_1";
					S_GalleryPage.goObjDetail2.GetComponent<BoxCollider>().enabled = true;
				}
				break;
			case 3:
				S_GalleryPage.goObjDetail3 = S_GalleryPage.goObj.transform.FindChild("Detail" + (iMod + i).ToString()).gameObject;
				if(bLvChk){
					S_GalleryPage.goObjDetail3.GetComponent<UISprite>().spriteName = "diary" + (iMod + i).ToString("00") + "_1";
					S_GalleryPage.goObjDetail3.GetComponent<BoxCollider>().enabled = true;
				}
				break;
			case 4:
				S_GalleryPage.goObjDetail4 = S_GalleryPage.goObj.transform.FindChild("Detail" + (iMod + i).ToString()).gameObject;
				if(bLvChk){
					S_GalleryPage.goObjDetail4.GetComponent<UISprite>().spriteName = "diary" + (iMod + i).ToString("00") + "_1";
					S_GalleryPage.goObjDetail4.GetComponent<BoxCollider>().enabled = true;
				}
				break;
			}
			// The flag is cleared after each entry so an unlock does not carry over to the next
			// one.
			bLvChk = false;
		}
	}
	
	/// <summary>
	/// Shows one character's detail; the shared black background is raised to depth 99 so it covers
	/// the gallery page beneath the detail.
	/// </summary>
	public void setGalleryDetailChara(string[] strArrArg){
		// goPopUpBgBlack must exist here; it is the background created when the gallery popup was
		// opened.
		goPopUpBgBlack.GetComponent<UISprite>().depth = DefaultDate.i99;
		S_GalleryDetailBg.goObj = MyMethod.setInstantiate(strGameResPath + "Gallery/GalleryDetailBg");
		MyMethod.setParrent(ref S_GalleryDetailBg.goObj, ref goPanel4, Vector3.one, Vector3.zero, DefaultDate.strUnder);
		S_GalleryDetailBg.goClose = S_GalleryDetailBg.goObj.transform.FindChild(DefaultDate.strClose).gameObject;
		S_GalleryDetailBg.goVoice = S_GalleryDetailBg.goObj.transform.FindChild(DefaultDate.strVoice).gameObject;
		S_GalleryDetailBg.goVoice.GetComponent<BtnMng>().strArrArg = strArrArg;
		S_GalleryDetailChara.goObj = MyMethod.setInstantiate(strGameResPath + "Gallery/GalleryDetailChara" + strArrArg[0]);
		MyMethod.setParrent(ref S_GalleryDetailChara.goObj, ref goPanel4, Vector3.one, Vector3.zero, DefaultDate.strUnder);
		S_GalleryDetailChara.goChara = S_GalleryDetailChara.goObj.transform.FindChild("Chara").gameObject;
		S_GalleryDetailChara.goSerif = S_GalleryDetailChara.goObj.transform.FindChild(DefaultDate.strSerif).gameObject;
	}
	
	/// <summary>
	/// Closing stops any voice first and restores the character's animation, then sends the
	/// background back to depth -1000 and removes the detail objects.
	/// </summary>
	public void closeGalleryDetail(){
		if(asCharaVoice){
			StopCoroutine("scGalleryVoice");
			Destroy(asCharaVoice);
			asCharaVoice = null;
			UnloadUnusedAssets();
			S_GalleryDetailChara.goChara.GetComponent<UISpriteAnimation>().enabled = true;
			S_GalleryDetailChara.goSerif.SetActive(false);
		}
		// The background is only pushed back, not destroyed, because the gallery popup still uses
		// it.
		goPopUpBgBlack.GetComponent<UISprite>().depth = -DefaultDate.i1000;
		Destroy(S_GalleryDetailBg.goObj);
		S_GalleryDetailBg = new MyDataType.ObjPopUpGalleryDetailBg();
		Destroy(S_GalleryDetailChara.goObj);
		S_GalleryDetailChara = new MyDataType.ObjPopUpGalleryDetailChara();
		UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Works as a toggle: if a voice is playing it is stopped and the method returns; otherwise a
	/// random line is played.
	/// </summary>
	public void setGalleryVoice(string[] strArrArg){
		if(asCharaVoice){
			StopCoroutine("scGalleryVoice");
			Destroy(asCharaVoice);
			asCharaVoice = null;
			UnloadUnusedAssets();
			S_GalleryDetailChara.goChara.GetComponent<UISpriteAnimation>().enabled = true;
			S_GalleryDetailChara.goSerif.SetActive(false);
			return;
		}
		// A fresh AudioSource is added to the voice object for each line and destroyed when the
		// line ends.
		if(!asCharaVoice){
			goTmp =  GameObject.Find(DefaultDate.strCharaVoice);//音声ゲームオブジェクト取得
			goTmp.AddComponent<AudioSource>();
			asCharaVoice = goTmp.GetComponent<AudioSource>();
			goTmp = null;
		}
		S_GalleryDetailChara.goChara.GetComponent<UISpriteAnimation>().enabled = false;
		S_GalleryDetailChara.goChara.GetComponent<UISprite>().spriteName = "chara" + int.Parse(strArrArg[0]).ToString("00") + "_00";
		// The int overload of Random.Range excludes its upper bound, so iNum never equals
		// DefaultDate.i11.
		int iNum = UnityEngine.Random.Range(DefaultDate.i1, DefaultDate.i11);
		// The same iNum selects both the voice clip and the subtitle sprite, so the text matches
		// the line. Example: character "3" and iNum 5 load "Voice/Chara3/Chara03_serif05".
		asCharaVoice.clip = Resources.Load("Voice/Chara" + strArrArg[0] +"/Chara" + int.Parse(strArrArg[0]).ToString("00") + "_serif" + iNum.ToString("00")) as AudioClip;
		asCharaVoice.PlayOneShot (asCharaVoice.clip);
		S_GalleryDetailChara.goSerif.GetComponent<UISprite>().spriteName = "chara" + int.Parse(strArrArg[0]).ToString("00") + "_serif" + iNum.ToString("00");
		S_GalleryDetailChara.goSerif.SetActive(true);
		StartCoroutine("scGalleryVoice");
	}
	/// <summary>
	/// After the clip's length the source is removed, the animation and subtitle are restored, and
	/// the voice button is made tappable and full colour again.
	/// </summary>
	IEnumerator scGalleryVoice(){
		yield return new WaitForSeconds(asCharaVoice.clip.length);
		Destroy(asCharaVoice);
		asCharaVoice = null;
		UnloadUnusedAssets();
		S_GalleryDetailChara.goChara.GetComponent<UISpriteAnimation>().enabled = true;
		S_GalleryDetailChara.goSerif.SetActive(false);
		S_GalleryDetailBg.goVoice.GetComponent<BoxCollider>().enabled = true;
		S_GalleryDetailBg.goVoice.GetComponent<UISprite>().color = new Color32(DefaultDate.i255, DefaultDate.i255, DefaultDate.i255, DefaultDate.i255);
	}
	
	/// <summary>
	/// Creating adds a Help component to panel 4 that works on the cached S_Help objects; closing
	/// frees its memory and removes it together with the popup.
	/// </summary>
	public void ctrlPopUpHelp(bool bCreate){
		if(bCreate){
			bPopUpFlg = true;
			S_Help.goObj = MyMethod.setInstantiate(strGameResPath + DefaultDate.strHelp);
			MyMethod.setParrent(ref S_Help.goObj, ref goPanel4, Vector3.one, Vector3.zero, DefaultDate.strUnder);
			S_Help.goContents = S_Help.goObj.transform.FindChild(DefaultDate.strContents).gameObject;
			S_Help.uisContents = S_Help.goContents.GetComponent<UISprite>();
			S_Help.goNext = S_Help.goObj.transform.FindChild(DefaultDate.strNext).gameObject;
			S_Help.bmNext = S_Help.goNext.GetComponent<BtnMng>();
			S_Help.twsNext = S_Help.goNext.GetComponent<TweenScale>();
			//Helpスクリプトアタッチ
			goPanel4.AddComponent(typeof(Help));
			//スクリプト取得
			gcHelp = goPanel4.GetComponent<Help>();
		}else{
			if(gcHelp){
				bPopUpFlg = false;
				gcHelp.releaseMemory();
				Destroy(gcHelp);
				gcHelp = null;
				Destroy(S_Help.goObj);
				S_Help = new MyDataType.ObjPopUpHelp();
			}
		}
	}
	
	/// <summary>
	/// Builds the settings popup and sets the sound icon from the saved audio flag.
	/// </summary>
	public void ctrlPopUpSetting(bool bCreate){
		if(bCreate){
			bPopUpFlg = true;
			S_Setting.goObj = MyMethod.setInstantiate(strGameResPath + DefaultDate.strSetting);
			MyMethod.setParrent(ref S_Setting.goObj, ref goPanel4, Vector3.one, Vector3.zero, DefaultDate.strUnder);
			S_Setting.goObjSetting = S_Setting.goObj.transform.FindChild(DefaultDate.strSettingContents).gameObject;
			S_Setting.goObjSettingStaff = S_Setting.goObjSetting.transform.FindChild(DefaultDate.strStaff).gameObject;
			S_Setting.goObjSettingSound = S_Setting.goObjSetting.transform.FindChild(DefaultDate.strSoundOnOff).gameObject;
			S_Setting.goObjStaff = S_Setting.goObj.transform.FindChild(DefaultDate.strStaffContents).gameObject;
			S_Setting.goObjStaffBack = S_Setting.goObjStaff.transform.FindChild(DefaultDate.strBackBtn).gameObject;
			// 1 shows "sound_on" and any other value shows "sound_off", matching how Start sets
			// the volume.
			if(gcPP.iAudioSetting == 1){
				S_Setting.goObjSettingSound.GetComponent<UISprite>().spriteName = "sound_on";
			}else{
				S_Setting.goObjSettingSound.GetComponent<UISprite>().spriteName = "sound_off";
			}
			// After a review has been rewarded the review button is disabled and shown with its
			// done sprite.
			if(gcPP.iReview == 1){
				goTmp = S_Setting.goObjSetting.transform.FindChild(DefaultDate.strReview).gameObject.transform.FindChild(DefaultDate.strBtn).gameObject;
				goTmp.GetComponent<BoxCollider>().enabled = false;
				goTmp.GetComponent<UISprite>().spriteName = "button_review_2";
				goTmp = null;
			}
		}else{
			if(S_Setting.goObj){
				bPopUpFlg = false;
				Destroy(S_Setting.goObj);
				S_Setting = new MyDataType.ObjPopUpSetting();
			}
		}
	}
	
	/// <summary>
	/// Toggles between 1 (on, full volume) and 2 (off, muted), saving the choice and updating the
	/// icon.
	/// </summary>
	public void setAudio(){
		if(gcPP.iAudioSetting == 1){
			gcPP.setPPAudioSetting(2);
			AudioListener.volume = DefaultDate.f0;
			S_Setting.goObjSettingSound.GetComponent<UISprite>().spriteName = "sound_off";
		}else{
			gcPP.setPPAudioSetting(1);
			AudioListener.volume = DefaultDate.f1;
			S_Setting.goObjSettingSound.GetComponent<UISprite>().spriteName = "sound_on";
		}
	}
	
	/// <summary>
	/// Plays the staff button's tween, then scOpenGameStaff swaps the settings page for the staff
	/// page after the tween.
	/// </summary>
	public void openGameStaff(){
		S_Setting.goObjSettingStaff.GetComponent<TweenScale>().ResetToBeginning();
		S_Setting.goObjSettingStaff.GetComponent<TweenScale>().Play();
		StartCoroutine("scOpenGameStaff");
	}
	/// <summary>
	/// The tween is reset after the wait so the button is at rest when the settings page is shown
	/// again.
	/// </summary>
	IEnumerator scOpenGameStaff(){
		yield return new WaitForSeconds(DefaultDate.f0p500);
		S_Setting.goObjSettingStaff.GetComponent<TweenScale>().enabled = false;
		S_Setting.goObjSettingStaff.GetComponent<TweenScale>().ResetToBeginning();
		S_Setting.goObjSetting.SetActive(false);
		S_Setting.goObjStaff.SetActive(true);
	}
	/// <summary>
	/// Mirror of openGameStaff: the back button tweens, then the staff page is swapped back for the
	/// settings page.
	/// </summary>
	public void closeGameStaff(){
		S_Setting.goObjStaffBack.GetComponent<TweenScale>().ResetToBeginning();
		S_Setting.goObjStaffBack.GetComponent<TweenScale>().Play();
		StartCoroutine("scCloseGameStaff");
	}
	IEnumerator scCloseGameStaff(){
		yield return new WaitForSeconds(DefaultDate.f0p500);
		S_Setting.goObjStaffBack.GetComponent<TweenScale>().enabled = false;
		S_Setting.goObjStaffBack.GetComponent<TweenScale>().ResetToBeginning();
		S_Setting.goObjStaff.SetActive(false);
		S_Setting.goObjSetting.SetActive(true);
	}
	
	/// <summary>
	/// Closes the named popup, then always removes the shared dark background and brings the icon
	/// ads back.
	/// </summary>
	public void closePopUp(string[] strArrArg){
		switch(strArrArg[0]){
		case DefaultDate.strItem:
			ctrlPopUpItem(false);
			break;
		case DefaultDate.strGallery:
			ctrlPopUpGallery(false);
			break;
		case DefaultDate.strHelp:
			ctrlPopUpHelp(false);
			break;
		case DefaultDate.strSetting:
			ctrlPopUpSetting(false);
			break;
		case DefaultDate.strItemBuy:
			ctrlItemBuyEnd(false);
			break;
		}
		// The background is destroyed for every name, including the purchase-complete window.
		Destroy(goPopUpBgBlack);
		goPopUpBgBlack = null;
		UnloadUnusedAssets();
		AdsManager.instance.ctrlShowIcon(1, true);
	}
	#endregion
	
	#region ItemUseCtrl
	/// <summary>
	/// Starts the item effect: the item button is disabled and tinted, the fever BGM and background
	/// play, and Update takes over timing.
	/// </summary>
	public void setItemUse(string[] strArrArg){
		bItemUseFlg = true;
		S_Header.S_Item.goObj.GetComponent<BoxCollider>().enabled = false;
		S_Header.S_Item.goObj.GetComponent<UISprite>().color = new Color32(100, 100, 150, 255);
		setBgm("fever");
		goItemUseBg = MyMethod.setInstantiate(strGameResPath + DefaultDate.strItemUseBg);
		MyMethod.setParrent(ref goItemUseBg, ref goPanel1, Vector3.one, Vector3.zero, DefaultDate.strUnder);
		// strZero marks a resume from setItemUseOnMidway, which neither uses up an item nor closes
		// the popup.
		if(strArrArg[0] != DefaultDate.strZero){
			gcPP.setPPHaveItem(gcPP.iHaveItem - DefaultDate.i1);
			string[] sArry = {DefaultDate.strItem};
			closePopUp(sArry);
		}
	}
	/// <summary>
	/// Ends the item effect and puts back the normal BGM, spawn interval and item button; the saved
	/// item time is zeroed so a restart does not resume it.
	/// </summary>
	public void setItemUseEnd(){
		bItemUseFlg = false;
		gcPP.setPPItemRestTime(DefaultDate.f0);
		setBgm("BGM1");
		fItemUseTimer = DefaultDate.f0;
		fFoodInterval = fFoodAppearTime;
		Destroy(goItemUseBg);
		goItemUseBg = null;
		UnloadUnusedAssets();
		S_Header.S_Item.goObj.GetComponent<UISprite>().color = new Color32(DefaultDate.i255, DefaultDate.i255, DefaultDate.i255, DefaultDate.i255);
		S_Header.S_Item.goObj.GetComponent<BoxCollider>().enabled = true;
	}
	#endregion
	#region Ending
	/// <summary>
	/// Sets the end start.
	/// エンディングシーンの初期化
	/// エンディングシーンにて続き再開ボタンは生成されない
	/// </summary>
	public void setEndingStart(){
		// Starts the first ending screen: banner hidden, UI sound muted and a fade begun, with the
		// screen swap done in scEndingStart behind the fade.
		AdsManager.instance.ctrlShowBanner(1, false);
		asUIRoot.volume = DefaultDate.f0;
		startFadeInOut();//フェードイン・アウト開始
		StartCoroutine("scEndingStart");
	}
	/// <summary>
	/// Once the fade covers the screen the game objects are destroyed, the food list and the three
	/// saved food counts are cleared, and the EndStart screen is built.
	/// </summary>
	IEnumerator scEndingStart(){
		yield return new WaitForSeconds(DefaultDate.f1p100);
		Destroy(S_ObjChara.goObj);
		S_ObjChara = new MyDataType.ObjCharaType();
		Destroy(goBg);
		goBg = null;
		Destroy(goLvUpBeforeBg);
		goLvUpBeforeBg = null;
		goPanel3.SetActive(true);
		Destroy(S_Header.goObj);
		S_Header = new MyDataType.ObjHeaderType();
		goPanel3.SetActive(false);
		GameObject[] goArr = null;
		// The food objects are not destroyed one by one here; the list and the saved counts are
		// reset so no food is rebuilt on the next start.
		listFoodAppear = new List<MyDataType.ObjFoodType>();
		gcPP.setPPInitFoodAppearNum(DefaultDate.i1);
		gcPP.setPPInitFoodAppearNum(DefaultDate.i2);
		gcPP.setPPInitFoodAppearNum(DefaultDate.i3);
		UnloadUnusedAssets();
		S_Ending.goObj = MyMethod.setInstantiate(strGameResPath + "Ending/EndStart");
		MyMethod.setParrent(ref S_Ending.goObj, ref goPanel5, Vector3.one, Vector3.zero, DefaultDate.strUnder);
		S_Ending.goObjYes = S_Ending.goObj.transform.FindChild(DefaultDate.strYes).gameObject;
		S_Ending.goObjNo = S_Ending.goObj.transform.FindChild(DefaultDate.strNo).gameObject;
		S_Ending.goObjNext = S_Ending.goObj.transform.FindChild(DefaultDate.strNext).gameObject;
		S_Ending.goObjReset = S_Ending.goObj.transform.FindChild(DefaultDate.strReset).gameObject;
		S_Ending.goEndStartText = MyMethod.setInstantiate(strGameResPath + "Ending/EndStartText1");
		MyMethod.setParrent(ref S_Ending.goEndStartText, ref goPanel5, Vector3.one, Vector3.zero, DefaultDate.strUnder);
		// An empty name stops the current BGM, so the intro text plays without music.
		setBgm(string.Empty);
		yield return new WaitForSeconds(DefaultDate.f1p300);
		goAllNoneActive.SetActive(false);
	}
	/// <summary>
	/// Ctrls the ending yes no button.
	/// どちらのエンディングを開始するか選択
	/// </summary>
	/// <param name='strArrArg'>
	/// 生成するボタンのタイプ
	/// Yesならノーマルエンディング
	/// Noならトゥルーエンディングを開始できる。
	/// </param>
	public void ctrlEndingYesNoBtn(string[] strArrArg){
		// Yes picks route 1 and saves "Start1"; No picks route 2 and saves "Start2". Either way
		// the pressed button tweens and input is blocked.
		switch(strArrArg[0]){
		case DefaultDate.strYes :
			S_Ending.goObjYes.GetComponent<TweenScale>().ResetToBeginning();
			S_Ending.goObjYes.GetComponent<TweenScale>().Play();
			goAllNoneActive.SetActive(true);
			iEndingType = DefaultDate.i1;
			gcPP.setPPEndingState("Start1");
			break;
		case DefaultDate.strNo :
			S_Ending.goObjNo.GetComponent<TweenScale>().ResetToBeginning();
			S_Ending.goObjNo.GetComponent<TweenScale>().Play();
			goAllNoneActive.SetActive(true);
			iEndingType = DefaultDate.i2;
			gcPP.setPPEndingState("Start2");
			break;
		}
		// The Next button's argument is reset to "2" because scEnding shows epilogue 1 itself, so
		// the first Next tap must ask for number 2.
		S_Ending.goObjNext.GetComponent<BtnMng>().strArrArg = new string[]{"2"};
		startFadeInOut();//フェードイン・アウト開始
		AdsManager.instance.ctrlShowIcon(1, false);
		StartCoroutine("scEnding");
	}
	/// <summary>
	/// Replaces the intro text with its third page and leaves only Next visible.
	/// </summary>
	IEnumerator scTextNext(){
		yield return new WaitForSeconds(DefaultDate.f1p100);
		S_Ending.goObjNo.GetComponent<TweenScale>().enabled = false;
		S_Ending.goObjNo.GetComponent<TweenScale>().ResetToBeginning();
		S_Ending.goObjNo.transform.localScale = Vector3.one;
		Destroy(S_Ending.goEndStartText);
		S_Ending.goEndStartText = null;
		UnloadUnusedAssets();
		S_Ending.goEndStartText = MyMethod.setInstantiate(strGameResPath + "Ending/EndStartText3");
		MyMethod.setParrent(ref S_Ending.goEndStartText, ref goPanel5, Vector3.one, Vector3.zero, DefaultDate.strUnder);
		S_Ending.goObjYes.SetActive(false);
		S_Ending.goObjNo.SetActive(false);
		S_Ending.goObjNext.SetActive(true);
		S_Ending.goObjReset.SetActive(false);
		yield return new WaitForSeconds(DefaultDate.f1p300);
		goAllNoneActive.SetActive(false);
	}
	/// <summary>
	/// After the fade the route's BGM starts (BGM3 for route 1, otherwise BGM2), the choice buttons
	/// and intro text are removed, and epilogue 1 is built.
	/// </summary>
	IEnumerator scEnding(){
		yield return new WaitForSeconds(DefaultDate.f1p100);
		if(iEndingType == 1){
			setBgm("BGM3");
		}else{
			setBgm("BGM2");
		}
		if(S_Ending.goObjNo){
			Destroy(S_Ending.goObjNo);
			S_Ending.goObjNo = null;
		}
		if(S_Ending.goObjYes){
			Destroy(S_Ending.goObjYes);
			S_Ending.goObjYes = null;
		}
		if(S_Ending.goEndStartText){
			Destroy(S_Ending.goEndStartText);
			S_Ending.goEndStartText = null;
		}
		UnloadUnusedAssets();
		S_Ending.goObjNext.SetActive(true);
		setEpilogue(DefaultDate.i1);
		yield return new WaitForSeconds(DefaultDate.f1p300);
		goAllNoneActive.SetActive(false);
	}
	
	/// <summary>
	/// The number on the Next button is taken as the epilogue to show, and the button is re-armed
	/// with that number plus one. Example: "2" shows epilogue 2 and leaves "3" on the button.
	/// </summary>
	public void nextEpilogue(string[] strArrArg){
		S_Ending.goObjNext.GetComponent<TweenScale>().ResetToBeginning();
		S_Ending.goObjNext.GetComponent<TweenScale>().Play();
		goAllNoneActive.SetActive(true);
		S_Ending.goObjNext.GetComponent<BtnMng>().strArrArg = new string[]{(int.Parse(strArrArg[0]) + DefaultDate.i1).ToString()};//strArrArgの配列渡し値をインクリメントしてボタンに再設定
		startFadeInOut();//フェードイン・アウト開始
		StartCoroutine("scNextEpilogue", int.Parse(strArrArg[0]));
	}
	/// <summary>
	/// setEpilogue runs behind the fade; the Next button is checked before it is reset because the
	/// last bad-route step destroys it.
	/// </summary>
	IEnumerator scNextEpilogue(int iNum){
		yield return new WaitForSeconds(DefaultDate.f1p100);
		setEpilogue(iNum);
		if(S_Ending.goObjNext){
			S_Ending.goObjNext.GetComponent<TweenScale>().enabled = false;
			S_Ending.goObjNext.GetComponent<TweenScale>().ResetToBeginning();
			S_Ending.goObjNext.transform.localScale = Vector3.one;
		}
		yield return new WaitForSeconds(DefaultDate.f1p300);
		goAllNoneActive.SetActive(false);
	}
	/// <summary>
	/// Called by the Next button after the fourth true epilogue; bEndingEnd marks the round that
	/// follows the ending.
	/// </summary>
	public void setLastLvUp(){
		bEndNowFlg = true;
		goAllNoneActive.SetActive(true);
		bEndingEnd = true;
		S_Ending.goObjNext.GetComponent<TweenScale>().ResetToBeginning();
		S_Ending.goObjNext.GetComponent<TweenScale>().Play();
		StartCoroutine("scLastLvUp");
	}
	/// <summary>
	/// After the button tween and a fade, the ending screens are removed and the game scene is
	/// rebuilt at level 12 with the true-end title and the header.
	/// </summary>
	IEnumerator scLastLvUp(){//ラスト後処理
		yield return new WaitForSeconds(DefaultDate.f0p500);
		S_Ending.goObjNext.GetComponent<TweenScale>().enabled = false;
		S_Ending.goObjNext.GetComponent<TweenScale>().ResetToBeginning();
		S_Ending.goObjNext.transform.localScale = Vector3.one;
		startFadeInOut();//フェードイン・アウト開始
		yield return new WaitForSeconds(DefaultDate.f1p100);
		goAllNoneActive.SetActive(false);
		Destroy(S_Ending.goObj);
		S_Ending.goObj = null;
		Destroy(S_Ending.goEpilogue);
		S_Ending.goEpilogue = null;
		S_Ending = new MyDataType.ObjEnding();
		UnloadUnusedAssets();
		// createChara forces level 12 here, because iEndingType is still 2.
		createBg();
		createChara();
		goTrueEndTitle = MyMethod.setInstantiate(strGameResPath + DefaultDate.strTrueEndTitle);
		MyMethod.setParrent(ref goTrueEndTitle, ref goPanel2, Vector3.one, new Vector3(0f, 87f, 0f), DefaultDate.strUnder);
		AdsManager.instance.ctrlShowBanner(1, true);
		setHeader();
		//ゲーム再開
		bEnding = false;
		// From here on Update spawns no food.
		blastSceneFlg = true;
		goLvUpBeforeBg = MyMethod.setInstantiate(strGameResPath + DefaultDate.strLvUpBeforeBg);
		MyMethod.setParrent(ref goLvUpBeforeBg, ref goPanel2, Vector3.one, Vector3.zero, DefaultDate.strUnder);
		goLvUpBeforeBg.GetComponent<TweenAlpha>().enabled = false;
		goLvUpBeforeBg.GetComponent<UISprite>().color = new Color32(DefaultDate.i255, DefaultDate.i255, DefaultDate.i255, DefaultDate.i255);
		yield return new WaitForSeconds(DefaultDate.f0p500);
		S_ObjChara.twpObj.enabled = false;
		S_ObjChara.twpObjImgChara.enabled = false;
		S_ObjChara.uisaObjImgChara.enabled = false;
		S_ObjChara.bcObjImgChara.enabled = false;
		S_ObjChara.goObjImgEat.SetActive(false);
		S_ObjChara.goObjImgSerif.SetActive(false);
		S_ObjChara.uisObjImgChara.spriteName = "chara" + (gcPP.iNowlv - DefaultDate.i1).ToString("00") + "_0";
		S_ObjChara.uisObjImgChara.depth = 20002;
		goPanel3.SetActive(false);
		goPanel4.SetActive(false);
		S_ObjChara.twpObj.from = S_ObjChara.goObj.transform.localPosition;
		S_ObjChara.twpObj.to = arrS_CPDT[gcPP.iNowlv - DefaultDate.i1].v3LvUpPos;
		MyMethod.setLocalRotate(ref S_ObjChara.goObjImgChara, Vector3.zero);
		S_ObjChara.goObj.transform.localPosition = arrS_CPDT[gcPP.iNowlv - DefaultDate.i1].v3LvUpPos;
		yield return new WaitForSeconds(DefaultDate.f0p800);
		// The saved state goes back to 0 so a restart no longer resumes the ending.
		gcPP.setPPLastBattleState(DefaultDate.i0);//エンディング終了後
		setFoodSpec();
		// Feeds the character experience for food type 3; with bEndingEnd set, a level-up reached
		// here runs the flashing effect directly and its result closes into the "End2" state.
		addExp(3);
	}
	/// <summary>
	/// Sets the epilogue.
	/// トゥルーエンディングエピローグ1から4生成とクリア後のゲーム再開ボタン生成
	/// </summary>
	/// <param name='iNum'>
	/// 生成する番号
	/// </param>
	public void setEpilogue(int iNum){
		// Builds ending content by route and step.
		switch(iEndingType){
		// Route 0 is the intro before the choice: step 2 replaces the text with its second page,
		// and step 3 hides the text and shows Yes and No.
		case 0 :
			switch(iNum){
			case 2 :
				Destroy(S_Ending.goEndStartText);
				S_Ending.goEndStartText = null;
				S_Ending.goEndStartText = MyMethod.setInstantiate(strGameResPath + "Ending/EndStartText2");
				MyMethod.setParrent(ref S_Ending.goEndStartText, ref goPanel5, Vector3.one, Vector3.zero, DefaultDate.strUnder);
				break;
			case 3 :
				S_Ending.goEndStartText.transform.FindChild("text").gameObject.SetActive(false);
				S_Ending.goObjYes.SetActive(true);
				S_Ending.goObjNo.SetActive(true);
				S_Ending.goObjNext.SetActive(false);
				S_Ending.goObjReset.SetActive(false);
				break;
			}
			break;
		// Route 1 (bad ending) swaps epilogue prefabs at steps 1, 2 and 6, and only changes the
		// text sprite at steps 3, 4, 5 and 7.
		case 1 :
			switch(iNum){
			case 1 :
				Destroy(S_Ending.goEpilogue);
				S_Ending.goEpilogue = null;
				UnloadUnusedAssets();
				S_Ending.goEpilogue = MyMethod.setInstantiate(strGameResPath + "Ending/BadEpilogue2");
				MyMethod.setParrent(ref S_Ending.goEpilogue, ref goPanel5, Vector3.one, Vector3.zero, DefaultDate.strUnder);
				break;
			case 2 :
				Destroy(S_Ending.goEpilogue);
				S_Ending.goEpilogue = null;
				UnloadUnusedAssets();
				S_Ending.goEpilogue = MyMethod.setInstantiate(strGameResPath + "Ending/BadEpilogue3");
				MyMethod.setParrent(ref S_Ending.goEpilogue, ref goPanel5, Vector3.one, Vector3.zero, DefaultDate.strUnder);
				break;
			case 3 :
				S_Ending.goEpilogue.transform.FindChild(DefaultDate.strImgText).gameObject.GetComponent<UISprite>().spriteName = "EDBad03Text_2";
				break;
			case 4 :
				S_Ending.goEpilogue.transform.FindChild(DefaultDate.strImgText).gameObject.GetComponent<UISprite>().spriteName = "EDBad03Text_3";
				break;
			case 5 :
				S_Ending.goEpilogue.transform.FindChild(DefaultDate.strImgText).gameObject.GetComponent<UISprite>().spriteName = "EDBad03Text_4";
				break;
			case 6 :
				Destroy(S_Ending.goEpilogue);
				S_Ending.goEpilogue = null;
				UnloadUnusedAssets();
				S_Ending.goEpilogue = MyMethod.setInstantiate(strGameResPath + "Ending/BadEpilogue4");
				MyMethod.setParrent(ref S_Ending.goEpilogue, ref goPanel5, Vector3.one, Vector3.zero, DefaultDate.strUnder);
				break;
			case 7 :
				S_Ending.goEpilogue.transform.FindChild(DefaultDate.strImgText).gameObject.GetComponent<UISprite>().spriteName = DefaultDate.strBadEnd;
				// The last step saves "End1", blocks input, removes Next and shows Reset, which is
				// the only way on from here.
				gcPP.setPPEndingState("End1");
				goAllNoneActive.SetActive(true);
				Destroy(S_Ending.goObjNext);
				S_Ending.goObjNext = null;
				UnloadUnusedAssets();
				S_Ending.goObjReset.SetActive(true);
				break;
			}
			break;
		// Route 2 (true ending) loads "TrueEpilogue1" to "TrueEpilogue4"; steps 5 and above do
		// nothing.
		case 2 :
			switch(iNum){
			case 1 :
			case 2 :
			case 3 :
			case 4 :
				Destroy(S_Ending.goEpilogue);
				S_Ending.goEpilogue = null;
				UnloadUnusedAssets();
				S_Ending.goEpilogue = MyMethod.setInstantiate(strGameResPath + "Ending/TrueEpilogue" + iNum.ToString());
				MyMethod.setParrent(ref S_Ending.goEpilogue, ref goPanel5, Vector3.one, Vector3.zero, DefaultDate.strUnder);
				// At step 4 the Next button is re-wired to call setLastLvUp with no arguments.
				if(iNum == DefaultDate.i4){
					S_Ending.goObjNext.GetComponent<BtnMng>().strFuncName = DefaultDate.strSetLastLvUp;
					S_Ending.goObjNext.GetComponent<BtnMng>().strArrArg = new string[]{};
				}
				break;
			case 5 :
				break;
			default:
				break;
			}
			break;
		}
	}
	/// <summary>
	/// Releases input after a short wait.
	/// </summary>
	IEnumerator scBadEndTitle(){
		yield return new WaitForSeconds(DefaultDate.f1);
		goAllNoneActive.SetActive(false);
	}
	/// <summary>
	/// Two reset buttons exist: the one built by closeLvUpResult after "End2", and the one on the
	/// ending screen in every other state; the matching one is tweened before the confirm window
	/// opens.
	/// </summary>
	public void resetGameData(){
		goAllNoneActive.SetActive(true);
		if(gcPP.strEndingState == "End2"){
			goTrueEndReset.GetComponent<TweenScale>().ResetToBeginning();
			goTrueEndReset.GetComponent<TweenScale>().Play();
		}else{
			S_Ending.goObjReset.GetComponent<TweenScale>().ResetToBeginning();
			S_Ending.goObjReset.GetComponent<TweenScale>().Play();
		}
		StartCoroutine("scResetgameData");
	}
	/// <summary>
	/// The same state test picks which button to reset after the wait, then the confirm window with
	/// Yes and No is built on panel 5.
	/// </summary>
	IEnumerator scResetgameData(){
		yield return new WaitForSeconds(DefaultDate.f0p500);
		if(gcPP.strEndingState == "End2"){
			goTrueEndReset.GetComponent<TweenScale>().enabled = false;
			goTrueEndReset.GetComponent<TweenScale>().ResetToBeginning();
			goTrueEndReset.transform.localScale = Vector3.one;
		}else{
			S_Ending.goObjReset.GetComponent<TweenScale>().enabled = false;
			S_Ending.goObjReset.GetComponent<TweenScale>().ResetToBeginning();
			S_Ending.goObjReset.transform.localScale = Vector3.one;
		}
		S_Reset.goObj = MyMethod.setInstantiate(strGameResPath + DefaultDate.strResetWindow);
		MyMethod.setParrent(ref S_Reset.goObj, ref goPanel5, Vector3.one, Vector3.zero, DefaultDate.strUnder);
		S_Reset.goObjNo = S_Reset.goObj.transform.FindChild(DefaultDate.strNo).gameObject;
		S_Reset.goObjYes = S_Reset.goObj.transform.FindChild(DefaultDate.strYes).gameObject;
		goAllNoneActive.SetActive(false);
	}
	/// <summary>
	/// Plays the No tween, then closes the confirm window after the wait.
	/// </summary>
	public void closeResetGameData(){
		goAllNoneActive.SetActive(true);
		S_Reset.goObjNo.GetComponent<TweenScale>().ResetToBeginning();
		S_Reset.goObjNo.GetComponent<TweenScale>().Play();
		StartCoroutine("scCloseResetGameData");
	}
	IEnumerator scCloseResetGameData(){
		yield return new WaitForSeconds(DefaultDate.f0p500);
		execCloseResetGameWindow();
		goAllNoneActive.SetActive(false);
	}
	public void execCloseResetGameWindow(){
		Destroy(S_Reset.goObj);
		S_Reset.goObj = null;
		S_Reset = new MyDataType.ObjReset();
		UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Plays the Yes tween, then wipes progress in scExecResetGameData behind a fade.
	/// </summary>
	public void execResetGameData(){
		goAllNoneActive.SetActive(true);
		S_Reset.goObjYes.GetComponent<TweenScale>().ResetToBeginning();
		S_Reset.goObjYes.GetComponent<TweenScale>().Play();
		StartCoroutine("scExecResetGameData");
	}
	/// <summary>
	/// Resets the ending type and flags, removes every ending and game object, clears the food list
	/// and saved counts, and reloads the reset values before the opening starts again.
	/// </summary>
	IEnumerator scExecResetGameData(){
		yield return new WaitForSeconds(DefaultDate.f0p500);
		startFadeInOut();
		yield return new WaitForSeconds(DefaultDate.f1p100);
		bEndNowFlg = false;
		iEndingType = 0;
		goAllNoneActive.SetActive(false);
		execCloseResetGameWindow();
		Destroy(S_Ending.goObj);
		S_Ending.goObj = null;
		Destroy(S_Ending.goEpilogue);
		S_Ending.goEpilogue = null;
		S_Ending = new MyDataType.ObjEnding();
		// setPPResetGameData clears the saved data, and the get* calls below reload the cached
		// fields from it so setOpeningDisplay sees a fresh save.
		gcPP.setPPResetGameData();
		bEnding = false;
		bEndingEnd = false;
		blastSceneFlg = false;
		if(goBg){
			Destroy(goBg);
			goBg = null;
		}
		if(S_Header.goObj){
			Destroy(S_Header.goObj);
			S_Header = new MyDataType.ObjHeaderType();
		}
		if(S_ObjChara.goObj){
			Destroy(S_ObjChara.goObj);
			S_ObjChara = new MyDataType.ObjCharaType();
		}
		if(goTrueEndReset){
			Destroy(goTrueEndReset);
			goTrueEndReset = null;
		}
		if(goTrueEndTitle){
			Destroy(goTrueEndTitle);
			goTrueEndTitle = null;
		}
		listFoodAppear = new List<MyDataType.ObjFoodType>();
		gcPP.setPPInitFoodAppearNum(DefaultDate.i1);
		gcPP.setPPInitFoodAppearNum(DefaultDate.i2);
		gcPP.setPPInitFoodAppearNum(DefaultDate.i3);
		UnloadUnusedAssets();
		//アプリ内部初期状態に更新
		bEnding = false;
		bLvUp = false;
		// The level is written as 1 and read back, and the ending state is saved as empty, so the
		// next Start takes the first-play branch.
		gcPP.setPPNowLv(DefaultDate.i1);
		gcPP.getPPNowLv();
		gcPP.getPPOpeningState();
		gcPP.getPPHaveMoney();
		gcPP.getPPHaveItem();
		gcPP.setPPEndingState(string.Empty);
		gcPP.getPPEndingState();
		// The player goes back through the opening, which ends in setGameDisplay.
		setOpeningDisplay();
	}
	#endregion
	#region FadeInOut
	/// <summary>
	/// Starts the fade in out.
	/// シーン切り替え演出
	/// </summary>
	public void startFadeInOut(){
		// Creates the fade overlay on panel 5; each call adds its own overlay, and the tween's
		// finish callback removes it.
		goFadeInOut = MyMethod.setInstantiate(strCommonResPath + DefaultDate.strFadeInOut);
		MyMethod.setParrent(ref goFadeInOut, ref goPanel5, Vector3.one, Vector3.zero, DefaultDate.strNone);
		twaFadeInOut = goFadeInOut.GetComponent<TweenAlpha>();
		// The finish callback destroys the overlay, so each fade cleans up after itself. The overlay
		// (depth 1000, with its collider) takes the taps while it is up, so no second fade starts
		// over it.
		EventDelegate.Set(twaFadeInOut.onFinished, endFadeInOut);
	}
	/// <summary>
	/// Ends the fade in out.
	/// シーン切り替え演出コールバック
	/// </summary>
	public void endFadeInOut(){
		// The overlay and its tween reference are cleared, and unused assets are unloaded.
		Destroy(goFadeInOut);
		goFadeInOut = null;
		twaFadeInOut = null;
		UnloadUnusedAssets();
	}
	#endregion
	#region reviewRewardMethod
	/// <summary>
	/// Opens the store review page at gcApp.AndroidReviewUrl after giving the item.
	/// </summary>
	public void callReview(){
		// The item is given only while iReview is 0, and setPPReview then blocks it from being
		// given again.
		if(gcPP.iReview == DefaultDate.i0){
			gcPP.setPPHaveItem(gcPP.iHaveItem + DefaultDate.i1);//アイテム１個プレゼント
			gcPP.setPPReview();//アイテム獲得制限
			//Review画面呼び出し&リンク
			Application.OpenURL(gcApp.AndroidReviewUrl);
		}
	}
	#endregion
	#region 確認
	/// <summary>
	/// Destroys the background and all five panels, with everything under them, and clears the
	/// references.
	/// </summary>
	public void releaseMemory(){
		Destroy(goBg);
		goBg = null;
		Destroy(goPanel1);
		Destroy(goPanel2);
		Destroy(goPanel3);
		Destroy(goPanel4);
		Destroy(goPanel5);
		goPanel1 = null;
		goPanel2 = null;
		goPanel3 = null;
		goPanel4 = null;
		goPanel5 = null;
		UnloadUnusedAssets();
	}
	#endregion
}
