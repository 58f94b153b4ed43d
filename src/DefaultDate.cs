/// <summary>
/// ゲーム共通の定数
/// </summary>
public class DefaultDate {

  /* 数値 */
  public const float f0 = 0f;
  /// <summary>
  /// Each name spells out its value: f for float, i for int, l for long, and p for the decimal
  /// point, so f0p450 is 0.45 and fMinus1 is -1. Renaming a constant means changing every caller.
  /// </summary>
  public const float fDefaultZero = 0f;
  public const float f0p100 = 0.1f;
  public const float f0p200 = 0.2f;
  public const float f0p400 = 0.4f;
  public const float f0p450 = 0.45f;
  /// <summary>
  /// ItemShop uses this as the alpha of the Use button when no item is held, against f1 when one
  /// is.
  /// </summary>
  public const float f0p500 = 0.5f;
  public const float f0p800 = 0.8f;
  public const float f1 = 1f;
  public const float f1p100 = 1.1f;
  public const float f1p300 = 1.3f;
  public const float f44p500 = 44.5f;
  public const float fMinus1 = -1f;
  public const int i0 = 0;
  public const int i1 = 1;
  public const int i2 = 2;
  public const int i3 = 3;
  public const int i4 = 4;
  public const int i5 = 5;
  public const int i7 = 7;
  public const int i11 = 11;
  public const int i99 = 99;
  public const int i100 = 100;
  public const int i140 = 140;
  /// <summary>
  /// ItemShop builds Color32 values from these. All four channels at i255 give the white of an
  /// enabled buy button, and RGB at i140 with alpha still i255 gives the grey of a disabled one.
  /// </summary>
  public const int i255 = 255;
  public const int i1000 = 1000;
  public const long l10000000 = 10000000;

  /* 文字列 */
  public const string strEmpty = "";
  public const string strZero = "0";
  /// <summary>
  /// ItemShop.ctrlShopBuy compares its first argument with strOpen, and any other string, strClose
  /// included, closes the buy view.
  /// </summary>
  public const string strOpen = "Open";
  public const string strClose = "Close";
  public const string strYes = "Yes";
  public const string strNo = "No";
  public const string strNext = "Next";
  public const string strReset = "Reset";

  // ポップアップ名(ヘッダーのボタン名)
  public const string strItem = "Item";
  public const string strGallery = "Gallery";
  /// <summary>
  /// Help passes strHelp to GameMng.closePopUp when the last page is passed.
  /// </summary>
  public const string strHelp = "Help";
  public const string strSetting = "Setting";
  public const string strItemBuy = "ItemBuy";

  // 親に対する位置の基準
  public const string strUnder = "Under";
  public const string strTop = "Top";
  public const string strNone = "None";

  // プレハブ名
  public const string strOPEDBg = "OPEDBg";
  public const string strFadeInOut = "FadeInOut";
  public const string strOPTap = "OPTap";
  public const string strHeader = "Header";
  public const string strMoney = "Money";
  public const string strLvUpBeforeBg = "LvUpBeforeBg";
  public const string strLvUpBeforeWhiteFade = "LvUpBeforeWhiteFade";
  public const string strLvUpResult = "LvUpResult";
  public const string strPopUpBgBlack = "PopUpBgBlack";
  public const string strItemBuyEnd = "ItemBuyEnd";
  public const string strItemUseBg = "ItemUseBg";
  public const string strMovieAdBeforePopUp = "MovieAdBeforePopUp";
  public const string strMovieAdAfterPopUp = "MovieAdAfterPopUp";
  public const string strTrueEndTitle = "TrueEndTitle";
  public const string strResetWindow = "ResetWindow";

  // 子オブジェクト名
  public const string strStatus = "Status";
  public const string strExp = "Exp";
  public const string strExpTxt = "ExpTxt";
  public const string strLv = "Lv";
  public const string strMoneyTxt = "MoneyTxt";
  public const string strImgChara = "ImgChara";
  public const string strImgEat = "ImgEat";
  public const string strImgSerif = "ImgSerif";
  public const string strImgText = "ImgText";
  public const string strLabel = "Label";
  public const string strCancel = "Cancel";
  /// <summary>
  /// ItemShop.ctrlPopUpItemTab compares its argument with strUse: exactly this string shows the Use
  /// tab, and anything else shows the shop.
  /// </summary>
  public const string strUse = "Use";
  public const string strItemHave = "ItemHave";
  public const string strHaveNumTxt = "HaveNumTxt";
  public const string strShop = "Shop";
  public const string strBtnDetail = "BtnDetail";
  public const string strShopBuy = "ShopBuy";
  public const string strOk = "Ok";
  public const string strBuyNumTxt = "BuyNumTxt";
  public const string strHaveMoneyTxt = "HaveMoneyTxt";
  public const string strHaveItemTxt = "HaveItemTxt";
  public const string strNumUp = "NumUp";
  public const string strNumDown = "NumDown";
  public const string strLeft = "Left";
  public const string strRight = "Right";
  public const string strPageNum = "PageNum";
  public const string strVoice = "Voice";
  public const string strSerif = "Serif";
  public const string strContents = "Contents";
  public const string strSettingContents = "SettingContents";
  public const string strStaff = "Staff";
  public const string strSoundOnOff = "SoundOnOff";
  public const string strStaffContents = "StaffContents";
  public const string strBackBtn = "BackBtn";
  public const string strReview = "Review";
  public const string strBtn = "Btn";
  public const string strCharaVoice = "CharaVoice";

  // タグ・スプライト・サウンド名
  public const string strFood = "Food";
  public const string strBadEnd = "EDBadEnd";
  public const string strLevelUp = "levelup";

  // SendMessageで呼ぶ関数名
  public const string strSetTapStart = "setTapStart";
  public const string strSetFoodEatMove = "setFoodEatMove";
  public const string setTapReset = "setTapReset";
  public const string strSetLastLvUp = "setLastLvUp";
}
