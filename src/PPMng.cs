/*
 * Caches the game's saved progress in public fields and keeps those fields in step with Unity
 * PlayerPrefs. Each get method reads one key into its field, or returns the value directly, using
 * a default when the key is missing. Each set method writes the key, updates the field and calls
 * PlayerPrefs.Save. Awake and Start are empty, so nothing loads by itself: the money, experience
 * and level methods add to or compare against the cached field, and the matching get method must
 * run first or they work from the field's starting value. setPPResetGameData clears progress but
 * keeps money, items, audio and review, while deleteAllPP erases every key.
 */
using UnityEngine;

/// <summary>
/// A Unity component; every field is filled only by the methods below, apart from the starting
/// values on iNowlv, iAddMoney and strEndingState.
/// </summary>
public class PPMng : MonoBehaviour {

  private AppMng gcApp;

  // 音量設定
  public int iAudioSetting;
  /// <summary>
  /// Stays 0 until getPPReview reads a stored 1 or setPPReview sets it.
  /// </summary>
  public int iReview;

  /* Ｐ Ｐ */
  [HideInInspector]
  public int iOpeningState;

  /// <summary>
  /// Nothing here caps the item count; it holds whatever value was last passed to setPPHaveItem or
  /// read back from storage.
  /// </summary>
  [HideInInspector]
  public int iHaveItem;

  [HideInInspector]
  public int iHaveMoney;

  // 主人公のｐ
  [HideInInspector]
  public int iNowExp;

  // 最後のバトル状態
  [HideInInspector]
  public int iLastBattleState;

  // 現在の主人公のレベル
  [HideInInspector]
  public int iNowlv = 1;

  // 無料の時に1秒間に手に入れるお金
  [HideInInspector]
  public int iAddMoney = 2;

  // 現在のエンディングタイプ保存用
  [HideInInspector]
  public string strEndingState = string.Empty;

  /*--------------------------------
  	* function	: Awake
    * content		: 初めて呼ばれた時の処理
  	* date		: 2014/01/02 〜
  	--------------------------------*/
  void Awake() {

  }

  /*--------------------------------
  	* function	: Start
    * content		: 初回フレーム処理
  	* date		: 2014/01/02 〜
  	--------------------------------*/
  void Start() {
  }

  /*--------------------------------
    * function	: deleteAllPP
    * content		: 全PPを削除
    * date		: 2014/01/02 〜
    --------------------------------*/
  public void deleteAllPP() {

    // Removes every PlayerPrefs key, including Audio and Review, which setPPResetGameData keeps.
    // None of the cached fields change, so they keep their old values until the get methods run
    // again.
    Debug.Log("All Clear!!!!!!!");
    PlayerPrefs.DeleteAll();
    PlayerPrefs.Save();
  }

  /*--------------------------------
  	* function	: getPPLastBattleState
    * content		: 攻撃or食べ物出現
  	* date		: 2014/01/02 〜
  	--------------------------------*/
  public void getPPLastBattleState() {
    // No default is passed, so a missing key reads as 0, the same value the default branch of
    // setPPLastBattleState stores.
    iLastBattleState = PlayerPrefs.GetInt("LastBattleState");
  }

  /*--------------------------------
  	* function	: setPPLastBattleState
    * content		: 攻撃or食べ物出現
  	* date		: 2014/01/02 〜
  	--------------------------------*/
  public void setPPLastBattleState(int stateNo) {

    // Only 1, 2, 3 and 9 are kept as given. Any other number, such as 5 or -1, is stored and
    // cached as 0.
    switch ( stateNo ) {
      case 1 :
        PlayerPrefs.SetInt("LastBattleState", 1);
        iLastBattleState = 1;
        break;
      case 2 :
        PlayerPrefs.SetInt("LastBattleState", 2);
        iLastBattleState = 2;
        break;
      case 3 :
        PlayerPrefs.SetInt("LastBattleState", 3);
        iLastBattleState = 3;
        break;
      case 9 :
        PlayerPrefs.SetInt("LastBattleState", 9);
        iLastBattleState = 9;
        break;
      default :
        PlayerPrefs.SetInt("LastBattleState", 0);
        iLastBattleState = 0;
        break;
    }

    PlayerPrefs.Save();
  }

  /*--------------------------------
  	* function	: getPPNowLv
    * content		: 現在の主人公のレベル
  	* date		: 2014/01/02 〜
  	--------------------------------*/
  public void getPPNowLv() {
    // A missing key reads as 1, and the check below also lifts a stored 0 or negative value to 1,
    // so the level is always at least 1.
    iNowlv = PlayerPrefs.GetInt("NowLv", 1);

    if ( iNowlv <= 0 ) {
      iNowlv = 1;
    }
  }

  /*--------------------------------
  	* function	: setPPNowLv
    * content		: 現在の主人公のレベル
  	* date		: 2014/01/02 〜
  	--------------------------------*/
  public void setPPNowLv(int iLv) {

    // Only raises the level. With iNowlv 5, setPPNowLv(3) writes nothing, and an equal value is
    // skipped too. The comparison uses the cached field, so getPPNowLv should run first, or a
    // stored level could be overwritten by a lower one. setPPResetGameData is the only way shown
    // to put the level back to 1.
    if ( iNowlv < iLv ) {
      iNowlv = iLv;

      PlayerPrefs.SetInt("NowLv", iLv);
      PlayerPrefs.Save();
    }
  }

  /*--------------------------------
  	* function	: getPPOpeningState
    * content		: オープニングを見終わったかどうか
  	* date		: 2014/01/02 
  	--------------------------------*/
  public void getPPOpeningState() {
    // 0 when the key is missing. setPPOpeningState only ever writes 1, and the reset writes 0.
    iOpeningState = PlayerPrefs.GetInt("Opening", 0);
  }

  /*--------------------------------
  	* function	: setPPOpeningState
    * content		: オープニングを見終わったかどうか
  	* date		: 2014/01/02
  	--------------------------------*/
  public void setPPOpeningState() {
    PlayerPrefs.SetInt("Opening", 1);
    iOpeningState = 1;
    PlayerPrefs.Save();
  }


  /*--------------------------------
    * function	: getPPHaveItem
    * content		: アイテムを何個買ったか
    * date		: 2014/01/02
    --------------------------------*/
  public void getPPHaveItem() {
    iHaveItem = PlayerPrefs.GetInt("Item", 0);
  }

  /*--------------------------------
    * function	: setPPHaveItem
    * content		: アイテムを何個買ったか
    * date		: 2014/01/02
    --------------------------------*/
  public void setPPHaveItem( int iItem ) {

    PlayerPrefs.SetInt("Item", iItem);
    iHaveItem = iItem;
    PlayerPrefs.Save();
  }

  /*--------------------------------
    * function	: getPPHaveMoney
    * content		: 所持金
    * date		: 2014/01/02
    --------------------------------*/
  public void getPPHaveMoney() {
    // 0 when the key is missing. The setters below overwrite the stored total with one computed
    // from this cached field.
    iHaveMoney = PlayerPrefs.GetInt("Money", 0);
  }

  /*--------------------------------
    * function	: setPPHaveMoney
    * content		: 所持金
    * date		: 2014/01/02
    --------------------------------*/
  public void setPPHaveMoney( int iMoney ) {

    PlayerPrefs.SetInt("Money", iMoney);
    iHaveMoney = iMoney;
    PlayerPrefs.Save();
  }

  /*--------------------------------
    * function	: setPPAddMoney
    * content		: 所持金加算
    * date		: 2014/01/02
    --------------------------------*/
  public void setPPAddMoney() {

    // Adds iAddMoney, which is 2 unless changed, to the cached total. For example 100 becomes 102.
    // No upper limit is applied here.
    PlayerPrefs.SetInt("Money", iHaveMoney + iAddMoney);
    iHaveMoney += iAddMoney;
    PlayerPrefs.Save();
  }

  /*--------------------------------
    * function	: setPPAddMoneyPlus
    * content		: 所持金加算
    * date		: 2014/01/02
    --------------------------------*/
  public void setPPAddMoneyPlus( int iPlus ) {

    // Works like setPPAddMoney but with a caller-given amount, also built from the cached total.
    PlayerPrefs.SetInt("Money", iHaveMoney + iPlus);
    iHaveMoney += iPlus;
    PlayerPrefs.Save();
  }

  /*--------------------------------
    * function	: setPPReduceMoneyMinus
    * content		: 所持金減算
    * date		: 2014/01/02
    --------------------------------*/
  public void setPPReduceMoneyMinus( int iMinus ) {

    // Subtracts first and clamps after. For example a total of 5 minus 8 first stores -3, then
    // both the field and the key are set to 0 before the single Save, so only 0 is saved.
    PlayerPrefs.SetInt("Money", iHaveMoney - iMinus);
    iHaveMoney -= iMinus;

    if ( iHaveMoney < 0 ) {
      iHaveMoney = 0;
      PlayerPrefs.SetInt("Money", 0);
    }
    PlayerPrefs.Save();
  }

  /*--------------------------------
    * function	: getTwitterLv
    * content		: ツイッター拡散
    * date		: 2014/01/02
    --------------------------------*/
  public int getTwitterLv() {
    // Unlike most getters, this returns the stored value and keeps no field, so each call reads
    // PlayerPrefs again.
    return PlayerPrefs.GetInt("TwitterLv", 0);
  }

  /*--------------------------------
    * function	: setTwitterLv
    * content		: ツイッター拡散
    * date		: 2014/01/02
    --------------------------------*/
  public void setTwitterLv( int iLv ) {
    PlayerPrefs.SetInt("TwitterLv", iLv);
    PlayerPrefs.Save();
  }

  /*--------------------------------
    * function	: getLineLv
    * content		: LINE拡散
    * date		: 2014/01/02
    --------------------------------*/
  public int getLineLv() {
    return PlayerPrefs.GetInt("LineLv", 0);
  }

  /*--------------------------------
    * function	: setLineLv
    * content		: LINE拡散
    * date		: 2014/01/02
    --------------------------------*/
  public void setLineLv( int iLv ) {
    PlayerPrefs.SetInt("LineLv", iLv);
    PlayerPrefs.Save();
  }

  /*--------------------------------
    * function	: getPPExp
    * content		: 取得経験値
    * date		: 2014/01/02
    --------------------------------*/
  public void getPPExp() {
    iNowExp = PlayerPrefs.GetInt("Exp", 0);
  }

  /*--------------------------------
    * function	: setPPExp
    * content		: 取得経験値
    * date		: 2014/01/02
    --------------------------------*/
  public void setPPExp( int iExp ) {

    // Reads the key back after saving, so iNowExp always ends up equal to the stored value.
    PlayerPrefs.SetInt("Exp", iExp);
    PlayerPrefs.Save();

    // 一応取得
    getPPExp();
  }

  /*--------------------------------
    * function	: setPPAddExp
    * content		: 取得経験値
    * date		: 2014/01/02
    --------------------------------*/
  public void setPPAddExp( int iExp ) {
    // Builds on the cached iNowExp, not the stored key. For example iNowExp 100 with iExp 40
    // stores 140, and the re-read sets the field to 140.
    PlayerPrefs.SetInt("Exp", iNowExp + iExp);
    PlayerPrefs.Save();

    // 一応取得
    getPPExp();
  }

  /*--------------------------------
    * function	: setPPReduceExp
    * content		: 取得経験値
    * date		: 2014/01/02
    --------------------------------*/
  public void setPPReduceExp( int iExp ) {
    // The difference is stored as computed with no clamp, so 30 minus 50 stores -20.
    PlayerPrefs.SetInt("Exp", iNowExp - iExp);
    PlayerPrefs.Save();

    // 一応取得
    getPPExp();
  }

  /*-------------------------------
      * function : getPPLastFoodAppearTime
      * content : 最後に食べ物が出現した時間を取得する
      * date : 2014/08/07 〜
    -------------------------------*/
  public string getPPLastFoodAppearTime() {
    // This key string must match the one in setPPLastFoodAppearTime and setPPResetGameData
    // exactly, or saved times would go to a different key.
    return PlayerPrefs.GetString("LastFoorAppearTime", null);
  }

  /*-------------------------------
      * function : setPPLastFoodAppearTime
      * content : 最後に食べ物が出現した時間を設定する関数
      * date : 2014/08/07 〜
    -------------------------------*/
  public void setPPLastFoodAppearTime( string strTick ) {
    PlayerPrefs.SetString("LastFoorAppearTime", strTick);
    PlayerPrefs.Save();
  }

  /*-------------------------------
      * function : getPPFoodAppearNum
      * content : 取得食べ物の出現数に制限を加えるパラメーターを取得
      * date : 2014/03/13 〜
    -------------------------------*/
  public int getPPFoodAppearNum( int iFoodType ) {
    // The key is built from the type number, for example type 2 reads "Food2". setPPResetGameData
    // clears only Food1 to Food3.
    return PlayerPrefs.GetInt("Food" + iFoodType.ToString(), 0);
  }

  /*-------------------------------
      * function : setPPAddFoodAppearNum
      * content : 取得食べ物の出現数に制限を加えるパラメーターにプラス1追加
      * date : 2014/03/13 〜
    -------------------------------*/
  public void setPPAddFoodAppearNum( int iFoodType ) {
    // Reads the stored count, not a cached field, and writes it back plus 1, so two calls in a row
    // raise it by 2.
    PlayerPrefs.SetInt(
      "Food" + iFoodType.ToString(),
      getPPFoodAppearNum(iFoodType) + 1
      );
    PlayerPrefs.Save();
  }

  /*-------------------------------
      * function : setPPDelFoodAppearNum
      * content : 取得食べ物の出現数に制限を加えるパラメーターにマイナス1する
      * date : 2014/03/13 〜
    -------------------------------*/
  public void setPPDelFoodAppearNum( int iFoodType ) {
    // Same read and write as the add method but minus 1, with no lower bound, so a count of 0
    // becomes -1.
    PlayerPrefs.SetInt(
      "Food" + iFoodType.ToString(),
      getPPFoodAppearNum(iFoodType) - 1
      );
    PlayerPrefs.Save();
  }

  /*-------------------------------
      * function : setPPInitFoodAppearNum
      * content : 取得食べ物の出現数に制限を加えるパラメーターを初期化(0)
      * date : 2014/03/26 〜
    -------------------------------*/
  public void setPPInitFoodAppearNum( int iFoodType ) {
    PlayerPrefs.SetInt(
      "Food" + iFoodType.ToString(),
      0
      );
    PlayerPrefs.Save();
  }

  /*-------------------------------
      * function	: getPPItemRestTime
      * content		: アイテム効果中です残り時間を取得
      * date		: 2014/03/13 〜
    -------------------------------*/
  public float getPPItemRestTime() {
    // Returns 0 when the key is missing. The reset also stores 0 here.
    return PlayerPrefs.GetFloat("ItemRestTime", 0);
  }

  /*-------------------------------
      * function	: setPPItemRestTime
      * content		: アイテム効果中です残り時間を設定
      * date		: 2014/03/13 〜
    -------------------------------*/
  public void setPPItemRestTime( float fItemRestTime ) {
    PlayerPrefs.SetFloat("ItemRestTime", fItemRestTime);
    PlayerPrefs.Save();
  }

  /*-------------------------------
      * function : getPPAudioSetting
      * content : 音量
      * date : 2014/08/07 〜
    -------------------------------*/
  public void getPPAudioSetting() {
    // A missing key reads as 1, so audio starts on setting 1 until a setting is saved.
    iAudioSetting = PlayerPrefs.GetInt("Audio", 1);
  }

  public void setPPAudioSetting( int iSetting ) {
    PlayerPrefs.SetInt("Audio", iSetting);
    iAudioSetting = iSetting;
    PlayerPrefs.Save();
  }

  /*-------------------------------
      * function : getPPEndingState
      * content : Final状態保存
      * date : 2014/08/29 〜
    -------------------------------*/
  public void getPPEndingState() {
     // A missing key reads as an empty string, the same value setPPResetGameData writes.
     strEndingState = PlayerPrefs.GetString("EndingState", string.Empty);
  }

  public void setPPEndingState( string strState ) {
    PlayerPrefs.SetString("EndingState", strState);
    strEndingState = strState;
    PlayerPrefs.Save();
  }

  /*-------------------------------
      * function : getPPReview
      * content : Review
      * date : 2014/09/30 〜
    -------------------------------*/
  public void getPPReview() {
    iReview = PlayerPrefs.GetInt("Review", 0);
  }

  /*-------------------------------
      * function	: setPPResetGameData
      * content		: ゲームデータをリセット
      * date		: 2014/01/02
      -------------------------------*/
  public void setPPResetGameData() {

    // Resets progress keys only. Money, Item, Audio and Review are left untouched, so a reset
    // keeps the player's money, items and settings.
    PlayerPrefs.SetInt( "NowLv", 1 );
    PlayerPrefs.SetInt( "Opening", 0 );
    PlayerPrefs.SetInt( "Exp", 0 );
    PlayerPrefs.SetFloat( "ItemRestTime", 0 );
    PlayerPrefs.SetInt( "Food1", 0 );
    PlayerPrefs.SetInt( "Food2", 0 );
    PlayerPrefs.SetInt( "Food3", 0 );
    PlayerPrefs.SetString( "EndingState", string.Empty );
    PlayerPrefs.SetInt( "TwitterLv", 0 );
    PlayerPrefs.SetInt( "LineLv", 0 );
    PlayerPrefs.SetString( "EndingState", string.Empty );
    PlayerPrefs.SetString( "LastFoorAppearTime", string.Empty );

    // setPPLastBattleState(0) takes its default branch and stores 0, and setPPEndingState clears
    // strEndingState. Both update their cached fields and save.
    setPPLastBattleState(0);
    setPPEndingState(string.Empty);
    PlayerPrefs.Save();

    // The direct writes above do not touch the cached fields, so level, opening state and
    // experience are reset here by hand. iHaveMoney and iHaveItem keep their values, matching the
    // keys that were left alone.
    iNowlv = 1;
    iOpeningState = 0;
    iNowExp = 0;
  }

  /*-------------------------------
      * function : setPPReview
      * content : Review
      * date : 2014/09/30 〜
    -------------------------------*/
  public void setPPReview() {
    // Only ever sets 1. Nothing here sets it back to 0, apart from deleteAllPP removing the key.
    PlayerPrefs.SetInt("Review", 1);
    iReview = 1;
    PlayerPrefs.Save();
  }
}
