using UnityEngine;

/// <summary>
/// Counts the level's time down while the game is not paused. At 0 it reports the loss, which
/// leads to the time-extension offer.
/// </summary>
public class TimerScript : MonoBehaviour {

    public static float totalTime;

    void Update()
    {
        if (GamePlayHandler.timepasue == false && totalTime > 0)
        {
            totalTime -= Time.deltaTime;
            if (totalTime <= 0)
            {
                totalTime = 0;
                FindObjectOfType<GamePlayHandler>().GameOverMethod();
            }
        }
    }
}
