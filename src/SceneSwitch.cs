using UnityEngine;
using UnityEngine.UI;

public class SceneSwitch : MonoBehaviour {
	public int time;
	public int scene;
	public Image loading;
	public GameObject ball;
	// Use this for initialization
	void Start () {
		Invoke("Switch",time);
	}
	void Switch()
	{
		Application.LoadLevel(scene);
	}
	// Update is called once per frame
	void Update () {
		// Fills at 0.2 per second, so empty to full takes five seconds.
		loading.fillAmount+=0.2f*Time.deltaTime;
	}
}
