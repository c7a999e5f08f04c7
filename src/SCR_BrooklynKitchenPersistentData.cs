/// <summary>
/// Persistent data for the home named brooklyn; Save and Load do nothing.
/// </summary>
public class SCR_BrooklynKitchenPersistentData : PersistentData 
{
    public override string GetHomeName()
    {
        return "brooklyn";
    }

    protected override void Save()
    {
    }

    protected override void Load()
    {
    }
}
