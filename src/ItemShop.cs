/*
 * Drives the item popup's two tabs and its buy view. ctrlPopUpItemTab switches between using and
 * shopping, and ctrlShopBuy opens the buy view with the count reset. setBuyNumUp and setBuyNumDown
 * move the count held in iBuyNum. execItemBuy spends the money and adds the items through PPMng.
 * Every count change ends in setBuyNum, which redraws the count and enables OK only when the count
 * can be paid for and held.
 */
using UnityEngine;
using MyLibrary;

/// <summary>
/// アイテム＆ショップポップアップの制御クラス(パネル4にアタッチされる)
/// </summary>
public class ItemShop : MonoBehaviour {

  private GameMng gcGame;
  private PPMng gcPP;

  // 購入数
  private int iBuyNum;

  void Awake() {
    GameObject goManager = GameObject.FindGameObjectWithTag("Manager");
    gcGame = goManager.GetComponent<GameMng>();
    gcPP = goManager.GetComponent<PPMng>();
  }

  /*--------------------------------
    * function	: ctrlPopUpItemTab
    * content		: 使用(Use)とショップ(Shop)の表示切り替え
    --------------------------------*/
  public void ctrlPopUpItemTab(string[] strArrArg) {
    bool bUse = (strArrArg[0] == DefaultDate.strUse);
    gcGame.S_ItemAndShop.goUse.SetActive(bUse);
    gcGame.S_ItemAndShop.goShopDetail.SetActive(!bUse);
    gcGame.S_ItemAndShop.goShopBuy.SetActive(false);
    // 表示中のタブは押せない
    gcGame.S_ItemAndShop.bcItem.enabled = !bUse;
    gcGame.S_ItemAndShop.bcShop.enabled = bUse;
    // 所持数表示、持っていなければ使用不可
    gcGame.S_ItemAndShop.uilUseHaveNumTxt.text = gcPP.iHaveItem.ToString();
    gcGame.S_ItemAndShop.bcUse.enabled = (0 < gcPP.iHaveItem);
    gcGame.S_ItemAndShop.uiwUse.alpha = (0 < gcPP.iHaveItem) ? DefaultDate.f1 : DefaultDate.f0p500;
    gcGame.S_ItemAndShop.uilHaveMoneyTxt.text = gcPP.iHaveMoney.ToString();
    gcGame.S_ItemAndShop.uilHaveItemTxt.text = gcPP.iHaveItem.ToString();
  }

  /*--------------------------------
    * function	: ctrlShopBuy
    * content		: 購入画面の開閉
    --------------------------------*/
  public void ctrlShopBuy(string[] strArrArg) {
    bool bOpen = (strArrArg[0] == DefaultDate.strOpen);
    gcGame.S_ItemAndShop.goShopBuy.SetActive(bOpen);
    gcGame.S_ItemAndShop.bcShopDetail.enabled = !bOpen;
    // Each opening starts the count at iMaxItemBuyNum, which setBuyNumDown also keeps as the
    // floor.
    iBuyNum = gcGame.iMaxItemBuyNum;
    setBuyNum();
  }

  public void setBuyNumUp() {
    // 所持上限と所持金を超えない
    if (gcPP.iHaveItem + iBuyNum < gcGame.iHaveMaxItem && (iBuyNum + 1) * gcGame.iItemPrice <= gcPP.iHaveMoney) {
      iBuyNum++;
    }
    setBuyNum();
  }

  public void setBuyNumDown() {
    if (gcGame.iMaxItemBuyNum < iBuyNum) {
      iBuyNum--;
    }
    setBuyNum();
  }

  // 購入数表示と購入ボタンの有効無効
  private void setBuyNum() {
    gcGame.S_ItemAndShop.uilBuyNumTxt.text = iBuyNum.ToString();
    // bBuy rechecks both limits for the current count. The OK collider and its tint, white when on
    // and grey 140 when off, follow it.
    bool bBuy = (iBuyNum * gcGame.iItemPrice <= gcPP.iHaveMoney && gcPP.iHaveItem + iBuyNum <= gcGame.iHaveMaxItem);
    gcGame.S_ItemAndShop.bcShopBuyOk.enabled = bBuy;
    gcGame.S_ItemAndShop.uisShopBuyOk.color = bBuy ? new Color32(DefaultDate.i255, DefaultDate.i255, DefaultDate.i255, DefaultDate.i255)
      : new Color32(DefaultDate.i140, DefaultDate.i140, DefaultDate.i140, DefaultDate.i255);
  }

  /*--------------------------------
    * function	: execItemBuy
    * content		: 購入して購入完了画面へ
    --------------------------------*/
  public void execItemBuy() {
    gcPP.setPPReduceMoneyMinus(iBuyNum * gcGame.iItemPrice);
    gcPP.setPPHaveItem(gcPP.iHaveItem + iBuyNum);
    gcGame.updateMoneytext();
    gcGame.ctrlItemBuyEnd(true);
  }

  public void releaseMemory() {
    gcGame = null;
    gcPP = null;
  }
}
