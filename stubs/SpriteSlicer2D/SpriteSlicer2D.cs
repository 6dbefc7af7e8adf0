// Sprite Slicer 2D パッケージの代わり（本物ではない）：PolygonCollider2Dの輪郭を線分で二つに切る
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Splits a sprite's PolygonCollider2D outline along a world segment brought into its local space,
/// but only when exactly two edges are crossed and its cut count is below maxCutDepth; the two
/// pieces copy position, rotation, colour and gravity scale and are recorded in infos.
/// </summary>
public static class SpriteSlicer2D
{
	/// <summary>
	/// 線分が輪郭を二度横切るとき、輪郭をそこで分けて二つの破片を作る
	/// </summary>
	public static void SliceSprite(Vector2 worldStart, Vector2 worldEnd, GameObject sprite, bool destroySource, int maxCutDepth, ref List<SpriteSlicer2DSliceInfo> infos)
	{
		var sliced = sprite.GetComponent<SlicedSprite>();
		int cutCount = sliced == null ? 0 : sliced.cutCount;
		var points = sprite.GetComponent<PolygonCollider2D>().points;
		Vector2 start = sprite.transform.InverseTransformPoint(worldStart);
		Vector2 line = (Vector2)sprite.transform.InverseTransformPoint(worldEnd) - start;
		//輪郭の辺と線分の交点（辺の番号と位置）
		var cuts = new List<(int edge, Vector2 point)>();
		for (int i = 0; i < points.Length && cutCount < maxCutDepth; i++)
		{
			Vector2 edge = points[(i + 1) % points.Length] - points[i];
			float cross = Cross(line, edge);
			float t = Cross(points[i] - start, edge) / cross, u = Cross(points[i] - start, line) / cross;
			if (cross != 0 && t >= 0 && t <= 1 && u >= 0 && u < 1)
			{
				cuts.Add((i, start + line * t));
			}
		}
		if (cuts.Count != 2)
		{
			return;
		}
		var info = new SpriteSlicer2DSliceInfo
		{
			SlicedObject = sprite,
			SliceEnterWorldPosition = sprite.transform.TransformPoint(cuts[0].point),
			SliceExitWorldPosition = sprite.transform.TransformPoint(cuts[1].point),
		};
		info.ChildObjects.Add(Piece(sprite, Half(points, cuts[0], cuts[1]), cutCount));
		info.ChildObjects.Add(Piece(sprite, Half(points, cuts[1], cuts[0]), cutCount));
		infos.Add(info);
		if (destroySource)
		{
			Object.Destroy(sprite);
		}
	}

	static float Cross(Vector2 a, Vector2 b) => a.x * b.y - a.y * b.x;

	/// <summary>
	/// 交点fromから輪郭をたどって交点toまでの半分
	/// </summary>
	static Vector2[] Half(Vector2[] points, (int edge, Vector2 point) from, (int edge, Vector2 point) to)
	{
		var half = new List<Vector2> { from.point };
		for (int i = (from.edge + 1) % points.Length; i != (to.edge + 1) % points.Length; i = (i + 1) % points.Length)
		{
			half.Add(points[i]);
		}
		half.Add(to.point);
		return half.ToArray();
	}

	/// <summary>
	/// 元と同じ位置に、半分の輪郭を持つ破片を作る
	/// </summary>
	static GameObject Piece(GameObject sprite, Vector2[] outline, int cutCount)
	{
		var piece = new GameObject(sprite.name + " piece");
		piece.transform.position = sprite.transform.position;
		piece.transform.eulerAngles = sprite.transform.eulerAngles;
		piece.AddComponent<SpriteRenderer>().color = sprite.GetComponent<SpriteRenderer>().color;
		piece.AddComponent<PolygonCollider2D>().points = outline;
		piece.AddComponent<Rigidbody2D>().gravityScale = sprite.GetComponent<Rigidbody2D>().gravityScale;
		piece.AddComponent<SlicedSprite>().cutCount = cutCount + 1;
		return piece;
	}
}
