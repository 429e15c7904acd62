/// <summary>
/// Physics layers the scripts check by number.
/// </summary>
public enum GameLayer
{
    Cosmonaut = 8
}
