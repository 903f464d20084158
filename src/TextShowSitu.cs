/// <summary>
/// none is 0 and the default value; then GameStart 1 and GameOver 2.
/// </summary>
public enum TextShowSitu
{
    none,
    GameStart,
    GameOver
}
