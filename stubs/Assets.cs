// Stand-ins for two store assets: the car-physics asset's settings (RCC_Settings), which choose how
// the car is steered, and the camera-follow script (SmoothFollow), which GamePlayHandler switches off.
using UnityEngine;

public class RCC_Settings
{
    public static RCC_Settings instance = new RCC_Settings();
    public bool useSteeringWheelForSteering;
    public bool useAccelerometerForSteering;
}

public class SmoothFollow : MonoBehaviour { }
