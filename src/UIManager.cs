/*
 * Switches the game's UI panels and runs the timed game-over sequence; Awake publishes this
 * component as the static Instance. The game-over coroutine shows the score and waits one second.
 * It then computes and credits the money earned, waits two more seconds, and reveals the buttons.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using DarkTonic.MasterAudio;
using UnityEngine.UI;
using ConfigurationExample;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    public GameObject hudPanel;
    public GameObject pausePanel;
    public GameObject gameOverPanel;
    public GameObject gameStartPanel;
    public GameObject gameOverButtons;
    public GameObject helpTipsPanel;
    public GameObject boardButton;


    public Text infoLabel;
    public Text scoreLabelGameOver;
    public Text cashLabelGameOver;

    void Awake()
    {
        Instance = this;
    }

    public void ShowPause()
    {
        pausePanel.SetActive(true);
    }

    public void ShowHud()
    {
        hudPanel.SetActive(true);
        pausePanel.SetActive(false);
    }

    public void ShowInfo(string text)
    {
        infoLabel.text = text;

        // Each call restarts the 3-second clear timer.
        StopCoroutine("HideInfo");
        // Started by name because StopCoroutine by name only stops coroutines that were started by
        // name.
        StartCoroutine("HideInfo");
    }

    IEnumerator HideInfo()
    {
        yield return new WaitForSeconds(3);
        infoLabel.text = string.Empty;
    }

    public void HideHud()
    {
        hudPanel.SetActive(false);
    }

    public void ShowGameOver(float score)
    {
        // Started by name, which allows the single score argument to be passed.
        StartCoroutine("iShowGameOver", score);
    }

    public void DoHelp(bool on)
    {
        if (on)
        {
            helpTipsPanel.SetActive(true);
        }
        else
        {
            helpTipsPanel.SetActive(false);
        }
    }


    IEnumerator iShowGameOver(float score)
    {
        HideHud();

        gameOverPanel.SetActive(true);

        scoreLabelGameOver.text = "Score : " + score.ToString("n0");

        // Wall-clock waits, so unlike WaitForSeconds they still run out when Time.timeScale is 0.
        DateTime timeToShowNextElement = DateTime.Now.AddSeconds(1);

        while (DateTime.Now < timeToShowNextElement)
        {
            yield return null;
        }

        // Convert.ToInt32 rounds half to even, so a score of 1250 gives 62 here, or 250 in the
        // bought or unlocked version.
        int money = Convert.ToInt32(score / 20);


        if (XPSettings.isBoughtVersion || PlayerPrefs.GetInt("Unlock") == 1)
        {
            money = Convert.ToInt32(score / 5);
        }
        // Both the amount shown and the amount credited include money collected during the run.
        money += GameManager.Instance.collectedMoney;

        cashLabelGameOver.text = "Money : $" + money.ToString("n0");

        ConfigurationDirector.Player.Money += money;

        timeToShowNextElement = DateTime.Now.AddSeconds(2);

        while (DateTime.Now < timeToShowNextElement)
        {
            yield return null;
        }

       
        gameOverButtons.SetActive(true);
    }
}
