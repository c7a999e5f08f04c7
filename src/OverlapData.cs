/*
 * Per-collider overlap record: step last seen, whether ongoing, and the collider.
 */
using UnityEngine;

public class OverlapData
{
	public bool IsActive;
	public int UpdateCount;
	public Collider2D Other;

	public OverlapData(int updateCount, Collider2D other)
	{
		IsActive = true;
		UpdateCount = updateCount;
		Other = other;
	}
}
