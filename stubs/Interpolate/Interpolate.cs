// Stand-in for the Interpolate helper (curve interpolation): NewCatmullRom gives the points of a
// Catmull-Rom spline through the nodes, 'slices' steps between each pair of nodes (closed into a
// loop when asked).
using System.Collections.Generic;
using UnityEngine;

public static class Interpolate
{
	public static IEnumerable<Vector3> NewCatmullRom(Vector3[] nodes, int slices, bool loop)
	{
		if (nodes == null || nodes.Length == 0) yield break;
		if (nodes.Length == 1) { yield return nodes[0]; yield break; }
		if (slices < 1) slices = 1;

		int n = nodes.Length;
		int segments = loop ? n : n - 1;
		for (int seg = 0; seg < segments; ++seg)
		{
			Vector3 p0 = Node(nodes, seg - 1, loop);
			Vector3 p1 = Node(nodes, seg, loop);
			Vector3 p2 = Node(nodes, seg + 1, loop);
			Vector3 p3 = Node(nodes, seg + 2, loop);
			for (int s = 0; s < slices; ++s)
			{
				float t = (float)s / slices;
				yield return CatmullRom(p0, p1, p2, p3, t);
			}
		}
		yield return loop ? nodes[0] : nodes[n - 1];
	}

	// The node at index i; past the ends, the end node is repeated (or the nodes wrap round).
	static Vector3 Node(Vector3[] nodes, int i, bool loop)
	{
		int n = nodes.Length;
		if (loop) return nodes[((i % n) + n) % n];
		return nodes[i < 0 ? 0 : (i >= n ? n - 1 : i)];
	}

	static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
	{
		float t2 = t * t;
		float t3 = t2 * t;
		return (p1 * 2f
			+ (p2 - p0) * t
			+ (p0 * 2f - p1 * 5f + p2 * 4f - p3) * t2
			+ (p1 * 3f - p0 - p2 * 3f + p3) * t3) * 0.5f;
	}
}
