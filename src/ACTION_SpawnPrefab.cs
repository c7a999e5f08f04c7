using UnityEngine;

// Spawns a prefab at the spawn point of target action prefab.
public class ACTION_SpawnPrefab : ActionEvent
{
	[Header("To inherit velocity a Rigidbody2D is required.")]
	public bool InheritVelocity;
	public bool AsChild;
	public bool SetRotation = true;
	public GameObject Spawn;
	[HideInInspector]public GameObject Instance;

	internal float Delay = 0;

	bool hasTriggered;

	public override void OnEvent (){
		if( Spawn != null ){
			SpawnPrefab();
		}
	}

	protected void SpawnPrefab()
	{
		var rotation = SetRotation ? transform.rotation : Quaternion.identity;
		Instance = Instantiate( Spawn, transform.position, rotation );
		Instance.name = Spawn.name;
		
		// Give the velocity of this ACTION_SpawnPrefab objects Rigidbody2D.
		if( InheritVelocity ){
			foreach( Rigidbody2D rb in Instance.GetComponentsSelfChildren<Rigidbody2D>() ){
				rb.velocity = GetComponent<Rigidbody2D>().GetPointVelocity( rb.worldCenterOfMass );
				rb.angularVelocity = GetComponent<Rigidbody2D>().angularVelocity;
			}
		}
		
		// Make the object a child of this object, inherit the scale.
		if( AsChild ){
			Instance.transform.parent = transform;
			Instance.transform.localScale = Spawn.transform.localScale;
		}
	}
}
