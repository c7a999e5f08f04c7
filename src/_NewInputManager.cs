/*
 * Creates and manages the input probes. Each frame it adds a UserInputMobile for every new finger.
 * It then queues a single-finger probe for each input in its first frame and drains the queue. For
 * each queued request, it destroys existing probes that share any finger, then creates one probe
 * per registered camera. Each new probe is chained to the previously created one through
 * ForwardLayer, so earlier cameras act as the layers in front.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class _NewInputManager : MonoBehaviour
{
    public static _NewInputManager Instance;
    public List<CameraData> TopHighest = new List<CameraData>();
    
    const string InputObjectSingle = "Prefab_InputObjectSingle";
    const string InputObjectZoom = "Prefab_InputObjectZoom";
    
    List<CreateInputObjectData> createData = new List<CreateInputObjectData>();

    public void Awake()
    {
        Instance = this;
            
        Input.simulateMouseWithTouches = false;
        Physics2D.changeStopsCallbacks = false;
    }
        
    public void AddCamera(CameraData depth)
    {
        // Inserting at index 0 puts the newest camera first, and it becomes the front layer for
        // probes created later.
        TopHighest.Insert(0, depth);
    }

    public void RemoveCamera(CameraData depth)
    {
        TopHighest.Remove(depth);
    }

    public void CreateInputObject<T>(params UserInput[] input) where T : InputObject
    {
        System.Type type = typeof(T);
        CreateInputObjectData add = new CreateInputObjectData(type, input);
        // Requests with a matching Hashcode are merged, so two probes queuing the same zoom in one
        // frame produce one request.
        if (createData.Find(a => a.Hashcode == add.Hashcode) == null)
        {
            createData.Add(add);
        }
    }

    public InputObject[] GetInputObjects()
    {
        return GetComponentsInChildren<InputObject>();
    }

    public UserInput[] GetUserInputs()
    {
        return GetComponents<UserInput>();
    }
    
    public void Update()
    {
        foreach(Touch touch in Input.touches)
        {
            if (gameObject.GetComponents<UserInputMobile>().Find(a => a.fingerId == touch.fingerId) == null)
            {
                UserInputMobile input = gameObject.AddComponent<UserInputMobile>();
                input.Initialize(touch.fingerId);
            }
        }

        foreach (UserInput input in GetComponents<UserInput>())
        {
            // A UserInput's time stays 0 until its first LateUpdate adds deltaTime, so this
            // selects inputs added during this frame.
            if (input.time == 0) // Frame print
            {
                // Create (hopefully) blank InputObject, which should then notify other InputObjects.
                CreateInputObject<InputObjectSingle>(new UserInput[] { input });
            }
        }

        CreateInputObjectData[] add = createData.ToArray();
        // Any request queued while probes initialize below, such as a zoom from
        // InputObjectSingle.Initialize, stays in the list for the next frame.
        createData.Clear(); // Clear this AFTER converting.

		foreach(CreateInputObjectData create in add)
		{
            InputObject[] inputObjects = GetInputObjects();
            foreach (InputObject i in inputObjects)
            {
				// Any probe using one of the request's fingers is removed, so starting a zoom
				// replaces both single probes.
				if (i.RawInput.Find(x => create.Input.Find(y => x.fingerId == y.fingerId)))
				{
					Destroy(i.gameObject);
				}
            }

            InputObject prev = null;
            foreach (CameraData camera in TopHighest)
            {
                if (create.Type == typeof(InputObjectZoom))
                {
                    InputObjectZoom mul = Framework.Instantiate<InputObjectZoom>(InputObjectZoom, this.transform);
                    mul.InputA = create.Input[0];
                    mul.InputB = create.Input[1];
                    mul.RawInput = create.Input;
                    mul.Viewer = camera.Camera;
                    // The first camera gets no forward layer; each later camera's probe is blocked
                    // by the probe of the camera before it.
                    mul.ForwardLayer = prev;
                    prev = mul;
                    mul.Initialize();
                }
                else
                {
                    InputObjectSingle sin = Framework.Instantiate<InputObjectSingle>(InputObjectSingle, this.transform);
                    sin.Input = create.Input[0];
                    sin.RawInput = create.Input;
                    sin.Viewer = camera.Camera;
                    sin.ForwardLayer = prev;
                    prev = sin;
                    sin.Initialize();
                }                
            }
		}
    }
}
