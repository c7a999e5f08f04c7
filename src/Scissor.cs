using UnityEngine;

public class Scissor : MonoBehaviour {

	public Rect scissorRect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);

	public static void SetScissorRect (Camera cam, Rect r) {
		if (r.x < 0) {
		    r.width += r.x;
		    r.x = 0;   
		}
		if (r.y < 0) {
		    r.height += r.y;
		    r.y = 0;
		}
		r.width = Mathf.Min(1-r.x, r.width);
		r.height = Mathf.Min(1-r.y, r.height);
	 	// Set up the rect and reset the camera so it
		// returns the projection matrix we want
		cam.rect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);
		cam.ResetProjectionMatrix();
		// Now grab the projection matrix so we can
		// build on top of it
		Matrix4x4 sm = cam.projectionMatrix;
		// Now we'll setup the rect so the rendering will be
		// squished or stretched into the portion we want.
		cam.rect = r;
		Matrix4x4 squisher = Matrix4x4.TRS(
		      new Vector3(1.0f / r.width - 1.0f,
		                  1.0f / r.height - 1.0f, 0.0f),
		      Quaternion.identity,
		      new Vector3(1.0f / r.width, 1.0f / r.height, 1.0f));
		// The trickiest part - offsetting the image.
		// TRS just doesn't seem to do exactly what we
		// want here, the left and right won't go to
		// -1 and 1 so instead I apply a translate to
		// the middle of the image square first then
		// apply the ratio of the viewable area to do
		// the offset.   This works without the screen
		// rect and ResetProjectMatrix first but how to
		// calculate the translation amount requires
		// some creative use of the y=mx+b (line) style
		// math - play around with the screen rect and
		// see if you can figure it out.
		Matrix4x4 translator = Matrix4x4.TRS(
			  new Vector3(-r.x * 2.0f / r.width,
		                  -r.y * 2.0f / r.height, 0.0f),
		      Quaternion.identity, Vector3.one);
		// Finally we put it all together to apply to the camera
		cam.projectionMatrix = translator * squisher * sm;
	 }

	public void SetScissorRectImmediately(Rect r){
		scissorRect = r;
		SetScissorRect(this.GetComponent<Camera>(), r);
	}
	void OnPreRender () {
		SetScissorRect(this.GetComponent<Camera>(), scissorRect);
	}
}
