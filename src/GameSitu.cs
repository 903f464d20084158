/// <summary>
/// Situation states; the default value 0 is none, not check.
/// </summary>
public enum GameSitu {
     none,      // 0
     check,     // 1
     control,   // 2
     showResult,    // 3
     over       //4
}
