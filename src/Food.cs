/*
 * Ties a food sprite's draw order to its screen height every frame unless bDepth is off, and turns
 * its tap collider off and on through setTapStart and setTapReset.
 */
using UnityEngine;

/// <summary>
/// 食べ物オブジェクトの制御クラス
/// </summary>
public class Food : MonoBehaviour {

  // 位置によるデプス更新をするか(食事中は切る)
  [HideInInspector]
  public bool bDepth = true;

  private UISprite uisObj;
  private BoxCollider bcObj;

  void Awake() {
    uisObj = GetComponent<UISprite>();
    bcObj = GetComponent<BoxCollider>();
  }

  void Update() {
    // キャラクターと同じく画面の下にあるほど手前に描画
    if (bDepth) {
      // Depth is minus the local y, rounded: a food at y = -120 gets depth 120 and draws over one
      // at y = 50, which gets depth -50.
      uisObj.depth = Mathf.RoundToInt(transform.localPosition.y * -1);
    }
  }

  /*--------------------------------
    * function	: setTapStart
    * content		: タップされたらキャラクターが向かう間は再タップ不可
    --------------------------------*/
  public void setTapStart() {
    bcObj.enabled = false;
  }

  /*--------------------------------
    * function	: setTapReset
    * content		: タップ待ちを取り消して再タップ可能に
    --------------------------------*/
  public void setTapReset() {
    bcObj.enabled = true;
  }
}
