using UnityEngine;

/// <summary>
/// ゲームオブジェクトのマテリアルの描画キュー値をNGUIよりも高い値に
/// </summary>
public class RenderFrontThanNGUI : MonoBehaviour
{
    /// <summary>
    /// Initializes a new instance of the <see cref="RenderFrontThanNGUI"/> class.
    /// </summary>
    public RenderFrontThanNGUI()
    {
    }

    /// <summary>
    /// 設定する描画キュー値
    /// </summary>
    [SerializeField]

    private int _RenderQueue = 4000;

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
    {
        // This object and each direct child need a Renderer, or Start throws. Reading material
        // gives a per-renderer copy, so the shared material's queue is left unchanged.
        renderer.material.renderQueue = _RenderQueue;

        Transform tr = transform;

        // Only direct children are updated; grandchildren keep their own queue.
        for (int i = 0; i < tr.childCount; i++)
        {
            tr.GetChild(i).gameObject.renderer.material.renderQueue = _RenderQueue;
        }
    }

}
