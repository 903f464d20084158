/// <summary>
/// Contract for something that can be shown and hidden, with no arguments or results.
/// </summary>
public interface IMask {
    void Show();
    void Hide();
}
