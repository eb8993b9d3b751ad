/// <summary>
/// The project's Unity layers, by layer index.
/// </summary>
public enum LayerType
{
    Grabable = 8
}
