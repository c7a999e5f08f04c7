// Marks a component that fires its object's actions (TriggerExtensions.SendEvent).
public interface ITrigger
{
}
