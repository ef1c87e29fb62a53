using UnityEngine;

/// <summary>
/// On each ball: the Player touching it collects it. Collecting the level's target clears the level.
/// </summary>
public class BallPoints : MonoBehaviour {

    public static int points = 0;

    void Awake()
    {
        points = 0;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            points += 1;
            gameObject.SetActive(false);
            if (points == GamePlayHandler.CurrentPoint)
            {
                FindObjectOfType<GamePlayHandler>().GameCompleteMethod();
            }
        }
    }
}
