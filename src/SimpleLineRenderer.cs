/*
 * Stretches a sprite into a line between the Start and End transforms, in edit mode too. The
 * sprite is invisible until its first layout. Update lays it out again whenever an end or an
 * offset changes, and on every frame during the first second after enabling.
 */
using UnityEngine;
using GlobalsExtensions;

[ExecuteInEditMode]
[RequireComponent(typeof(SpriteRenderer))]
public class SimpleLineRenderer : MonoBehaviour 
{
	public Transform Start;
	public Transform End;
	public float Thickness = 0.1f;

	[Range(0f, 1f)]
	public float StartOffset;

	[Range(0f, 1f)]
	public float EndOffset;
	
	private Vector3 prevStart;
	private Vector3 prevEnd;
	private float prevStartOffset;
	private float prevEndOffset;
	private float initialTime;
	private bool hasBeenUpdated = false;

	public void Awake()
	{
		GetComponent<SpriteRenderer>().SetAlpha(0f);
	}

	public void OnEnable()
	{
		initialTime = Time.fixedTime;
	}

	public void Update()
	{
		if(Start != null && End != null)
		{
			if(prevStartOffset != StartOffset || prevEndOffset != EndOffset || Start.position != prevStart || End.position != prevEnd || Time.fixedTime - initialTime < 1)
			{
				if( ! hasBeenUpdated)
				{
					GetComponent<SpriteRenderer>().SetAlpha(1f);
				}
				hasBeenUpdated = true;
				Sprite sprite = GetComponent<SpriteRenderer>().sprite;
				// Turns world lengths into multiples of the sprite's width; e.g. a sprite 50
				// pixels wide at 100 pixels per unit is 0.5 units wide, so the factor is 2.
				float ppu = sprite.pixelsPerUnit / sprite.rect.size.x;

				Vector2 start = new Vector2(Start.position.x, Start.position.y);
				Vector2 end = new Vector2(End.position.x, End.position.y);

				// Each offset trims its end toward the other end as a fraction of the line; 0.1 at
				// both ends shortens it by 20%.
				Vector2 startPosLerped = Vector2.Lerp(start, end, StartOffset);
				Vector2 endPosLerped = Vector2.Lerp(end, start, EndOffset);

				start = startPosLerped;
				end = endPosLerped;

				Vector2 line = (start + end) / 2;

				transform.position = new Vector3(line.x, line.y, Start.position.z);
				transform.localScale = new Vector3(Thickness * ppu, (start - end).magnitude * ppu, 1f);
				transform.rotation = Quaternion.identity;
				Vector2 diff = start - end;
				// Atan2 gives the line's angle in radians, converted here to degrees; the extra 90
				// turns the sprite's y axis, which carries the length, onto the line.
				transform.Rotate( Vector3.forward, Mathf.Atan2(diff.y, diff.x) / (Mathf.PI * 2) * 360 + 90);
	

				prevStart = Start.position;
				prevEnd = End.position;
				prevStartOffset = StartOffset;
				prevEndOffset = EndOffset;
			}
		}
	}

	public void SetVisible(bool visible)
	{
		GetComponent<Renderer>().enabled = visible;
	}
}
