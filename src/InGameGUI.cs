/*
 * Adds a reward of 250 coins to the saved coin total on each call.
 */
using UnityEngine;

public class InGameGUI : MonoBehaviour {
    private int reward_coins = 250;

    public void reward_video_add_coins()
    {
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + reward_coins);
    }
}
