// Animator parameter names, used as Controller.x.ToString().
public enum Controller
{
    FoundObject,
    CanLookForToy,
    LookForToy,
    Find,
    IndexToFind,
    IndexOfActivities,
    InMasterbedroom,
    InLaundryroom
}
