namespace MyNgui {
  /// <summary>
  /// 画面比率による縦位置の補正値
  /// </summary>
  public class Scalable {
    // 縦長画面で上下にずらす量(0なら補正なし)
    public static float fScalableDiffPos = 0f;
  }
}
