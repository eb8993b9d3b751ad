using GILES;

/// <summary>
/// Tells whether a level is still loading.
/// </summary>
public class LoadingManager : pb_MonoBehaviourSingleton<LoadingManager>
{
    public bool isLoading;
}
