using UnityEngine;

/// <summary>
/// Text panel of the gesture samples: the help text and the latest status line.
/// </summary>
public class SampleUI : MonoBehaviour
{
    public string helpText = string.Empty;

    public string StatusText { get; set; }
}
