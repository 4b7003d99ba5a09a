using UnityEngine;

//==============================
// tk2dSlicedSprite 操作クラス（今は gameObject としてだけ使われる）
//==============================
public class tk2dSlicedController : MonoBehaviour
{
}
