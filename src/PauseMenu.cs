using UnityEngine;

/// <summary>
/// The pause screen on InputController's MenuControll object; its resume button gives back game
/// time and the HUD.
/// </summary>
public class PauseMenu : MonoBehaviour
{
	public Texture textResume;
	public int pauseStatus = 0;

	private Rect rectBtnResume;

	void Awake ()
	{
		float ratioV = 1 * Screen.height / 720f;
		rectBtnResume = new Rect (Screen.width / 2 - 100 * ratioV, Screen.height / 2 - 50 * ratioV, 200 * ratioV, 100 * ratioV);
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetMouseButtonUp (0) && rectBtnResume.Contains (InputController.GetGUICoorByMousePosit ())) {
			Time.timeScale = 1;
			gameObject.SetActive (false);
			InputController.staticScript.gameObject.SetActive (true);
		}
	}

	void OnGUI ()
	{
		GUI.DrawTexture (rectBtnResume, textResume);
	}

	public int PauseStatus {
		get { return pauseStatus; }
		set { pauseStatus = value; }
	}
}
