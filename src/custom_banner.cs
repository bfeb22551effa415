/*
 * Shows one randomly picked banner from an array when the object starts, and gives button handlers
 * to hide the whole object, pass a message to the object tagged "ads_obj", or open a store page on
 * Android for a given package id.
 */
using UnityEngine;

public class custom_banner : MonoBehaviour
{
    public UnityEngine.GameObject[] banners;
   
    private void Start()
    {
        gameObject.tag = "custom_banner";

        screen_change();
    }

  

    #region close_banner

    public void close_btn_banner()
    {
        gameObject.SetActive(false);
    }
    #endregion

    public void screen_change()
    {
        for (int i = 0; i < banners.Length; i++)
        {
            // Every banner is hidden first, so exactly one is visible after the pick.
            banners[i].SetActive(false);
        }

        int temp_rand;
        // The integer Random.Range excludes its upper bound, so with 3 banners temp_rand is 0, 1
        // or 2; banners must not be empty.
        temp_rand = Random.Range(0, banners.Length);


        banners[temp_rand].SetActive(true);

    }

    #region  for destroy start coroutines

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private void OnApplicationQuit()
    {
        StopAllCoroutines();
    }

    #endregion

    #region more games panel.....

    public void more_game_pressed_1()
    {
        // Needs an active object tagged "ads_obj"; SendMessage runs its call_from_banner method.
        GameObject.FindGameObjectWithTag("ads_obj").SendMessage("call_from_banner");
    }
    #endregion

    #region internet open link....
    public void open_link(string pkg_id)
    {
        // Only Android opens a page.
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + pkg_id);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {

        }

    }
    #endregion

  

    

}
