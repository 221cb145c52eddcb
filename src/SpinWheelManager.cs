/*
 * Runs a prize wheel. A spin picks a random slot, rotates this object's transform along an
 * animation curve to that slot over five seconds, and then shows the reward panel for the slot's
 * prize code; _CollectButton adds the matching amount to PlayerPrefs. A spin costs 5 gold, uses a
 * free-spin flag that comes back after 12 hours, or is started by the ad callback. The free-spin
 * flag and its timestamp live in PlayerPrefs, while itemNumber carries the chosen slot from the
 * spin to the collect step.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class SpinWheelManager : MonoBehaviour
{
    public static SpinWheelManager Instance;

    public GameObject rewardPanel, grenadePanel, cashPanel, goldPanel, energyPanel;
    public Text timeText;

    /// <summary>
    /// Prize codes per slot: 1 or 6 is energy, 2 or 4 is gold, 3 or 7 is cash, and 5 or 8 is a
    /// grenade. Any other code shows no panel and grants nothing.
    /// </summary>
    public List<int> prize;
    public AnimationCurve animationCurve;
    bool spinning;
    int anglePerItem;
    int itemNumber;

    [HideInInspector]
    public bool isFreeSpin;

    /// <summary>
    /// Starts at 0, so a free spin takes it to -1 and locks at once. After GiveReward sets it to 2,
    /// two free spins run before the lock (2 to 1, then 1 to 0).
    /// </summary>
    int freeSpins;

    private void OnDisable()
    {
        rewardPanel.SetActive(false);
    }

    void Start()
    {
        MakeSingleton();
        if (PlayerPrefs.GetInt("FIRSTTIMESPIN").Equals(0))
        {
            PlayerPrefs.SetInt("FIRSTTIMESPIN", 1);
            PlayerPrefs.SetInt("FREESPIN", 1);
        }
        // Integer division: 8 slots give 45 degrees each.
        anglePerItem = 360 / prize.Count;
    }

    private void Update()
    {
        if (PlayerPrefs.GetInt("FREESPIN").Equals(0))
        {
            DateTime oldDate = Convert.ToDateTime(PlayerPrefs.GetString("SPINTIME"));
            DateTime newDate = DateTime.Now;

            TimeSpan difference = newDate.Subtract(oldDate);
            // Once 12 hours have passed since SPINTIME, the free spin is restored. Until then the
            // label counts down from 11:59:59; for example, 1h 20m 30s elapsed shows 10:39:29.
            if (difference.TotalHours >= 12)
            {
                PlayerPrefs.SetInt("FREESPIN", 1);
            }
            timeText.text = string.Format("{00:00}:{01:00}:{02:00}", 11 - difference.Hours, 59 - difference.Minutes, 59 - difference.Seconds);
        }
        else
        {
            timeText.text = string.Format("{00:00}:{01:00}:{02:00}", 0, 0, 0);
        }
    }

    void MakeSingleton()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    void ShowPanel(GameObject panelToShow)
    {
        grenadePanel.SetActive(false);
        cashPanel.SetActive(false);
        goldPanel.SetActive(false);
        energyPanel.SetActive(false);
        panelToShow.SetActive(true);
    }

    IEnumerator SpinWheel(float time, float maxAngle)
    {
        spinning = true;
        float timer = 0.0f;
        float startAngle = transform.eulerAngles.z;
        // maxAngle becomes a distance from the current angle, so the wheel ends at the absolute
        // target wherever it started. Slot 3 of 8 gives 1800 + 135 = 1935, five full turns plus
        // 135 degrees.
        maxAngle = maxAngle - startAngle;
        while (timer < time)
        {
            float angle = maxAngle * animationCurve.Evaluate(timer / time);
            transform.eulerAngles = new Vector3(0.0f, 0.0f, angle + startAngle);
            timer += Time.deltaTime;
            yield return 0;
        }
        // Snaps to the exact target, since the loop exits before the curve is evaluated at its
        // end.
        transform.eulerAngles = new Vector3(0.0f, 0.0f, maxAngle + startAngle);

        spinning = false;
        rewardPanel.SetActive(true);
        if (prize[itemNumber] == 1 || prize[itemNumber] == 6)
        {
            ShowPanel(energyPanel);
        }
        else if (prize[itemNumber] == 2 || prize[itemNumber] == 4)
        {
            ShowPanel(goldPanel);
        }
        else if (prize[itemNumber] == 3 || prize[itemNumber] == 7)
        {
            ShowPanel(cashPanel);
        }
        else if (prize[itemNumber] == 5 || prize[itemNumber] == 8)
        {
            ShowPanel(grenadePanel);
        }
    }

    public void GiveReward()
    {
        freeSpins = 2;
        PlayerPrefs.SetInt("FREESPIN", 1);
        timeText.text = string.Format("{00:00}:{01:00}:{02:00}", 0, 0, 0);
    }

    public void _FreeButton()
    {
        MusicController.Instance.PlayButtonSound();
        if (PlayerPrefs.GetInt("FREESPIN").Equals(1) && spinning == false)
        {
            itemNumber = UnityEngine.Random.Range(0, prize.Count);
            float angle = 1800 + itemNumber * anglePerItem;
            freeSpins--;
            if (freeSpins <= 0)
            {
                // SPINTIME is written before FREESPIN becomes 0, so Update has a timestamp to
                // parse once the flag is cleared.
                PlayerPrefs.SetString("SPINTIME", DateTime.Now.ToString());
                PlayerPrefs.SetInt("FREESPIN", 0);
            }
            StartCoroutine(SpinWheel(5, angle));
        }
    }

    public void _SpinButton()
    {
        MusicController.Instance.PlayButtonSound();
        if (PlayerPrefs.GetInt("GOLD") >= 5 && spinning == false)
        {
            // Gold is deducted and the labels refreshed before the spin starts; with under 5 gold,
            // or while a spin is running, nothing happens.
            PlayerPrefs.SetInt("GOLD", PlayerPrefs.GetInt("GOLD") - 5);
            MainMenuManager.Instance.UpdateText();
            itemNumber = UnityEngine.Random.Range(0, prize.Count);
            float angle = 1800 + itemNumber * anglePerItem;
            StartCoroutine(SpinWheel(5, angle));
        }
    }

    public void _WatchVideoButton()
    {
        AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick, WatchEnd);
    }
    /// <summary>
    /// Runs when AndroidTool invokes it as the ad callback; it spins without charging gold or using
    /// a free spin.
    /// </summary>
    void WatchEnd()
    {
        isFreeSpin = true;
        MusicController.Instance.PlayButtonSound();
        if (spinning == false)
        {
            itemNumber = UnityEngine.Random.Range(0, prize.Count);
            float angle = 1800 + itemNumber * anglePerItem;
            StartCoroutine(SpinWheel(5, angle));
        }
    }

    /// <summary>
    /// Uses the slot chosen by the last spin: energy +10, gold +5, cash +200, grenade +1.
    /// </summary>
    public void _CollectButton()
    {
        MusicController.Instance.PlayButtonSound();
        if (prize[itemNumber] == 1 || prize[itemNumber] == 6)
        {
            PlayerPrefs.SetInt("ENERGY", PlayerPrefs.GetInt("ENERGY") + 10);
        }
        else if (prize[itemNumber] == 2 || prize[itemNumber] == 4)
        {
            PlayerPrefs.SetInt("GOLD", PlayerPrefs.GetInt("GOLD") + 5);
        }
        else if (prize[itemNumber] == 3 || prize[itemNumber] == 7)
        {
            PlayerPrefs.SetInt("CASH", PlayerPrefs.GetInt("CASH") + 200);
        }
        else if (prize[itemNumber] == 5 || prize[itemNumber] == 8)
        {
            PlayerPrefs.SetInt("GRENADE", PlayerPrefs.GetInt("GRENADE") + 1);
        }
        MainMenuManager.Instance.UpdateText();
        rewardPanel.SetActive(false);
    }
}
