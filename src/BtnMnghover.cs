/*
 * On a hover message, finds a target object by the selected rule and calls the named method on it
 * through SendMessage, at once or after fWaitSecond. The target is kept in a field so the delayed
 * coroutine can reach it.
 */
using UnityEngine;
using System.Collections;
using MyLibrary;

public class BtnMnghover : MonoBehaviour {
  public bool bWait;
  public MyDataType.EnumBtnTarget BtnTarget;
  public string strTOName;           // other検索用の名前。
  public string strFuncName;
  GameObject goTarget;
  float fWaitSecond = 0.5f;
  public string[] strArrArg = new string[0];

  #region モーション
  void OnHover() {
    // An empty method name skips both the lookup and the call.
    if (string.Empty == strFuncName) { return; }
    switch (BtnTarget) {
      case MyDataType.EnumBtnTarget.Manager:
        goTarget = GameObject.FindGameObjectWithTag("Manager");
        break;
      case MyDataType.EnumBtnTarget.MainPanel:
        goTarget = GameObject.FindGameObjectWithTag("MainPanel");
        break;
      case MyDataType.EnumBtnTarget.Other:

        goTarget = GameObject.Find(strTOName);
        break;
      case MyDataType.EnumBtnTarget.Self:
        goTarget = this.gameObject;
        break;
      case MyDataType.EnumBtnTarget.Parrent:
        goTarget = this.gameObject.transform.parent.gameObject;
        break;
    }

    if (null == goTarget) { return; }

    // 待ち時間付きで処理をするか
    if (bWait) {
      // The coroutine reads goTarget only after the delay, so a later hover that reassigns it
      // changes the receiver.
      StartCoroutine("scOnClick");
    } else {
      // 渡す処理が在るかどうか
      if (0 < strArrArg.Length) {
        goTarget.SendMessage(strFuncName, strArrArg);
      } else {
        goTarget.SendMessage(strFuncName);
      }

    }
  }

  IEnumerator scOnClick() {
    yield return new WaitForSeconds(fWaitSecond);
    // 渡す処理が在るかどうか
    if (0 < strArrArg.Length) {
      goTarget.SendMessage(strFuncName, strArrArg);
    } else {
      goTarget.SendMessage(strFuncName);
    }
  }

  #endregion
}
