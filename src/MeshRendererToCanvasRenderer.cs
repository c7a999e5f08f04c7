/*
 * Every frame, including in the editor, copies the shared mesh and shared materials of a
 * MeshFilter and MeshRenderer into this object's CanvasRenderer so the UI can draw them. Disabling
 * the component clears that copy.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent(typeof (CanvasRenderer))]
public class MeshRendererToCanvasRenderer : MonoBehaviour
{
    private void LateUpdate()
    {
        MeshFilter iMesh = GetComponent<MeshFilter>();
        MeshRenderer iMeshRenderr = GetComponent<MeshRenderer>();
        CanvasRenderer iCanvas = GetComponent<CanvasRenderer>();
		
		if(iMesh == null)
		{
			// The first child is used as a fallback, and if it has no MeshFilter either, nothing
			// is copied this frame.
			iMesh = transform.GetChild(0).GetComponent<MeshFilter>();
        	iMeshRenderr = transform.GetChild(0).GetComponent<MeshRenderer>();
		}
		
		if(iMesh)
		{
	        Mesh iSharedMesh = iMesh.sharedMesh;
	
	        iCanvas.SetMesh(iSharedMesh);
	
	        Material[] iSharedMats = iMeshRenderr.sharedMaterials;
	        // Resized only when the count differs, so that every slot is then refilled by index.
	        if (iCanvas.materialCount != iSharedMats.Length)
	            iCanvas.materialCount = iSharedMats.Length;
	
	        for (int i = 0; i < iSharedMats.Length; i++)
	            iCanvas.SetMaterial(iSharedMats[i], i);
		}
    }

    private void OnDisable()
    {
        CanvasRenderer iCanvas = GetComponent<CanvasRenderer>();

        iCanvas.SetMesh(null);
        iCanvas.Clear();
    }
}
