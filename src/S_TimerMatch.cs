/*
 * Counts elapsed match time by adding each frame's Time.deltaTime, and writes minutes and whole
 * seconds as "MM:SS" to timerText when it is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class S_TimerMatch : MonoBehaviour
{
    public Text timerText;
    private float secondsCount;
    private int minuteCount;
    private int hourCount;

    // Update is called once per frame
    void Update()
    {
        UpdateTimerUI();
    }

    public void UpdateTimerUI()
    {

        secondsCount += Time.deltaTime;
        if (timerText != null)
        {
            timerText.text = minuteCount.ToString("00") + ":" + ((int)secondsCount).ToString("00");
        }

        // Seconds reset to exactly 0, dropping any fraction past 60; for example, 60.02 becomes 0.
        if (secondsCount >= 60)
        {
            minuteCount += 1;
            secondsCount = 0;
        }
        else if (minuteCount >= 60)
        {
            hourCount += 1;
            minuteCount = 0;
        }
    }
}
