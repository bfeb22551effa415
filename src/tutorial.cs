/*
 * Runs a one-time tutorial that shows one panel at a time and saves the reached step under the
 * "tut" PlayerPrefs key. The step methods hide the current panel and show the next, in the order
 * Zoom_tut, zoom_move_tut, shoot_tut, complete_tut.
 */
using UnityEngine;
using UnityEngine.UI;

public class tutorial : MonoBehaviour {

	public GameObject move_tut_panel;
	public GameObject zoom_btn_panel;
	public GameObject zoom_tut_panel;
	public GameObject shoot_tut_panel;

	/// <summary>
	/// Static, so other scripts can read it without a reference; true only between a first-run
	/// Start and complete_tut.
	/// </summary>
	public static bool is_tut_running =false;


	// Use this for initialization
	void Start () {

		if(PlayerPrefs.GetInt ("tut") ==0)
		{
			move_tut_panel.SetActive(true);
			// Saved right away, so quitting midway never shows the tutorial again, because Start
			// checks only for 0.
			PlayerPrefs.SetInt ("tut", 1);
			is_tut_running = true;
		}
	}


	public void move_tut()
	{

	}

	public void Zoom_tut()
	{
		move_tut_panel.SetActive (false);
		zoom_btn_panel.SetActive (true);
		PlayerPrefs.SetInt ("tut", 2);
	}

	public void zoom_move_tut()
	{
		PlayerPrefs.SetInt ("tut", 3);
		zoom_btn_panel.SetActive (false);
		zoom_tut_panel.SetActive (true);
	}

	public void shoot_tut()
	{
		PlayerPrefs.SetInt ("tut", 4);
		zoom_tut_panel.SetActive (false);
		shoot_tut_panel.SetActive (true);
	}

	public void complete_tut()
	{
		PlayerPrefs.SetInt ("tut", 5);
		shoot_tut_panel.SetActive (false);
		is_tut_running = false;
		this.gameObject.SetActive (false);
	}
}
