/*
 * Shows frames per second from a moving average of frame time that moves 10% toward each new
 * frame's time.
 */
using UnityEngine.UI;
using UnityEngine;

public class S_FramesPerSecond : MonoBehaviour
{
    public Text fpsText;
    public float deltaTime = 0.0f;

    // Update is called once per frame
    void Update()
    {
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        float fps = 1.0f / deltaTime;
        fpsText.text = "FPS:" + Mathf.Ceil(fps).ToString();
    }
}
