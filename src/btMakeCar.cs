/*
 * On click, asks game to make car number num from the carManager conversion of the sample that
 * waitCar currently holds.
 */
using UnityEngine;

public class btMakeCar : MonoBehaviour {
    public int num;
    public game game;
    public carManager cm;
    public waitCar waitCar;

    void Awake()
    {
    }
    void OnEnable () {
    }
    void OnDisable () {
    }

    public void OnBtClick()
    {
        game.makeCar(num, cm.sampleToCar(waitCar.getSample()));
    }
}
