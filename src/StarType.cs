/// <summary>
/// normal is 0 and the default value; fall is 5000, the same code as BlockerType.fall and
/// ItemType.fall.
/// </summary>
public enum StarType {
     normal = 0,
     fall = 5000
}
