/*
 * Exterior persistent data for the brooklyn home that copies its IsNight flag into every neighbour
 * texture selector, once on Load and again every frame.
 */
using UnityEngine;

public class SCR_BrooklynExteriorPersistentData : PersistentData
{
	public Custom_RandomSelectTextureOn[] Neighbours;
	
	public override string GetHomeName()
	{
		return "brooklyn";
	}
	
	protected override void Save()
	{
	}
	
	protected override void Load()
	{
        checkNeighbours();
    }

	public override void Update()
    {
		base.Update();
        // Repeating this each frame keeps the neighbours in step whenever IsNight changes.
        checkNeighbours();

    }

    private void checkNeighbours()
    {
        foreach (var neighbour in Neighbours)
        {
            neighbour.isNight = this.IsNight;
        }
    }
}
