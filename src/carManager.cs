using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The nine car prefabs a1..c3 (line a, b or c; tier 1 to 3). Each line whose pick is saved in
/// "shopLinePick"+line has that car in use; line a starts with a1.
/// </summary>
public class carManager : MonoBehaviour {
    public GameObject[] ar_car;
    public List<string> ar_useCar = new List<string>();
    string[] lines = { "a", "b", "c" };

    void Awake()
    {
        loadUseCar();
        ui.OnShopClose += loadUseCar;
    }

    public void loadUseCar()
    {
        ar_useCar = new List<string>();
        foreach (string line in lines)
        {
            int tier = PlayerPrefs.GetInt("shopLinePick" + line, line == "a" ? 1 : 0);
            if (tier > 0)
            {
                ar_useCar.Add(line + tier);
            }
        }
    }

    public GameObject sampleToCar(string sample)
    {
        return System.Array.Find(ar_car, car => car.name == sample);
    }
}
