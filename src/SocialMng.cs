using UnityEngine;
using System.Collections;
using System.IO;

public class SocialMng : MonoBehaviour {

  // ゲームマネージャー
  private GameMng gcGm;

  private bool bNowSS;

  private float time;

  void Start() {
    gcGm = GetComponent<GameMng>();
  }

  public void OnShareBtn() {
    // bNowSS blocks a second share from starting while a capture is still in progress.
    if ( bNowSS == false ) {
      switchShare(false);
      StartCoroutine( "WaitSS" );
    }
  }

  /// <summary>
  /// false hides the banner, the icon and the settings panel for the capture and sets bNowSS; true
  /// brings them back and clears it.
  /// </summary>
  private void switchShare( bool bSwitch ) {

    AdsManager.instance.ctrlShowBanner( 1, bSwitch );
    AdsManager.instance.ctrlShowIcon( 1, bSwitch );
    bNowSS = !bSwitch;

    if ( gcGm.S_Setting.goObj && gcGm.bPopUpFlg ) {
      gcGm.goPanel4.SetActive( bSwitch );
    }
  }

  IEnumerator WaitSS() {

    string StrFileName = "Screenshot.png";

    time = 0;

    // Capturing at the end of the frame means the hidden ads are already gone from the image.
    yield return new WaitForEndOfFrame();

    // The last share's file is removed first, so the wait below is for this capture.
    File.Delete( Application.persistentDataPath + "/" + StrFileName );
    Application.CaptureScreenshot(StrFileName);

    yield return new WaitForEndOfFrame();

    long filesize = 0;

    // Polls until the file is there with data, giving up after 5 seconds, so it may share a
    // missing file.
    while ( filesize == 0 ) {

      time += Time.deltaTime;

      if ( time > 5.0f )
        break;

      yield return null;

      FileInfo fi = new FileInfo( Application.persistentDataPath + "/" + StrFileName );

      if ( fi.Exists ) {
        filesize = fi.Length;
      }
    }

    SocialConnector.Share(
        "アリスとこわ～い童話ファミリー少女アリスは、愛くるしいほど病んでいた",
        " [Android] http://app.example/android ",
        Application.persistentDataPath + "/" + StrFileName
    );

    // Always runs after the share call, so the ads come back even if the wait timed out.
    switchShare(true);
  }
}
