/// <summary>
/// Three bar directions; LEFT_TO_RIGHT is 0 and the default value, UP_TO_DOWN is 2.
/// </summary>
public enum barDirYype {
     LEFT_TO_RIGHT,
     RIGHT_TO_LEFT,
     UP_TO_DOWN
}
