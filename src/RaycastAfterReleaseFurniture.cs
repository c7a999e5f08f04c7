/*
 * Returns a whole furniture hierarchy to its start unless it is dropped over one of the sandbox
 * colliders. Pressing enables the sandboxes. Releasing, or falling at 1 unit per second or faster,
 * tests cuItem's bounds against each sandbox, sends everything home when none overlaps, and
 * disables the sandboxes again.
 */
using UnityEngine;

public class RaycastAfterReleaseFurniture : RaycastAfterRelease {
	public string sortingLayerName = "Interior";
	public int orderNumber = 5;

	
		public Collider[] sandBox;
		public BoxCollider cuItem;
		private Vector3[] originalPosition;
		private int intersect;
		private Rigidbody rigid;
		#region from RaycastAfterRelease
		void Awake() {
		
		
			intersect = 0;
			
			// Holds one slot for the root plus one per Transform returned, and that list includes
			// the root itself. ReturnToHome replays the slots in the same order, so the hierarchy
			// must not change in between.
			originalPosition = new Vector3[GetComponentsInChildren<Transform>().Length + 1];
			int count = 0;
			originalPosition[count++] = transform.position;
			foreach( Transform t in GetComponentsInChildren<Transform>()) {
				originalPosition[count++] = t.position;
			}
			
			for (int i=0; i < sandBox.Length; i++) {
				sandBox[i].enabled = false;
			}
			
			rigid = GetComponentInChildren<Rigidbody>();
		}
		
		protected override void handlerPressed (object sender, System.EventArgs e) {
			base.handlerPressed (sender, e);
		
			for (int i=0; i < sandBox.Length; i++) {
				sandBox[i].enabled = true;
			}			
		}
		
		protected override void handlerReleased (object sender, System.EventArgs e) {
			// The base call runs the base class's own ReturnToHome, which restores only the root
			// and sets its collider flag.
			base.handlerReleased (sender, e);

			for(int i=0; i < sandBox.Length; i ++) {
				bool intersects = false;
				
				intersects = sandBox[i].bounds.Intersects(cuItem.bounds);
				Debug.Log(intersects);
				if(!intersects) {
					intersect ++;
					
				}
				// intersect counts the sandboxes missed so far, so it reaches sandBox.Length only
				// on the last sandbox and only if every one missed. With three sandboxes and one
				// hit, it peaks at 2 and the item stays.
				if(intersect >= sandBox.Length) {
					ReturnToHome();
				}
						sandBox[i].enabled = false;
			}
			intersect = 0;
		}
		
		
		
		void Update() {
		if(rigid.velocity.y <= -1) {
			for (int i=0; i < sandBox.Length; i++) {
				
				// Enabled before the test because a disabled collider reports empty bounds.
				sandBox[i].enabled = true;
				
				
				bool intersects = false;
				
				intersects = sandBox[i].bounds.Intersects(cuItem.bounds);
				if(!intersects) {
					intersect ++;
					
				}
				if(intersect >= sandBox.Length) {
					ReturnToHome();
				}
						sandBox[i].enabled = false;
			}
			intersect = 0;
		}
		}

		
		void SetOrderInLayer() {
			SpriteRenderer spriteRenderer = GetComponentInChildren<SpriteRenderer>();
			
			if (sortingLayerName != null && spriteRenderer != null) {
				spriteRenderer.sortingLayerName = sortingLayerName;
				
				spriteRenderer.sortingOrder = orderNumber;
				
				MonoBehaviour.print(gameObject.name + spriteRenderer.sortingLayerName +" "+spriteRenderer.sortingOrder);
			}
		}
		
		void ReturnToHome() {
			
			int count = 0;
			transform.position = originalPosition[count ++];
			foreach( Transform t in GetComponentsInChildren<Transform>()) {
				t.position = originalPosition[count++];
			}
			SetOrderInLayer();
		}
		#endregion	
}
