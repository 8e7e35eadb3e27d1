using UnityEngine;
using System.Collections;

/// <summary>
/// monoBehaivor 필요함
/// 
/// ## 적용방법 ##
/// - onTimerTick 핸들러를 추가하면 매초마다 timerLoop 메소드를 실행시킵니다.
/// time_manager.onTimerTick += timerProc;
/// 
/// time_manager.timer 로 가져올 수 있는 타이머값입니다.
/// </summary>
public class time_manager : MonoBehaviour {

    public static time_manager instance;

    void Start () {
        StartCoroutine(co_tick());
    }

    public delegate void eventTimerTick();
    public static event eventTimerTick onTimerTick;
    public IEnumerator co_tick()
    {
        while (true)
        {
            if (onTimerTick != null)
            {
                onTimerTick();
            }
            // Subscribers run once at start, then about every second.
            yield return new WaitForSeconds(1f);
        }
    }
    
    /// <summary>
    /// 현재의 타이머 상황을 가져옵니다. 초단위 입니다.
    /// </summary>
    public static long timer
    {
        get
        {
            // Ticks are 100 ns units, so dropping the last seven digits gives whole local seconds,
            // e.g. 636000000001234567 becomes 63600000000.
            return long.Parse(System.DateTime.Now.Ticks.ToString().Substring(0, System.DateTime.Now.Ticks.ToString().Length - 7));
        }
    }
}
