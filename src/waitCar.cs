using UnityEngine;

/// <summary>
/// The next car: a sample drawn at random among the cars in use, drawn afresh on a mode change.
/// </summary>
public class waitCar : MonoBehaviour {
    public carManager cm;
    public string sample;

    void Awake()
    {
        game.OnModeChage += drawSample;
    }

    public string getSample()
    {
        string tmp = sample;
        drawSample();
        return tmp;
    }

    void drawSample()
    {
        sample = cm.ar_useCar[Random.Range(0, cm.ar_useCar.Count)];
    }
}
