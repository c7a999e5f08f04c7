using UnityEngine;

public class BrooklynNeighbors : MonoBehaviour {

	// If isNight is true, lights should start flipping	
	public bool isNight;
	
	// 5 Neigbors 
	public GameObject[] neighbors;
	
	// Light array list
	private GameObject[][] neighborLights;
	
	private int currentNeighbor;
	
	private bool isPlayingSequence;
	
	public float lightTimer;
	public float sequenceTimer;
	public float sequenceLightTimer;
	public float initialDelay;
	
	public float sequenceDelay = 30f; // 30 seconds
  public float sequenceLightDelay = 5f; // 5 seconds

	// Light to start the sequencing
	private int FIRST_FLOOR_LIGHT = 7;
	private int indexOfSequenceLights = 7;
	
	// Number or neighbors and lights
	private int TOTAL_NEIGHBORS = 5;
	private int TOTAL_LIGHTS = 10;

	void Awake(){
		neighborLights = new GameObject[TOTAL_NEIGHBORS][];
		
		for (int i = 0; i < neighbors.Length; i++) {
			neighborLights[i] = new GameObject[TOTAL_LIGHTS];
			int lightIndex = 0;
			foreach (Transform child in neighbors[i].transform) {
				neighborLights[i][lightIndex] = child.gameObject;
				lightIndex++;
			}
		}
	}
	
	// Initialize with start time
	void Start(){
		lightTimer = Time.time;
		sequenceTimer = Time.time;
	}
	
	// Checks whether it's night, then use dampen choose random neighbor to start lighting
  void FixedUpdate()
  {
    if (isNight)
    {
      var diff = Time.time - lightTimer;
      if (diff > initialDelay && diff < (initialDelay + 0.1f))
      {
        TurnOnNeighborLight();
      }

      if (isPlayingSequence)
      {
        diff = Time.time - sequenceLightTimer;
        if (diff > sequenceLightDelay && diff < (sequenceLightDelay + 0.5f))
        {
          PlayNeighborSequence();
        }
      }
      else
      {
        diff = Time.time - sequenceTimer;
        if (diff > sequenceDelay && diff < (sequenceDelay + 0.5f))
        {
          StartNeighborSequence();
          isPlayingSequence = true;
        }
      }
    }
    else
    {
      for (int i = 0; i < neighbors.Length; i++)
      {
        int lightIndex = 0;
        foreach (Transform child in neighbors[i].transform)
        {
          neighborLights[i][lightIndex].GetComponent<Renderer>().enabled = false;
          lightIndex++;
        }
      }
      lightTimer = Time.time;
      sequenceTimer = Time.time;
      sequenceLightTimer = Time.time;
    }
  }
	
	// Turns a Neighborlight on and off
	private void TurnOnNeighborLight (){
		
		int indexNeighbor = GerRandomNeighbor();
		int indexLight = GerRandomLight();
		
		neighborLights[indexNeighbor][indexLight].GetComponent<Renderer>().enabled =
			!neighborLights[indexNeighbor][indexLight].GetComponent<Renderer>().enabled;
			
		lightTimer = Time.time;
		
	}
	
	// Starts the neigbor light sequence on a neightbor
	private void StartNeighborSequence(){
		if (!isPlayingSequence){
			currentNeighbor = GerRandomNeighbor();
			neighborLights[currentNeighbor][FIRST_FLOOR_LIGHT].GetComponent<Renderer>().enabled = true;
			indexOfSequenceLights = FIRST_FLOOR_LIGHT;
			sequenceLightTimer = Time.time;
		}
	}
	
	// Turns off the last light and turns on the next light
	private void PlayNeighborSequence(){
		neighborLights[currentNeighbor][indexOfSequenceLights].GetComponent<Renderer>().enabled = false;
		indexOfSequenceLights--;
		neighborLights[currentNeighbor][indexOfSequenceLights].GetComponent<Renderer>().enabled = true;
		sequenceLightTimer = Time.time;
		
		if (indexOfSequenceLights == 0){
			indexOfSequenceLights = 0;
			isPlayingSequence = false;
			sequenceTimer = Time.time;
		}
	}
	
	// Returns a random neighbor
	int GerRandomNeighbor(){
		float value = UnityEngine.Random.Range(0, TOTAL_NEIGHBORS);
		return (Mathf.FloorToInt(value));
	}
	
	// Gets a random light index
	int GerRandomLight(){
		float value = UnityEngine.Random.Range(0, TOTAL_LIGHTS);
		return (Mathf.FloorToInt(value));
	}	
}
