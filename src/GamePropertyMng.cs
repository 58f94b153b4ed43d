/*
 * Holds the game screen's inspector-tuned numbers and scene object references as public or
 * protected fields, and fills three lookup tables from them. getNextLvExp turns the current level
 * held by the PPMng reference into the experience needed for the next level, setFoodSpec builds a
 * small per-type float table, and setCharaPosData fills twelve per-form position records, taking
 * their vertical limits from the two wall objects. Fields marked HideInInspector are runtime state
 * that the Unity inspector does not show. No method here assigns gcPP, goWallTop or goWallDown, so
 * they must be set before getNextLvExp or setCharaPosData runs, or those calls throw a
 * NullReferenceException.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Hashtable = System.Collections.Hashtable;
using Guid = System.Guid;

using MyLibrary.MyDataType;

/// <summary>
/// A Unity component with no Awake, Start or Update of its own; its three table methods only run
/// when called.
/// </summary>
public class GamePropertyMng : MonoBehaviour {
  [HideInInspector]
  public GameObject goUIRoot;

  protected AppMng gcApp;
  /// <summary>
  /// getNextLvExp reads gcPP.iNowlv, so this reference must be set and the saved level loaded
  /// before the threshold is computed.
  /// </summary>
  protected PPMng gcPP;
  protected AdsManager gcAds;
  protected CharaCtrl gcChara;

  // ゲームタイトルで調整可能な関数のMAXレベル
  public int iMaxLv;

  // オープニングのストーリー数
  public int iOpeningNum;

  // 所持金MAX
  public int iHaveMaxMoney;

  // 食べ物アイテムMAXセット数
  public int iHaveMaxItem;

  // 食べ物アイテム1ドルだった時の値段(必ず自然数！！)
  public int iItemPrice;

  // 複数アイテム購入時の最低数
  public int iMaxItemBuyNum;

  // リレー人数MAX値
  public int iMaxHelpNum;

  // 共通リソースパス
  public string strCommonResPath;

  // オープニングリソースパス
  public string strOpeningResPath;

  // ゲーム画面リソースパス
  public string strGameResPath;

  // 敵出現確率
  public float fEnemyAppear;
  [HideInInspector]
  public bool bEnemyAppearFlg;

  // アイテム使用中かどうかのフラグ
  [HideInInspector]
  public bool bItemUseFlg;
  // アイテムの食べ物出現増加の継続時間
  public float fItemUseTime;
  // アイテムの食べ物出現増加の継続時間タイマー
  [HideInInspector]
  public float fItemUseTimer;

  // オブジェクトのパネル
  public GameObject goPanel1;
  public GameObject goPanel2;
  public GameObject goPanel3;
  public GameObject goPanel4;
  public GameObject goPanel5;

  protected GameObject goBg;
  protected GameObject goStage7Ef;
  protected GameObject goStage12Ef;
  protected GameObject goStageMoyaEf;
  protected GameObject goPowerUpLabel;
  /// <summary>
  /// setCharaPosData copies the local Y of goWallTop and goWallDown into every position record, so
  /// both must be assigned and placed before it is called.
  /// </summary>
  [HideInInspector]
  public GameObject goWallTop;
  [HideInInspector]
  public GameObject goWallDown;
  public GameObject goWallRight;
  protected GameObject goWallLeft;
  public GameObject goCoinParticle;
  public GameObject goTapParticle;
  public GameObject goAttackParticle;

  [HideInInspector]
  public bool bPopUpFlg;

  // 食べ物発生時間タイマー
  protected float fFoodAppearTimer;
  // 食べ物発生時間
  public float fFoodAppearTime;
  // 食べ物効果中です発生時間
  public float fFoodAppearTimeItem;
  // 食べ物が既に出現してたら関数を呼ばない時間
  [HideInInspector]
  public float fFoodInterval;

  [HideInInspector]
  public AudioSource asBgm;
  [HideInInspector]
  public AudioSource asOneShot;
  public AudioSource asEnemyAppear;

  [HideInInspector]
  public EnumCharaState E_CharaState;

  [HideInInspector]
  public ObjCharaType S_ObjChara;

  // レベルアップに必要な経験値数
  [HideInInspector]
  public int iNeedExpNextLv;

  // キャラ専用の鳴き声
  [HideInInspector]
  public AudioSource asCharaVoice;

  // レベルアップしたかどうか
  [HideInInspector]
  public bool bLvUp;

  // レベルアップ前背景
  [HideInInspector]
  public GameObject goLvUpBeforeBg;
  [HideInInspector]
  public GameObject goLvUpBeforeWhite;
  [HideInInspector]
  public GameObject goLvUpBeforeWhite2;

  // 進化後のキャラクター画像
  [HideInInspector]
  public GameObject goLvUpEvoChara;

  // レベルアップ演出リザルトパネル
  [HideInInspector]
  public GameObject goLvUpResult;

  // レベルアップ演出成長後画像パネル
  [HideInInspector]
  public GameObject goLvUpResultGrow;


  // 食べ物最大出現数
  public int iFoodMaxNum;
  // 現在の出現している食べ物数
  [HideInInspector]
  public int iListFoodNum;

  /// <summary>
  /// Null until setFoodSpec runs. It is 4 by 4, and rows 1 to 3 are filled so that a type number 1,
  /// 2 or 3 is also its row index; row 0 is left at the zeros of a new array.
  /// </summary>
  protected float[,] fArrFoodSpec;

  public int iFoodNRate;
  public int iFoodRRate;
  public int iFoodSRRate;

  // アイテム効果
  public int iFoodNRateItem;
  public int iFoodRRateItem;
  public int iFoodSRRateItem;

  // ごはんプレェドタップによる所持小金出現場所
  [HideInInspector]
  public Vector3 v3MoneyPos;



  // オープニングとエンディング(OPがEDか判定して使用)
  protected GameObject goOPEDBg;
  protected GameObject goOpening;

  protected GameObject goOPTap;
  protected BtnMng bmOPTap;
  protected TweenScale twsOPTap;

  /// <summary>
  /// Starts at 1, so page numbers are counted from 1, not 0.
  /// </summary>
  [HideInInspector]
  public int iGalleryPageNum = 1;


  // ヘッダー用
  protected ObjHeaderType S_Header;

  // ポップアップ

  // ヘルプ用
  [HideInInspector]
  public ObjPopUpHelp S_Help;

  // 図鑑(イラストメイン)用
  [HideInInspector]
  public ObjPopUpGallery S_Gallery;

  // 図鑑ページ詳細
  [HideInInspector]
  public ObjPopUpGalleryPage S_GalleryPage;

  // 図鑑背景詳細
  [HideInInspector]
  public ObjPopUpGalleryDetailBg S_GalleryDetailBg;

  // 図鑑キャラ詳細
  [HideInInspector]
  public ObjPopUpGalleryDetailChara S_GalleryDetailChara;

  // 食べ物効果アイテム＆食べ物屋用
  [HideInInspector]
  public ObjPopUpItemAndShop S_ItemAndShop;

  // 食べ物効果アイテム＆食べ物屋用購入完了画面
  [HideInInspector]
  public ObjPopUpItemBuyEnd S_ItemBuyEnd;

  // 設定用
  [HideInInspector]
  public ObjPopUpSetting S_Setting;

  // アイテム効果中です画像(非アクティブ用変数)
  [HideInInspector]
  public GameObject goItemUseBg;

  protected Help gcHelp;
  protected ItemShop gcItem;

  // CM用
  // CMを再生するYesボタン
  protected BoxCollider bcYesCMPlayBtn;

  // CMのキャラが表示される最低値
  public float fPercentScreenCMChara;

  // CMキャラ表示フラグ
  protected bool bCMCharaScreen;

  // CM再生画面確認ポップフラグ
  protected bool bCMPopUp;
  [HideInInspector]
  public bool bCMCountTimeFlg;
  /// <summary>
  /// Starts at 10 on every new instance; this class never changes it.
  /// </summary>
  protected float fCMCountTime = 10;

  // CMのキャラパネル
  protected GameObject goCMChara;

  // ムービー広告リワード再生前のポップアップ
  protected GameObject goMovieAdBeforePopUp;
  [HideInInspector]
  public GameObject goMovieAdAfterPopUp;

  // エンディングシーンが流れ終わったかどうか
  [HideInInspector]
  public bool bEndingEnd;

  // エンディング用データ
  [HideInInspector]
  public ObjEnding S_Ending;

  // リセットパネル
  [HideInInspector]
  public ObjReset S_Reset;

  // エンディング判定フラグ
  [HideInInspector]
  public bool bEnding;

  // エンディングの種類
  [HideInInspector]
  public int iEndingType;
  protected int iTrueEndNo = 4;
  protected int iBadEndNo = 6;

  // トゥルーエンドタイトル
  [HideInInspector]
  public GameObject goTrueEndTitle;
  // リセット画面移動ラベル
  [HideInInspector]
  public GameObject goTrueEndReset;

  // 親オブジェクト
  public GameObject goAllNoneActive;
  protected GameObject goFadeInOut;
  protected GameObject goPopUpBgBlack;
  protected GameObject goPopUpBgBlack2;
  protected TweenAlpha twaFadeInOut;

  // キャラ位置情報データ
  [HideInInspector]
  public CharaPosDataType[] arrS_CPDT = new CharaPosDataType[12];

  /// <summary>
  /// Both lists start empty rather than null, so callers can add to them or count them without a
  /// null check.
  /// </summary>
  [HideInInspector]
  public List<string> listFoodEat = new List<string>();
  [HideInInspector]
  public List<ObjFoodType> listFoodAppear = new List<ObjFoodType>();

  // Temp用
  protected GameObject goTmp;

  public GameObject goChangeExpLabel;
  public GameObject goChangeEnemyModeLabel;

  private float fCYPosDiff = -25f;


  /*-------------------------------
      * function : UnloadUnusedAssets
      * content : 使っていないリソースを解放
    -------------------------------*/
  protected void UnloadUnusedAssets() {
      // Unity runs this unload asynchronously; the returned operation is dropped, so the caller
      // does not wait for memory to be freed.
      Resources.UnloadUnusedAssets();
  }

  /*-------------------------------
      * function : getNextLvExp
      * content : 次のレベルに必要な経験値を設定
      * date : 2014/12/24 〜
    -------------------------------*/
  public void getNextLvExp() {

      // Switches on the level being reached, not the current one. For example iNowlv 1 selects
      // case 2 and sets 140, and iNowlv 11 selects case 12 and sets 4860. The result goes into
      // iNeedExpNextLv instead of being returned.
      switch( gcPP.iNowlv + 1 ) {
        case 2 :
          iNeedExpNextLv = 140;
          break;
        case 3 :
          iNeedExpNextLv = 320;
          break;
        case 4 :
          iNeedExpNextLv = 560;
          break;
        case 5 :
          iNeedExpNextLv = 860;
          break;
        case 6 :
          iNeedExpNextLv = 1220;
          break;
        case 7 :
          iNeedExpNextLv = 1640;
          break;
        case 8 :
          iNeedExpNextLv = 2140;
          break;
        case 9 :
          iNeedExpNextLv = 2680;
          break;
        case 10 :
          iNeedExpNextLv = 3300;
          break;
        case 11 :
          iNeedExpNextLv = 4020;
          break;
        case 12 :
          iNeedExpNextLv = 4860;
          break;
        // Covers every target level above 12 and any below 2, such as iNowlv 0. It repeats the
        // level 12 value, so the threshold stays at 4860 from level 11 onward.
        default :
          iNeedExpNextLv = 4860;
          break;
      }
  }

  /*-------------------------------
      * function : setFoodSpec
      * content : 食べ物出現確率を設定する関数
      * date : 2014/12/25 〜
    -------------------------------*/
  protected void setFoodSpec() {

      // 健康食品Ｎ(lifeNall)の設定
      fArrFoodSpec = new float[4,4]; // 最初の2つが行と列数，それ以下は格納したい値の数
      // Column 0 holds the type number itself so a row can be matched by type. Columns 1 to 3 hold
      // the spec values. Across the three rows only column 1 differs (3, 10, 15), while columns 2
      // and 3 are the same in each.
      fArrFoodSpec[1,0] = 1; // 中身はとりあえずタイプで照らし合わせるため、列0番目にタイプ
      fArrFoodSpec[1,1] = 3;
      fArrFoodSpec[1,2] = 180;
      fArrFoodSpec[1,3] = 1;

      // 健康食品Ｒ(lifeNrare)の設定
      fArrFoodSpec[2,0] = 2; // 中身はとりあえずタイプで照らし合わせるため、列0番目にタイプ
      fArrFoodSpec[2,1] = 10;
      fArrFoodSpec[2,2] = 180;
      fArrFoodSpec[2,3] = 1;

      // 健康食品ＳＲ(lifeNsrare)の設定
      fArrFoodSpec[3,0] = 3; // 中身はとりあえずタイプで照らし合わせるため、列0番目にタイプ
      fArrFoodSpec[3,1] = 15;
      fArrFoodSpec[3,2] = 180;
      fArrFoodSpec[3,3] = 1;
  }

  /*-------------------------------
      * function : setCharaPosData
      * content : はだにょの挙動のデータを設定する関数
      * date : 2014/12/24 〜
    -------------------------------*/
  public void setCharaPosData() {

      // Runs over all 12 slots and switches on i + 1, so each case label is the 1-based form
      // number while the array stays 0-based. For example slot 0 gets the case 1 values. The
      // default branch writes nothing, but the wall bounds after the switch are still set for
      // every slot.
      for ( int i = 0; i < 12; ++i ) {
        switch ( i + 1 ) {
          case 1 :
            // Every case sets an X range centred on 0, its minimum the negation of its maximum,
            // such as -234 to 234 here and -200 to 200 for form 4.
            arrS_CPDT[i].fXposMin = -234;
            arrS_CPDT[i].fXposMax = 234;
            arrS_CPDT[i].fXPosEatDiff = 109.59f;
            arrS_CPDT[i].fYPosEatDiff = 2.13f;
            arrS_CPDT[i].fXPosParticleDiff = -5;
            arrS_CPDT[i].fYPosParticleDiff = 65;
            arrS_CPDT[i].fYPosPivotDiff = -151f;
            // Each of the 12 cases sets fYPosDepth to 0 and v3LvUpPos to the zero vector, so
            // per-form data only differs in the X range and the eat, particle and pivot offsets.
            arrS_CPDT[i].fYPosDepth = 0;
            arrS_CPDT[i].v3LvUpPos = new Vector3(0,0,0);
            break;
          case 2 :
            arrS_CPDT[i].fXposMin = -230;
            arrS_CPDT[i].fXposMax = 230;
            arrS_CPDT[i].fXPosEatDiff = 109.7f;
            arrS_CPDT[i].fYPosEatDiff = 40;
            arrS_CPDT[i].fXPosParticleDiff = -8;
            arrS_CPDT[i].fYPosParticleDiff = 55;
            arrS_CPDT[i].fYPosPivotDiff = -146.1f;
            arrS_CPDT[i].fYPosDepth = 0;
            arrS_CPDT[i].v3LvUpPos = new Vector3(0,0,0);
            break;
          case 3 :
            arrS_CPDT[i].fXposMin = -230;
            arrS_CPDT[i].fXposMax = 230;
            arrS_CPDT[i].fXPosEatDiff = 109f;
            arrS_CPDT[i].fYPosEatDiff = 44.4f;
            arrS_CPDT[i].fXPosParticleDiff = -8;
            arrS_CPDT[i].fYPosParticleDiff = 42;
            arrS_CPDT[i].fYPosPivotDiff = -143;
            arrS_CPDT[i].fYPosDepth = 0;
            arrS_CPDT[i].v3LvUpPos = new Vector3(0,0,0);
            break;
          case 4 :
            arrS_CPDT[i].fXposMin = -200;
            arrS_CPDT[i].fXposMax = 200;
            arrS_CPDT[i].fXPosEatDiff = 129.98f;
            arrS_CPDT[i].fYPosEatDiff = 49f;
            arrS_CPDT[i].fXPosParticleDiff = -3.7f;
            arrS_CPDT[i].fYPosParticleDiff = 75.1f;
            arrS_CPDT[i].fYPosPivotDiff = -121.4f;
            arrS_CPDT[i].fYPosDepth = 0;
            arrS_CPDT[i].v3LvUpPos = new Vector3(0,0,0);
            break;
          case 5 :
            arrS_CPDT[i].fXposMin = -200;
            arrS_CPDT[i].fXposMax = 200;
            arrS_CPDT[i].fXPosEatDiff = 130.6f;
            arrS_CPDT[i].fYPosEatDiff = 12.57f;
            arrS_CPDT[i].fXPosParticleDiff = -3.7f;
            arrS_CPDT[i].fYPosParticleDiff = 48.7f;
            arrS_CPDT[i].fYPosPivotDiff = -190;
            arrS_CPDT[i].fYPosDepth = 0;
            arrS_CPDT[i].v3LvUpPos = new Vector3(0,0,0);
            break;
          case 6 :
            arrS_CPDT[i].fXposMin = -212;
            arrS_CPDT[i].fXposMax = 212;
            arrS_CPDT[i].fXPosEatDiff = 146.47f;
            arrS_CPDT[i].fYPosEatDiff = 24.2f;
            arrS_CPDT[i].fXPosParticleDiff = -30;
            arrS_CPDT[i].fYPosParticleDiff = -5;
            arrS_CPDT[i].fYPosPivotDiff = -127f;
            arrS_CPDT[i].fYPosDepth = 0;
            arrS_CPDT[i].v3LvUpPos = new Vector3(0,0,0);
            break;
          case 7 :
            arrS_CPDT[i].fXposMin = -200;
            arrS_CPDT[i].fXposMax = 200;
            arrS_CPDT[i].fXPosEatDiff = 73.3f;
            arrS_CPDT[i].fYPosEatDiff = 7.1f;
            arrS_CPDT[i].fXPosParticleDiff = -41;
            arrS_CPDT[i].fYPosParticleDiff = -52;
            arrS_CPDT[i].fYPosPivotDiff = -127.6f;
            arrS_CPDT[i].fYPosDepth = 0;
            arrS_CPDT[i].v3LvUpPos = new Vector3(0,0,0);
            break;
          case 8 :
            arrS_CPDT[i].fXposMin = -200;
            arrS_CPDT[i].fXposMax = 200;
            arrS_CPDT[i].fXPosEatDiff = 164.28f;
            arrS_CPDT[i].fYPosEatDiff = 50.5f;
            arrS_CPDT[i].fXPosParticleDiff = -56 ;
            arrS_CPDT[i].fYPosParticleDiff = -77;
            arrS_CPDT[i].fYPosPivotDiff = -81.5f;
            arrS_CPDT[i].fYPosDepth = 0;
            arrS_CPDT[i].v3LvUpPos = new Vector3(0,0,0);
            break;
          case 9 :
            arrS_CPDT[i].fXposMin = -200;
            arrS_CPDT[i].fXposMax = 200;
            arrS_CPDT[i].fXPosEatDiff = 76.1f;
            arrS_CPDT[i].fYPosEatDiff = 59;
            arrS_CPDT[i].fXPosParticleDiff = -15;
            arrS_CPDT[i].fYPosParticleDiff = 21.6f;
            arrS_CPDT[i].fYPosPivotDiff = -191;
            arrS_CPDT[i].fYPosDepth = 0;
            arrS_CPDT[i].v3LvUpPos = new Vector3(0,0,0);
            break;
          case 10 :
            arrS_CPDT[i].fXposMin = -197;
            arrS_CPDT[i].fXposMax = 197;
            arrS_CPDT[i].fXPosEatDiff = 168.35f;
            arrS_CPDT[i].fYPosEatDiff = 67.31f;
            arrS_CPDT[i].fXPosParticleDiff = -5 ;
            arrS_CPDT[i].fYPosParticleDiff = -14;
            arrS_CPDT[i].fYPosPivotDiff = -191f;
            arrS_CPDT[i].fYPosDepth = 0;
            arrS_CPDT[i].v3LvUpPos = new Vector3(0,0,0);
            break;
          case 11 :
            arrS_CPDT[i].fXposMin = -219;
            arrS_CPDT[i].fXposMax = 219;
            arrS_CPDT[i].fXPosEatDiff = 170.19f;
            arrS_CPDT[i].fYPosEatDiff = 43.7f;
            arrS_CPDT[i].fXPosParticleDiff = -5 ;
            arrS_CPDT[i].fYPosParticleDiff = -14;
            arrS_CPDT[i].fYPosPivotDiff = -232.6f;
            arrS_CPDT[i].fYPosDepth = 0;
            arrS_CPDT[i].v3LvUpPos = new Vector3(0,0,0);
            break;
          case 12 :
            arrS_CPDT[i].fXposMin = -206;
            arrS_CPDT[i].fXposMax = 206;
            arrS_CPDT[i].fXPosEatDiff = 100;
            arrS_CPDT[i].fYPosEatDiff = 0;
            arrS_CPDT[i].fXPosParticleDiff = -3.7f;
            arrS_CPDT[i].fYPosParticleDiff = 0;
            arrS_CPDT[i].fYPosPivotDiff = -232.6f;
            arrS_CPDT[i].fYPosDepth = 0;
            arrS_CPDT[i].v3LvUpPos = new Vector3(0,0,0);
            break;
          default :
            break;
        }

        // The Y range is not part of the per-form table. It comes from the walls' local positions
        // at the time of the call, so every form shares it, and moving a wall later has no effect
        // until this method runs again.
        arrS_CPDT[i].fYposMin = goWallDown.transform.localPosition.y;
        arrS_CPDT[i].fYposMax = goWallTop.transform.localPosition.y;
      }
  }
}
