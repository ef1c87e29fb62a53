using UnityEngine;

public class AppController : MonoBehaviour {

    /// <summary>
    /// True while a Vungle ad is on screen; VungleScript clears it when the ad ends.
    /// </summary>
    public static bool adShowing = false;
}
