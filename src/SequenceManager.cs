/*
 * Base component for tap-driven sequences. Each TapGesture tap on the same GameObject calls the
 * AnimateStateN override that matches currentState. Subclasses must move currentState forward
 * themselves, because here only the reset changes it.
 */
using UnityEngine;
using TouchScript.Gestures;

public class SequenceManager : MonoBehaviour {

  public bool resetState;
  protected int currentState;
  public int maxStates = 10;

  void FixedUpdate()
  {
    // While resetState stays true, Reset runs and currentState returns to 0 on every fixed step,
    // so the flag must be cleared before taps can progress.
    if(resetState)
    {
      Reset();
      currentState = 0;
    }
  }

  void OnEnable() {
    GetComponent<TapGesture>().Tapped += tappedHandler;
  }
  void OnDisable() {
      GetComponent<TapGesture>().Tapped -= tappedHandler;
  }

  private void tappedHandler(object sender, System.EventArgs e) {
    switch(currentState)
    {
      case 1:
        AnimateState1();
      break;
      case 2:
        AnimateState2();
      break;
      case 3:
        AnimateState3();
      break;
      case 4:
        AnimateState4();
      break;
      case 5:
        AnimateState5();
      break;
      case 6:
        AnimateState6();
      break;
      case 7:
        AnimateState7();
      break;
      case 8:
        AnimateState8();
      break;
      case 9:
        AnimateState9();
      break;
      case 10:
        AnimateState10();
      break;
      default:
        // Reached for state 0 and for any state above 10.
        print ("SequenceManager: DEFAULT STATE");
        break;
    }
  }

  protected virtual void AnimateState1()
  {
    
  }

  protected virtual void AnimateState2()
  {
    
  }

  protected virtual void AnimateState3()
  {
    
  }

  protected virtual void AnimateState4()
  {
    
  }

  protected virtual void AnimateState5()
  {
    
  }

  protected virtual void AnimateState6()
  {
    
  }

  protected virtual void AnimateState7()
  {
    
  }

  protected virtual void AnimateState8()
  {
    
  }

  protected virtual void AnimateState9()
  {
    
  }

  protected virtual void AnimateState10()
  {
    
  }

  protected virtual void Reset()
  {
    
  }
}
