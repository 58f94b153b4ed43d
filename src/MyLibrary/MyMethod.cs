/*
 * Static helpers shared by the game: spawning a prefab from Resources, parenting it with a local
 * scale and position, and keeping a list of food entries. addListLastFood spawns a food, fills an
 * ObjFoodType and appends it. The list form of setParrent then places that last entry, and
 * getFoodTargetNum finds an entry again by its number.
 */
using UnityEngine;
using System.Collections.Generic;
using MyLibrary.MyDataType;

namespace MyLibrary {
  /// <summary>
  /// ゲーム共通の処理
  /// </summary>
  public class MyMethod {

    /*-------------------------------
        * function : GreatestCommonDivisor
        * content : 最大公約数
      -------------------------------*/
    public static int GreatestCommonDivisor(int iA, int iB) {
      // Euclid's method: (12, 18) → (18, 12) → (12, 6) → (6, 0), returning 6. With both arguments
      // zero it returns 0.
      while ( iB != 0 ) {
        int iTmp = iA % iB;
        iA = iB;
        iB = iTmp;
      }
      return iA;
    }

    /*-------------------------------
        * function : setInstantiate
        * content : Resources内のプレハブを生成
      -------------------------------*/
    public static GameObject setInstantiate(string strPath) {
      // Resources.Load returns null for an unknown path and Instantiate then throws, so a wrong
      // prefab name fails here.
      return (GameObject)Object.Instantiate(Resources.Load(strPath));
    }

    /*-------------------------------
        * function : setParrent
        * content : 親を設定して拡大率・位置を設定(strAnchorは位置の基準名)
      -------------------------------*/
    public static void setParrent(ref GameObject goObj, ref GameObject goParrent, Vector3 v3Scale, Vector3 v3Pos, string strAnchor) {
      // The parent is set first so that the scale and position after it are local to the new
      // parent.
      goObj.transform.parent = goParrent.transform;
      goObj.transform.localScale = v3Scale;
      goObj.transform.localPosition = v3Pos;
    }

    // リストの最後の食べ物に設定
    public static void setParrent(ref List<ObjFoodType> listFood, ref GameObject goParrent, Vector3 v3Scale, Vector3 v3Pos, string strAnchor) {
      // Throws on an empty list, so it relies on addListLastFood having just appended the entry.
      GameObject goObj = listFood[listFood.Count - 1].goObj;
      setParrent(ref goObj, ref goParrent, v3Scale, v3Pos, strAnchor);
    }

    public static void setLocalRotate(ref GameObject goObj, Vector3 v3Rotate) {
      goObj.transform.localEulerAngles = v3Rotate;
    }

    public static void setLocalScale(ref GameObject goObj, Vector3 v3Scale) {
      goObj.transform.localScale = v3Scale;
    }

    /*-------------------------------
        * function : getTwpDurationTime
        * content : 移動距離×速さの値(小さいほど速い)で移動時間を算出
      -------------------------------*/
    public static float getTwpDurationTime(float fFromX, float fToX, float fFromY, float fToY, float fSpeed) {
      float fX = fToX - fFromX;
      float fY = fToY - fFromY;
      // Distance times fSpeed: from (0, 0) to (30, 40) with fSpeed 0.02 gives 50 × 0.02 = 1.
      return (float)System.Math.Sqrt(fX * fX + fY * fY) * fSpeed;
    }

    /*-------------------------------
        * function : getFoodTargetNum
        * content : 食べ物番号からリストの位置を取得(なければ-1)
      -------------------------------*/
    public static int getFoodTargetNum(ref List<ObjFoodType> listFood, int iNum) {
      // Returns -1 when no entry has the number, and the first match when several do.
      return listFood.FindIndex(S_Food => S_Food.iNum == iNum);
    }

    /*-------------------------------
        * function : addListLastFood
        * content : 食べ物を生成してリストの最後に追加
      -------------------------------*/
    public static void addListLastFood(ref List<ObjFoodType> listFood, int iNum, int iFoodType, string strPath) {
      ObjFoodType S_Food = new ObjFoodType();
      S_Food.goObj = setInstantiate(strPath);
      S_Food.iNum = iNum;
      S_Food.iFoodType = iFoodType;
      S_Food.uisObj = S_Food.goObj.GetComponent<UISprite>();
      S_Food.foodscriptObj = S_Food.goObj.GetComponent<Food>();
      // タップ時にどの食べ物か分かるようにボタンへ番号を渡す
      S_Food.goObj.GetComponent<BtnMng>().strArrArg = new string[]{ iNum.ToString() };
      listFood.Add(S_Food);
    }
  }
}
