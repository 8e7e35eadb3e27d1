using UnityEngine;

/// <summary>
/// The notification text in ui.language; the first language it knows is the fallback.
/// </summary>
public class localizer : MonoBehaviour {
    public SystemLanguage[] ar_language;
    public string[] ar_sample;

    public string sample {
        get
        {
            int i = System.Array.IndexOf(ar_language, ui.language);
            return ar_sample[i < 0 ? 0 : i];
        }
    }
}
