using UnityEngine;
using GlobalsExtensions;

// Fades the SpriteRenderers of the target and its children. UI.Image is not supported.
public class ACTION_FadeOut : ActionEvent {


	public GameObject Target;
	public float Duration = 1;
	public bool DestroyWhenFinished = true;
	public float PreDelay = 0;

	float beginTime;
	bool isRunning;

	public override void OnEvent(){
		
		if( !isRunning ){
			beginTime = Time.time;

			isRunning = true;

			if( Target == null ){
				Target = gameObject;
			}

			// Stops when it is no longer moving (or is moving slowly).
			if( Target.GetComponent<SCR_InGameObject>() != null ){
				if( Target.GetComponent<Rigidbody2D>().velocity.sqrMagnitude < 0.01f )
					Target.GetComponent<SCR_InGameObject>().AddPhysicsData( this, null, null, null, 0 );
			}
		}
	}

	public void Update(){

		if( isRunning && Target != null ){
			float deltaTime = Time.time - beginTime - PreDelay;
			float alpha = deltaTime / Duration;

			float setColorTo = Mathf.Clamp01( 1 - alpha );

			// Apply to all children...
			var targetRenderers = Target.GetComponents<SpriteRenderer>();
			targetRenderers.ForEach( a => a.color = new Color( a.color.r, a.color.g, a.color.b, setColorTo) );
			var childrenRenderes = Target.GetComponentsInChildren<SpriteRenderer>();
			childrenRenderes.ForEach( a => a.color = new Color( a.color.r, a.color.g, a.color.b, setColorTo) );
			

			// Also ignore collider?
			if( Target.GetComponent<Collider2D>() != null && alpha > 0 &&  !Target.GetComponent<Collider2D>().isTrigger ){
				Target.GetComponent<Collider2D>().isTrigger = true;
			}

			if( DestroyWhenFinished )
				Target.GetComponentsInChildren<ParticleSystem>().ForEach( a => a.Stop() );

			if( alpha > 1 ){
				if( DestroyWhenFinished ){
					if( Target.GetComponentsInChildren<ParticleSystem>().FirstOrDefault( a => a.IsAlive() ) == null ||
					   alpha > 5 ){ // Give up after five times the duration.

						Target.GetComponentsInChildrenByInterface<IOnWillDestroy>().ForEach( a => a.OnWillDestroy() );
						
						// Okay, now we kill it.
						Destroy( Target.gameObject );
						isRunning = false;
					}
				}else{
					isRunning = false;
				}
			}
		}
	}
}
