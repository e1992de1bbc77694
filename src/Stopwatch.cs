/*
 * Runs an on-screen stopwatch and a time-slowing control. TimerOn toggles the panel, StartTimer
 * cycles through start, stop and reset, and SlowTime cycles Time.timeScale through three speeds.
 * Update adds every frame's scaled time to totalTime and the time spent not running to pauseTime,
 * and Timer shows their difference. Closing the panel sets timeScale back to 1 and clears the
 * counters.
 */
using UnityEngine.UI;
using UnityEngine;
using TMPro;

public class Stopwatch : MonoBehaviour
{
    public Button timeButton;
    public Button startButton;
    public Button slowButton;
    public float distortionAmount = 0.25f;

    public Canvas stopWatchCanvas;
    public Image clockImage;
    public TextMeshProUGUI timerText;
    public TextMeshProUGUI slowButtonText;
    public TextMeshProUGUI startButtonText;

    public Color selectedColor;

    private bool timerOn;
    private bool timerRunning;
    private float sec;
    private float totalTime;
    private float pauseTime;
    private int timeDistorted;
    private Color oldColor;
    // Start is called before the first frame update
    void Start()
    {
        stopWatchCanvas.enabled = false;
        timerText.enabled = false;
        clockImage.GetComponent<Image>().color = Color.white;
        timerOn = false;
        timerRunning = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Time.deltaTime is scaled, so at a timeScale of 0.25 one real second adds only 0.25 s and
        // the stopwatch measures game time.
        totalTime += Time.deltaTime;
        if(timerRunning == true)
        {
            Timer();
        }
        if(timerRunning == false)
        {
            pauseTime += Time.deltaTime;
        }
    }

    public void TimerOn()
    {
        if(timerOn == false)
        {
            stopWatchCanvas.enabled = true;
            clockImage.GetComponent<Image>().color = Color.white;
            timerOn = true;
            timeDistorted = 0;
            // Saves the button's color so closing the panel can restore it after showing
            // selectedColor.
            oldColor = timeButton.image.color;
            timeButton.image.color = selectedColor;
            slowButtonText.text = "Zzzz";
            startButtonText.text = "START";
        }
        else if(timerOn == true)
        {
            stopWatchCanvas.enabled = false;
            timerOn = false;
            timerText.enabled = false;
            pauseTime = 0;
            totalTime = 0;
            Time.timeScale = 1f;
            timeDistorted = 0;
            timeButton.image.color = oldColor;
            timerRunning = false;
        }
    }

    public void StartTimer()
    {
        // The three branches follow state: hidden text means start, running means stop, and
        // stopped with visible text means reset.
        if(timerRunning == false && timerText.enabled == false)
        {
            totalTime = 0;
            pauseTime = 0;
            timerText.enabled = true;
            clockImage.GetComponent<Image>().color = Color.green;
            timerRunning = true;
            startButtonText.text = "Stop";
        }
        else if(timerRunning == true)
        {
            clockImage.GetComponent<Image>().color = Color.red;
            timerRunning = false;
            // Freezes the display on the last value Timer computed.
            timerText.text = sec.ToString("F2") + " s";
            startButtonText.text = "Reset";
        }
        else if(timerRunning == false && timerText.enabled == true)
        {
            clockImage.GetComponent<Image>().color = Color.white;
            timerRunning = false;
            totalTime = 0;
            pauseTime = 0;
            timerText.enabled = false;
            startButtonText.text = "START";
        }

    }
    public void SlowTime()
    {
        
        // timeDistorted cycles 0, 1, 2 and back to 0. With the default 0.25, the scales are 0.25,
        // then 0.0625, then 1.
        if(timeDistorted == 0)
        {
            Time.timeScale = distortionAmount;
            timeDistorted = 1;
            slowButtonText.text = "Zzzzzzzz";
        }
        else if(timeDistorted == 1)
        {
            Time.timeScale = distortionAmount/4;
            timeDistorted = 2;
            slowButtonText.text = "Normal";
        }
        else
        {
            Time.timeScale = 1f;
            timeDistorted = 0;
            slowButtonText.text = "Zzzz";
        }
    }
    private void Timer()
    {
        // Both counters are zeroed at start and pauseTime does not grow while running, so after 5
        // s of game time this shows "5.00 s".
        sec = totalTime - pauseTime;
        timerText.text = sec.ToString("F2") + " s";
    }
}
