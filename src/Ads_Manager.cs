/*
 * Gives a one-time starter pack of currencies and items on the first run and keeps a single
 * instance alive across scenes. Its buttons play a rewarded video through AndroidTool, and when
 * the video succeeds they add a fixed amount to a PlayerPrefs balance.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ads_Manager : MonoBehaviour
{   
	#region Member Variables
	  private static Ads_Manager ads = null;
    #endregion
    private void Start()
    {
             // FirstPlayGame runs before Single, so a duplicate instance also reaches it; the
             // MyFirstPlay flag stops the grant from repeating.
             FirstPlayGame();
             Single();
    }
    private void FirstPlayGame()
    {
        // A missing key reads as 0, so on a fresh install CASH goes from 0 to 250, GOLD to 30 and
        // ENERGY to 50.
        if (PlayerPrefs.GetInt("MyFirstPlay") == 0)
        {
            PlayerPrefs.SetInt("CASH",PlayerPrefs.GetInt("CASH") + 250);
            PlayerPrefs.SetInt("GOLD", PlayerPrefs.GetInt("GOLD") + 30);
            PlayerPrefs.SetInt("ENERGY", PlayerPrefs.GetInt("ENERGY") + 50);
            PlayerPrefs.SetInt("GRENADE", PlayerPrefs.GetInt("GRENADE") + 4);
            PlayerPrefs.SetInt("HEALTHKIT", PlayerPrefs.GetInt("HEALTHKIT") + 6);
            PlayerPrefs.SetInt("MyFirstPlay", 1);
        }
    }
	#region unity single
	private void Single()
	{
		if(ads != null)
		{
			Destroy(gameObject);
			return;
		}
		ads = this;
		DontDestroyOnLoad(gameObject);
	}
	#endregion
    public void WatchVideoCash()
    {
        // GetCash is stored as the callback and runs only when AndroidTool reports the video as
        // successful.
        AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick,GetCash);
    }

    public void WatchVideoGOLD()
    {
        AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick, GetGold);

    }

    public void WatchVideoENERGY()
    {
        AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick, GetEnergy);
    }

    void GetCash()
    {
        PlayerPrefs.SetInt("CASH",PlayerPrefs.GetInt("CASH") + 1200);
    }

    void GetGold()
    {
        PlayerPrefs.SetInt("GOLD", PlayerPrefs.GetInt("GOLD") + 120);
    }

    void GetEnergy()
    {
        PlayerPrefs.SetInt("ENERGY", PlayerPrefs.GetInt("ENERGY") + 50);
    }
}
