/// <summary>
/// Reward itemmodel.
/// </summary>
public class RewardItemModel
{
    /// <summary>
    /// Holds only a display name for one reward entry.
    /// </summary>
    public string name;
}
