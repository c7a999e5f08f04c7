/*
 * Fades a separate dirt sprite to match the cleaning stage an Animator is moving into. On each
 * frame in which the Animator layer is mid-transition, Update reads the tag of the next state. It
 * then sets dirtySprite's alpha for that stage and keeps its colour channels.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Layers; 
using TouchScript.Gestures;
using UnityEngine.Sprites;
using UnityEngine.Serialization;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using TouchScript.Events;
using UnityEngine.UI;
using System.Security.Policy;


	public class CleaningObjectController : MonoBehaviour  {
		

		public bool changeColorOnSeparateSprite = true;
		public SpriteRenderer dirtySprite;
		
		public float alphaCleanState1 = 0.6f;
		public float alphaCleanState2 = 0.3f;
		protected bool ResetToDirty;
		
		/// <summary>
		/// The member names double as Animator state tags through ToString, so renaming a member
		/// breaks matching with the tags set on the states.
		/// </summary>
		public enum ControllerState {
			dirty,
			aThirdClean,
			twoThirdsClean,
			clean
		};
		
		public float alphaClean;
		
		
		protected Animator animator;
		/// <summary>
		/// Defaults to 0, the Animator's base layer.
		/// </summary>
		protected int animatorLayerIndex;
		
		private Color curColor;
		

		

		// Use this for initialization
		protected virtual void Start () {
			animator = GetComponent<Animator>();
		}
		
		// Update is called once per frame
		protected virtual void Update () {
			if (animator) {
				if(animator.IsInTransition(animatorLayerIndex)) {
					// Only the state being entered matters, so the alpha jumps to that stage's
					// value at the start of the transition rather than fading gradually.
					AnimatorStateInfo nextstateInfo =  animator.GetNextAnimatorStateInfo (animatorLayerIndex);
					if(changeColorOnSeparateSprite) {
						curColor = dirtySprite.color;
					}
					// Alpha by stage: dirty 1, aThirdClean alphaCleanState1 (0.6 by default),
					// twoThirdsClean alphaCleanState2 (0.3), clean 0.
					if(nextstateInfo.IsTag(ControllerState.dirty.ToString())) {
						if(changeColorOnSeparateSprite) {
							Color color = new Color(curColor.r, curColor.g, curColor.b, 1);
							dirtySprite.color = color; 
						}
					}else if(nextstateInfo.IsTag(ControllerState.aThirdClean.ToString())) {
						if(changeColorOnSeparateSprite) {
							Color colorState_1 = new Color(curColor.r, curColor.g, curColor.b, alphaCleanState1);
							dirtySprite.color = colorState_1;
						}
					} else if(nextstateInfo.IsTag(ControllerState.twoThirdsClean.ToString())) {
						if(changeColorOnSeparateSprite) {
							Color colorState_2 = new Color(curColor.r, curColor.g, curColor.b, alphaCleanState2);
							dirtySprite.color = colorState_2;
						}
					} else if(nextstateInfo.IsTag(ControllerState.clean.ToString())) {
						if(changeColorOnSeparateSprite) {
							Color colorState_3 = new Color(curColor.r, curColor.g, curColor.b, 0);
							dirtySprite.color = colorState_3;
						}	
					}
					else {
						print("next state is not of any tag we know");
					}
				}
			}
			else {
				// Logged on every frame while no Animator is found.
				print(" cannot find Animator component");
			}  
		}
		
		
	} 
