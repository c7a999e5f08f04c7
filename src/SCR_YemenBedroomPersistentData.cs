/// <summary>
/// Here we shall call the informantion that we want to store
/// </summary>
public class SCR_YemenBedroomPersistentData:PersistentData

{

	public override string GetHomeName()
	{
		return "yemen";
	}

	protected override void Save()
	{
	}

	protected override void Load()
	{

	}

	public override void Update ()
	{
		base.Update ();
	}

}
