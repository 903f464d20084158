/// <summary>
/// Formats countdowns for the labels.
/// </summary>
public class MyTime
{
    public static readonly MyTime instance = new MyTime();

    /// <summary>
    /// Seconds as "mm:ss", e.g. 90 gives "01:30"; minutes go past 59 rather than wrapping.
    /// </summary>
    public string changeSeconds(int seconds)
    {
        return (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }
}
