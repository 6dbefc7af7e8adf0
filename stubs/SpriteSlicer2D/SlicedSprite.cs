// Sprite Slicer 2D パッケージの代わり（本物ではない）：切られてできた破片につくスクリプト
using UnityEngine;

public class SlicedSprite : MonoBehaviour
{
	/// <summary>
	/// この破片ができるまでに切られた回数
	/// </summary>
	public int cutCount;
}
