/*
 * Triangulates a polygon in the XY plane (z is ignored) by ear clipping and returns index triples
 * into the input list. Points uses the signed Area to walk the vertices counter-clockwise. It then
 * asks Snip whether three consecutive remaining vertices form a convex corner with no other
 * remaining vertex inside, a check that uses InsideTriangle. It emits each such ear and drops the
 * ear's middle vertex. The whole list is reversed at the end, so each triple comes out with the
 * opposite winding, c, b, a.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Triangulate { 

	/// <summary>
	/// Ear clipping triangulation of a polygon.
	/// </summary>
	/// <param name="points">Points.</param>
	public static int[] Points(List<Vector3> points) {
		List<int> indices = new List<int>();
		
		int n = points.Count;
		// Fewer than three points give an empty array.
		if (n < 3)
			return indices.ToArray();
		
		int[] V = new int[n];
		// A positive area means counter-clockwise order. A zero or negative area is walked
		// backwards, so Snip's convexity test always sees counter-clockwise corners.
		if (Area(points) > 0) {
			for (int v = 0; v < n; v++)
				V[v] = v;
		}
		else {
			for (int v = 0; v < n; v++)
				V[v] = (n - 1) - v;
		}
		
		int nv = n;
		// Guard counter: if 2 × nv attempts pass without clipping an ear, as with degenerate or
		// self-crossing input, the method returns the triangles found so far.
		int count = 2 * nv;
		int m = 0;
		int v2 = nv - 1;
		while (nv > 2) {
			if ((count--) <= 0)
				break;
			
			// u, v2 and w are consecutive slots in V, wrapping at nv. On the first pass with nv =
			// 4, v2 is 3, which gives u = 3, v2 = 0 and w = 1.
			int u = v2; if (nv <= u) u = 0;
			v2 = u + 1; if (nv <= v2) v2 = 0;
			int w = v2 + 1; if (nv <= w) w = 0;
			
			if (Snip(points, u, v2, w, nv, V)) {
				int a,b,c, s,t;
				
				a = V[u];
				b = V[v2];
				c = V[w];
				
				indices.Add(a);
				indices.Add(b);
				indices.Add(c);
				
				m++;
				
				// Shifting the tail left removes the clipped middle vertex. v2 then names the
				// vertex that followed it, and the next pass starts its corner there.
				for (s = v2, t = v2 + 1; t < nv; s++, t++)
					V[s] = V[t];
				
				nv--;
				
				count = 2 * nv;
			}
		}
		
		indices.Reverse();
		
		return indices.ToArray();
	}
	
	
	/// <summary>
	/// Signed area of the polygon.
	/// </summary>
	/// <returns>The area.</returns>
	/// <param name="points">Points.</param>
	private static float Area(List<Vector3> points) {
		int n = points.Count;
		float A = 0.0f;
		int p = n - 1;
		int q = 0;	
		while (q < n) {
			Vector3 a = points[p];
			Vector3 b = points[q];
			// Shoelace sum. The square (0,0), (1,0), (1,1), (0,1) gives 2, which halves to an area
			// of +1.
			A += a.x * b.y - b.x * a.y;
			p = q++;
		}
		
		return A * 0.5f;
	}
	
	/// <summary>
	/// Checks whether the triangle u, v, w can be clipped as an ear.
	/// </summary>
	/// <returns><c>true</c>, if snip was done, <c>false</c> otherwise.</returns>
	/// <param name="points">Points.</param>
	/// <param name="u">First vertex index.</param>
	/// <param name="v">Second vertex index.</param>
	/// <param name="w">Third vertex index.</param>
	/// <param name="n">Number of remaining vertices.</param>
	/// <param name="V">Vertex index list.</param>
	private static bool Snip(List<Vector3> points, int u, int v, int w, int n, int[] V) {
		int p;
		Vector3 A = points[V[u]];
		Vector3 B = points[V[v]];
		Vector3 C = points[V[w]];
		// This is the z of AB × AC. Values not above Epsilon mean collinear or reflex corners, and
		// those are never clipped.
		if (Mathf.Epsilon > (((B.x - A.x) * (C.y - A.y)) - ((B.y - A.y) * (C.x - A.x))))
			return false;
		for (p = 0; p < n; p++) {
			if ((p == u) || (p == v) || (p == w))
				continue;
			Vector3 P = points[V[p]];
			if (InsideTriangle(A, B, C, P))
				return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Checks whether point P lies inside triangle A, B, C.
	/// </summary>
	/// <returns><c>true</c>, if triangle was inside, <c>false</c> otherwise.</returns>
	/// <param name="A">Triangle vertex A.</param>
	/// <param name="B">Triangle vertex B.</param>
	/// <param name="C">Triangle vertex C.</param>
	/// <param name="P">Point to test.</param>
	private static bool InsideTriangle(Vector2 A, Vector2 B, Vector2 C, Vector2 P) {
		// The Vector3 arguments convert to Vector2 on the call, so only x and y take part.
		float ax, ay, bx, by, cx, cy, apx, apy, bpx, bpy, cpx, cpy;
		float cCROSSap, bCROSScp, aCROSSbp;
		
		ax = C.x - B.x; ay = C.y - B.y;
		bx = A.x - C.x; by = A.y - C.y;
		cx = B.x - A.x; cy = B.y - A.y;
		apx = P.x - A.x; apy = P.y - A.y;
		bpx = P.x - B.x; bpy = P.y - B.y;
		cpx = P.x - C.x; cpy = P.y - C.y;
		
		aCROSSbp = ax * bpy - ay * bpx;
		cCROSSap = cx * apy - cy * apx;
		bCROSScp = bx * cpy - by * cpx;
		
		// A point on an edge counts as inside. Such a point blocks the ear, just as a point
		// strictly inside does.
		return ((aCROSSbp >= 0.0f) && (bCROSScp >= 0.0f) && (cCROSSap >= 0.0f));
	}
}
