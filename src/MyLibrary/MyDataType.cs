/*
 * Declares the enums and plain structs the game passes around: character states, where a BtnMng
 * sends its message, and bundles of scene references for the character, food, header, popups,
 * ending and reset dialog. The structs are value types, so a copy shares the references but a
 * field set on it does not reach the original. Code that changes a field must write the whole
 * struct back, as MyMethod does by filling an ObjFoodType before adding it to a list.
 */
using UnityEngine;

namespace MyLibrary.MyDataType {

  // キャラクターの状態(初期値Noneは未設定)
  public enum EnumCharaState { None, Move, Idol, Idoling, Serif, MoveEat, Eat }

  // ボタンのメッセージ送信先
  public enum EnumBtnTarget { Manager, MainPanel, Other, Self, Parrent }

  // キャラクター
  public struct ObjCharaType {
    public GameObject goObj;
    public CharaCtrl CharaScript;
    public TweenPosition twpObj;
    public GameObject goObjImgChara;
    public BoxCollider bcObjImgChara;
    public TweenPosition twpObjImgChara;
    public UISprite uisObjImgChara;
    public UISpriteAnimation uisaObjImgChara;
    public GameObject goObjImgEat;
    public GameObject goObjImgSerif;
    public UISprite uisObjImgSerif;
  }

  // 食べ物
  public struct ObjFoodType {
    public GameObject goObj;
    /// <summary>
    /// The food's own number, not its list index. It is given to its BtnMng as the tap argument and
    /// searched by MyMethod.getFoodTargetNum, which finds only the first entry when numbers repeat.
    /// </summary>
    public int iNum;
    public int iFoodType;
    public UISprite uisObj;
    public Food foodscriptObj;
  }

  // キャラクターのステージ別位置情報
  public struct CharaPosDataType {
    public float fXposMin;
    public float fXposMax;
    public float fYposMin;
    public float fYposMax;
    public float fXPosEatDiff;
    public float fYPosEatDiff;
    public float fXPosParticleDiff;
    public float fYPosParticleDiff;
    public float fYPosPivotDiff;
    public float fYPosDepth;
    public Vector3 v3LvUpPos;
  }

  // ヘッダー
  public struct ObjHeaderType {
    public GameObject goObj;
    public ObjHeaderBtn S_Item;
    public ObjHeaderBtn S_Gallery;
    public ObjHeaderBtn S_Help;
    public ObjHeaderBtn S_Setting;
    public ObjHeaderStatus S_Status;
  }

  public struct ObjHeaderBtn {
    public GameObject goObj;
    public BtnMng bmObj;
    public TweenScale twsObj;
  }

  public struct ObjHeaderStatus {
    public GameObject goObj;
    public GameObject goExp;
    public GameObject goExpText;
    public GameObject goLv;
    public GameObject goMoneyText;
    public UISprite uisExp;
    public UILabel uilExpText;
    public UISprite uisLv;
    public UILabel uilMoneyText;
  }

  // ポップアップ
  public struct ObjPopUpHelp {
    public GameObject goObj;
    public GameObject goContents;
    public UISprite uisContents;
    public GameObject goNext;
    /// <summary>
    /// Help.nextHelp rewrites bmNext.strArrArg after each page and replays twsNext, so both must
    /// belong to the Next button.
    /// </summary>
    public BtnMng bmNext;
    public TweenScale twsNext;
  }

  public struct ObjPopUpGallery {
    public GameObject goObj;
    public GameObject goObjLeft;
    public GameObject goObjRight;
    public GameObject goObjPageNum;
  }

  public struct ObjPopUpGalleryPage {
    public GameObject goObj;
    public GameObject goObjDetail1;
    public GameObject goObjDetail2;
    public GameObject goObjDetail3;
    public GameObject goObjDetail4;
  }

  public struct ObjPopUpGalleryDetailBg {
    public GameObject goObj;
    public GameObject goClose;
    public GameObject goVoice;
  }

  public struct ObjPopUpGalleryDetailChara {
    public GameObject goObj;
    public GameObject goChara;
    public GameObject goSerif;
  }

  public struct ObjPopUpItemAndShop {
    public GameObject goObj;
    public GameObject goCancel;
    public BtnMng bmCancel;
    public GameObject goItem;
    public BtnMng bmItem;
    public UISprite uisItem;
    /// <summary>
    /// ItemShop.ctrlPopUpItemTab enables only the collider of the tab not shown, so exactly one of
    /// bcItem and bcShop is on after a switch.
    /// </summary>
    public BoxCollider bcItem;
    public GameObject goItemBuy;
    public GameObject goUse;
    public BtnMng bmUse;
    public BoxCollider bcUse;
    /// <summary>
    /// Dimmed to half alpha, with bcUse off, when no item is held.
    /// </summary>
    public UIWidget uiwUse;
    public UIWidget uiwUseItemHave;
    public UIWidget uiwUseHaveNumTxt;
    public UILabel uilUseHaveNumTxt;
    public GameObject goShop;
    public UIWidget uiwShop;
    public BoxCollider bcShop;
    public BtnMng bmShop;
    public GameObject goShopDetail;
    public BtnMng bmShopDetail;
    public BoxCollider bcShopDetail;
    public UIWidget uiwShopDetail;
    public GameObject goShopBuy;
    public BtnMng bmShopBuyCancel;
    public BtnMng bmShopBuyOk;
    /// <summary>
    /// ItemShop.setBuyNum sets bcShopBuyOk and uisShopBuyOk together, turning the OK collider off
    /// and tinting it grey when the count cannot be paid for or held.
    /// </summary>
    public BoxCollider bcShopBuyOk;
    public UISprite uisShopBuyOk;
    public UILabel uilBuyNumTxt;
    public UILabel uilHaveMoneyTxt;
    public UILabel uilHaveItemTxt;
    public BtnMng bmShopBuyNumUp;
    public BtnMng bmShopBuyNumDown;
  }

  public struct ObjPopUpItemBuyEnd {
    public GameObject goObj;
    public UILabel uilBuyNumTxt;
  }

  public struct ObjPopUpSetting {
    public GameObject goObj;
    public GameObject goObjSetting;
    public GameObject goObjSettingStaff;
    public GameObject goObjSettingSound;
    public GameObject goObjStaff;
    public GameObject goObjStaffBack;
  }

  // エンディング
  public struct ObjEnding {
    public GameObject goObj;
    public GameObject goObjYes;
    public GameObject goObjNo;
    public GameObject goObjNext;
    public GameObject goObjReset;
    public GameObject goEndStartText;
    public GameObject goEpilogue;
  }

  // リセット確認
  public struct ObjReset {
    public GameObject goObj;
    public GameObject goObjNo;
    public GameObject goObjYes;
  }
}
