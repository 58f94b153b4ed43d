using UnityEngine;

/// <summary>
/// ジェスチャー受け取り用クラスの基底
/// </summary>
public class FGBase : MonoBehaviour
{
}
