/// <summary>
/// The first Load in a run resets "goatGoneLeft" and "hasHat" to false; a static flag keeps later
/// loads from repeating the reset.
/// </summary>
public class SCR_YemenPersistentData:PersistentData
{
	static	bool	hasEntered	=false;
	public override string GetHomeName()
	{
		return "yemen";
	}

	protected override void Save()
	{

	}

	protected override void Load()
	{
		if(!hasEntered) {

			hasEntered = true;
			SetBool("goatGoneLeft",false);
			SetBool("hasHat",false);
		}

		GetBool("goatGoneLeft",a=>{
			print("goatGoneLeft "+a);
		});
	}

}
