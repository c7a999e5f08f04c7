/*
 * Sends a dragged item back to its start when it is released at world y of -4 or lower, and sets
 * its collider's trigger flag on press and on return. The press and release events are subscribed
 * only while the component is enabled. Awake records the position that ReturnToHome restores.
 */
using TouchScript.Gestures;
using UnityEngine;

	/// <summary>
	/// adds object back to inventory after it's being released from start position.
	/// It assumes that the object's raycast target is off or omitted
	/// </summary>
	[RequireComponent(typeof(PressGesture))]
	[RequireComponent(typeof(ReleaseGesture))]
	public class RaycastAfterRelease : MonoBehaviour {
		
		public string sortingLayerName = "Interior";
		public int orderNumber = 5;
		public bool  rayCastTargetOriginalOn = true;
		
		private Vector3 originalPosition;
		
		protected virtual void Awake () {
			originalPosition = transform.position;
		}
		
		protected virtual void OnEnable () {
			if(GetComponent<ReleaseGesture>() != null)
				GetComponent<ReleaseGesture>().Released += handlerReleased;
				
			if(GetComponent<PressGesture>() != null)
				GetComponent<PressGesture>().Pressed += handlerPressed;
		}
		
		protected virtual void OnDisable() {
			if(GetComponent<ReleaseGesture>() != null)
				GetComponent<ReleaseGesture>().Released -= handlerReleased;
			
			if(GetComponent<PressGesture>() != null)
				GetComponent<PressGesture>().Pressed -= handlerPressed;
			
		}
		
		void SetOrderInLayer() {
			SpriteRenderer spriteRenderer = GetComponentInChildren<SpriteRenderer>();
			
			if (sortingLayerName != null && spriteRenderer != null) {
				spriteRenderer.sortingLayerName = sortingLayerName;
				
				spriteRenderer.sortingOrder = orderNumber;
				
				MonoBehaviour.print(gameObject.name + spriteRenderer.sortingLayerName +" "+spriteRenderer.sortingOrder);
			}
		}
		
		protected virtual void handlerReleased (object sender, System.EventArgs e) {
			// Only a release at y -4 or below sends the item home; anywhere above that, it stays
			// where it was dropped.
			if(transform.position.y <= -4) {
				ReturnToHome();
			}
		}
	

		protected virtual void handlerPressed(object sender, System.EventArgs e) {
			disableItemCollider();
			// Needs a RedisplayOnTouch component on this same object, or this line throws.
			gameObject.GetComponent<RedisplayOnTouch>().selectItem();
		}
		
		protected void ReturnToHome() {
			transform.position = new Vector3(originalPosition.x, originalPosition.y, originalPosition.z);
			disableItemCollider();

		}
		
		/// <summary>
		/// Sets isTrigger to rayCastTargetOriginalOn on this object's collider or, if it has none,
		/// on the first collider among its children. With the default of true, the item no longer
		/// collides physically.
		/// </summary>
		void disableItemCollider() {
			if(GetComponent<Collider>()) {
				GetComponent<Collider>().isTrigger = rayCastTargetOriginalOn;
			}
			else if(GetComponentInChildren<Collider>()) {
				GetComponentInChildren<Collider>().isTrigger = rayCastTargetOriginalOn;
			}	
		}
	}
