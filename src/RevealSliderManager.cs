/*
 * Coordinates the reveal sliders. Each SCR_RevealSliderData registers here, gets a slider spawned
 * from Resources and redistributes layers across the reveal cameras. Every frame, the slider
 * positions bracketed by the master camera's edges are cut into spans, and reveal camera i is
 * given span i. The master camera is switched off as soon as any slider registers.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class RevealSliderManager : MonoBehaviour 
{
	
	const string RevealSliderElementPrefab = "Prefab_RevealSlider";
	
	public static RevealSliderManager Instance;
	
	public SetupData Data;
	
	List<SCR_RevealSliderData> SliderData = new List<SCR_RevealSliderData>();
	
	public List<RevealSliderElement> SliderElements = new List<RevealSliderElement>();
	public List<RevealScissor> RevealCameras = new List<RevealScissor>() { null, null} ;
	
	public Camera MasterCamera;

	public CameraManager Manager;

	bool setMasterCameraLayers;
	
	public void Awake()
	{
		Instance = this;
	}
	
	public void AddSliderData(SCR_RevealSliderData add)
	{
		SliderData.Add(add);
		// The comparator scales differences by 100 and truncates the result, so entries less than
		// 0.01 apart compare as equal.
		SliderData.Sort( (a, b)=> (int)((a.InitialHorizontal - b.InitialHorizontal) * 100));
		
		
		Object sliderRef = Resources.Load(RevealSliderElementPrefab);
		GameObject sliderObject = Instantiate(sliderRef, add.transform.position, add.transform.rotation) as GameObject;
		sliderObject.transform.parent = add.transform.parent;
		sliderObject.name = add.name + " (Generated)";
		RevealSliderElement slider = sliderObject.GetComponentInChildren<RevealSliderElement>();

		slider.Initialize(Data.CameraTargetMain);

		SliderElements.Add(slider);
		// The data object becomes a child of its slider, so it moves with it.
		add.transform.parent = slider.transform;
		
		MasterCamera.enabled = false;
		
		
		// Masks follow sorted slider order: each slider's reveal layer, then the newest entry's
		// far-right layer. Camera i draws the shared layers plus mask i. With one slider, camera 0
		// shows its reveal layer and camera 1 the far-right layer.
		List<LayerMask> mask = new List<LayerMask>();
		foreach(SCR_RevealSliderData data in SliderData) {
			mask.Add( data.RevealLayer);
		}
		mask.Add(add.FarRightLayer);
		int allLayersMask = 0;
		mask.ForEach( a => { allLayersMask |=  a; });
		
		
		LayerMask mainCameraMask = Manager.OriginalMask;
		// The shared layers are the original mask with every reveal layer removed.
		mainCameraMask &= ~allLayersMask;

		for(int i = 0; i < RevealCameras.Count;  i++) {
			if(i < mask.Count){
			
				RevealScissor cam = RevealCameras[i];
				
				int m = mainCameraMask | mask[i];
				
				cam.GetComponent<Camera>().cullingMask = m;
				RevealCameras[i].gameObject.SetActive(true);
			} else {
				RevealCameras[i].gameObject.SetActive(false);
			}
		}
	}
	
	//Nothing heavy should be done per-frame.	
	public void Update () {
		
		SliderElements.Sort ((a, b) => (int)((a.transform.position.x - b.transform.position.x) * 100));

		List<float> positions = new List<float>(SliderData.Count + 2);
		
		
		// Example: the master at x 0 with size 5 and aspect 1.5, plus one slider at 1, gives spans
		// -7.5 to 1 and 1 to 7.5.
		positions.Add(MasterCamera.transform.position.x - MasterCamera.orthographicSize * MasterCamera.aspect);
		
		foreach(RevealSliderElement slider in SliderElements) {
			positions.Add(slider.GetPosition());
		}
		
		positions.Add (MasterCamera.transform.position.x + MasterCamera.orthographicSize * MasterCamera.aspect);
		
		for (int i = 0; i < RevealCameras.Count; i++) {
			
			if (i < SliderData.Count + 1)
				RevealCameras[i].Set(new Vector2(positions[i], positions[i + 1]));
		}
	}
}
