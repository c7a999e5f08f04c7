/*
 * Activates each dumpling trigger in list order, with a random 1.5 to 3.5 second pause before each
 * one.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class CUSTOM_DumplingPot : ActionEvent {

	public List<TRIGGER_OnDirectEvent> Dumplings;
	
	public override void OnEvent(){
		StartCoroutine(BoilDumplings());
	}
	
	private IEnumerator BoilDumplings(){
		
		var index = 0;
		while (index < Dumplings.Count){
			// The pause comes before every activation, including the first. Three dumplings take
			// between 4.5 and 10.5 seconds in total.
			yield return new WaitForSeconds(Random.Range(1.5f, 3.5f));
			Dumplings[index].ExternalActivate();
			
			index++;
		}
	}
}
