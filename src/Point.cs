/*
 * A singly linked node holding a position and the next node.
 */
using UnityEngine;

internal class Point {
	public Vector3 p;
	public Point next;
}
