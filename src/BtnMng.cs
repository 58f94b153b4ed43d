/*
 * Forwards a button press to an object chosen by tag, by name, as itself or as its parent, then
 * calls strFuncName on it through SendMessage. strArrArg is passed only when it has elements. With
 * bWait set, the call runs fWaitSecond seconds later from the scOnClick coroutine, which reads
 * goTarget and strArrArg only when it resumes.
 */
using UnityEngine;
using System.Collections;
using MyLibrary;

/// <summary>
/// Same dispatch as BtnMnghover, run from OnClick.
/// </summary>
public class BtnMng : MonoBehaviour {
  public bool bWait;
  public MyDataType.EnumBtnTarget BtnTarget;
  public string strTOName;           // other検索用の名前。
  public string strFuncName;
  GameObject goTarget;
  [SerializeField]
  float fWaitSecond = .5f;
  public string[] strArrArg = new string[0];

  #region モーション
  void OnClick() {
    // An empty function name means the button does nothing.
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

    // Covers a lookup that found nothing, such as no object with the name in strTOName.
    if (null == goTarget) { return; }

    // 待ち時間付きで処理をするか
    if (bWait) {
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

  /// <summary>
  /// goTarget is a field, so a second press during the wait retargets the pending call as well.
  /// </summary>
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
