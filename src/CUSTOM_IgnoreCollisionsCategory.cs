using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Use this to ignore Collisions wity a certain Category. Add the Category as a string.
/// </summary>
public class CUSTOM_IgnoreCollisionsCategory : MonoBehaviour {


	/// <summary>
	/// Categories named by key, with a list of the colliders inside the category
	/// </summary>
	internal static Dictionary<string, List<CUSTOM_IgnoreCollisionsCategory>> Categories = new Dictionary<string, List<CUSTOM_IgnoreCollisionsCategory>>();


	/// <summary>
	/// the category of this collider.
	/// </summary>
	public string Category = string.Empty;
	void OnEnable()
	{
		if(Category != string.Empty)
		{
			if(Categories.ContainsKey(Category))
			{
				// Ignore all the collisions from this category
				Categories[Category].ForEach(a => {
					Physics2D.IgnoreCollision(GetComponent<Collider2D>(),a.GetComponent<Collider2D>());
				})
				;
			}
			else
			{
				// Create the category if it does not exist
				Categories[Category] = new List<CUSTOM_IgnoreCollisionsCategory>();
			}

			// Add the Category
			Categories[Category].Add(this);
		}

	}

	void OnDisable()
	{
		if(Categories.ContainsKey(Category))
			// Remove self from the category
		{
			Categories[Category].Remove(this);
		}
	}
}
