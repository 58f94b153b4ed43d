using UnityEngine;

/// <summary>
/// アプリ全体の設定
/// </summary>
public class AppMng : MonoBehaviour {

  // レビュー用ストアURL
  public string AndroidReviewUrl;

  /*--------------------------------
    * function	: DebugSet
    * content		: デバッグ用 全PPを削除
    --------------------------------*/
  public void DebugSet() {
    GetComponent<PPMng>().deleteAllPP();
  }
}
