/*
 * Reuses the pour animation base but plays its legacy animation as a loop.
 */
using UnityEngine;

public class CUSTOM_AnimRotateLoop : ANIM_PourAnimation
{

	protected override LegacyAnimType GetAnimType ()
	{
		return LegacyAnimType.Loop;
	}
}
