/*
 * A laundry item with four states, each shown by the sprite at the matching enum index. A static
 * list of every enabled item lets each new item ignore collisions with all the others. Container
 * records which machine currently holds the item.
 */
using UnityEngine;
using System.Collections.Generic;

public class CUSTOM_Laundry : MonoBehaviour
{
	static List<CUSTOM_Laundry> LaundryList = new List<CUSTOM_Laundry>();
	
	public enum LaundryState
	{
		Dirty, Wet, Dry, Folded
	}

	public LaundryState State;
	/// <summary>
	/// Needs one sprite per state, in enum order: Dirty 0, Wet 1, Dry 2, Folded 3.
	/// </summary>
	public Sprite[] StateSprites;

	private bool isOverlapping = false;

	[HideInInspector]
	public CUSTOM_LaundryMachine Container;

	public void Start()
	{
        GetComponent<SpriteRenderer>().sprite = StateSprites[(int)State];
	}

	public void OnEnable()
	{
		// Each item ignores every item enabled before it, so every pair is covered. It is added
		// only after the loop, so it never pairs with itself.
		foreach(var l in LaundryList)
			Physics2D.IgnoreCollision(GetComponent<Collider2D>(), l.GetComponent<Collider2D>());

		LaundryList.Add(this);
	}

	public void OnDisable()
	{
		LaundryList.Remove(this);
	}

    public void SetState(LaundryState setState)
    {
        // Rejects two moves: Dirty straight to Dry, and Folded from any state except Dry. So Dirty
        // must go Wet, then Dry, then Folded. A rejected call changes neither the state nor the
        // sprite.
        if ((setState == LaundryState.Dry && State == LaundryState.Dirty) || (setState == LaundryState.Folded && State != LaundryState.Dry))
            return;

        State = setState;
        GetComponent<SpriteRenderer>().sprite = StateSprites[(int)setState];
    }
}
