using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;

[CustomEditor(typeof(SCR_RelativePositioning))]
public class SCR_RelativePositioningCustomDrawer : Editor {
	private void OnSceneGUI() {
		SCR_RelativePositioning AP = (SCR_RelativePositioning)target;
		Vector3 calculatedPoint = AP.transform.position;
		if (UnityEditor.Tools.current == Tool.Rotate)
			return;
		if (UnityEditor.Tools.current == Tool.Move) {

			EditorGUI.BeginChangeCheck();
			Vector3 newPosition = Handles.FreeMoveHandle(AP.transform.position, Quaternion.identity, .75f, Vector3.zero, Handles.CircleHandleCap);
			if (EditorGUI.EndChangeCheck()) {
				Undo.RecordObject(target, "Move Point");
				AP.transform.position = newPosition;
				AP.calculatePercentages();
			}
		} else if (UnityEditor.Tools.current == Tool.Scale) {
			AP.calculateAnchorPosition();
		}

		Handles.color = Color.yellow;
		Handles.DrawLine(AP.transform.position, AP.anchorPoint + AP.offset);
		Handles.color = Color.red;
		var ap2 = AP.anchorPoint;
		Handles.DrawDottedLine(AP.anchorPoint + AP.offset, ap2, 4.0f);

	}
}
#endif
public class SCR_RelativePositioning : MonoBehaviour {
	public float xPercent, yPercent;
	private BoxCollider2D _cameraCollider;
	private float _scale;
	private Vector2 _lowerLeft, _upperLeft, _lowerRight, _upperRight;
	public Vector3 anchorPoint = new Vector3(0f, 0f, 0f);
	public Vector3 offset = new Vector3(0f, 0f, 0f);
	public float handleSize = 1.5f;

	// Use this for initialization
	void Start() {
		_cameraCollider = (BoxCollider2D)FindObjectOfType<SetupData>().CameraTargetMain.GetComponent<Collider2D>();

		//x position
		float anchorX = ((_cameraCollider.bounds.size.x * xPercent) + _cameraCollider.bounds.min.x);

		//y position
		float anchorY = ((_cameraCollider.bounds.size.y * yPercent) + _cameraCollider.bounds.min.y);

		transform.position = new Vector3(anchorX - offset.x, anchorY - offset.y, transform.position.z);
	}

	//Recalculate % placement from fixed co-ordinates
	public void calculatePercentages() {
		_cameraCollider = (BoxCollider2D)FindObjectOfType<SetupData>().CameraTargetMain.GetComponent<Collider2D>();
		var min = _cameraCollider.bounds.min;
		anchorPoint = transform.position + offset;
		xPercent = (anchorPoint.x - min.x) / _cameraCollider.bounds.size.x;
		yPercent = (anchorPoint.y - min.y) / _cameraCollider.bounds.size.y;
	}

	public void calculateAnchorPosition() {
		_cameraCollider = (BoxCollider2D)FindObjectOfType<SetupData>().CameraTargetMain.GetComponent<Collider2D>();

		//x position
		float anchorX = ((_cameraCollider.bounds.size.x * xPercent) + _cameraCollider.bounds.min.x);

		//y position
		float anchorY = ((_cameraCollider.bounds.size.y * yPercent) + _cameraCollider.bounds.min.y);
		anchorPoint = new Vector2(anchorX, anchorY);

	}
}
