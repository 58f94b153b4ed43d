/*
 * Pages through the help popup. nextHelp takes the page number from the Next button's argument and
 * replays the button's tween. It then shows that page and rewrites the button's argument to the
 * next number, or closes the popup once the number passes iMaxHelpNum.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ヘルプポップアップの制御クラス(パネル4にアタッチされる)
/// </summary>
public class Help : MonoBehaviour {

  private GameMng gcGame;

  void Awake() {
    gcGame = GameObject.FindGameObjectWithTag("Manager").GetComponent<GameMng>();
  }

  /*--------------------------------
    * function	: nextHelp
    * content		: 次のページへ、最後のページの次で閉じる
    --------------------------------*/
  public void nextHelp(string[] strArrArg) {
    int iPage = int.Parse(strArrArg[0]);
    gcGame.S_Help.twsNext.ResetToBeginning();
    gcGame.S_Help.twsNext.Play();
    if (gcGame.iMaxHelpNum < iPage) {
      gcGame.closePopUp(new string[]{DefaultDate.strHelp});
      return;
    }
    // Page 3 shows sprite help03, and the next press then sends "4".
    gcGame.S_Help.uisContents.spriteName = "help" + iPage.ToString("00");
    gcGame.S_Help.bmNext.strArrArg = new string[]{(iPage + 1).ToString()};
  }

  public void releaseMemory() {
    gcGame = null;
  }
}
