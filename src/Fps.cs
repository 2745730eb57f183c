/*
 * Shows frames per second, averaged over half-second windows, on a UILabel on the same object.
 * Without a label, the component disables itself.
 */
using UnityEngine;

public class Fps : MonoBehaviour
{

    float updateInterval = 0.5f;
 
    float accum;
    float frames;
    float timeleft;
 
    void Start()
    {
        if(!GetComponent<UILabel>())
        {
            enabled = false;
            return;
        }
 
        timeleft = updateInterval;
    }
 
    void Update()
    {
        timeleft -= Time.deltaTime;
        if (Time.timeScale > 0)
            accum += Time.timeScale / Time.deltaTime;
        ++frames;
 
        if (timeleft <= 0.0)
        {
         GetComponent<UILabel>().text = "" + (accum / frames).ToString("f2");
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
}
