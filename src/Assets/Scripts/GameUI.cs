/*
 * Runs a level scene's UI and input. The level number is parsed from the text after the first
 * underscore in the active scene name. Each Update polls three ButtonHeld components and routes
 * moves and jumps to whichever of the blue and red players is current. Remaining gems are
 * recounted by tag, and the pause and end-of-level panels are toggled here. Level transitions
 * update DataManager, spend lives and request ads through SDKManager. The LevelStar on the same
 * object times the run and starts on the first move, jump or swap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System;

public class GameUI : MonoBehaviour
{
    [HideInInspector]
    public int curLvl;

    public Text taskRed;
    public Text taskBlue;
    public Text taskGreen;
    public string[] details;
    public Text levelDetail;

    public Image SwapImage;
    public Sprite[] SwapSprites;
    public GameObject SkipButton;
    public GameObject LifeShop;

    public GameObject Pause;
    public GameObject Vic;
    public GameObject Lose;
    public GameObject Revive;



    public Image BG;

    public PlayerBase playerBlue;
    public PlayerBase playerRed;
    public PlayerBase curPlayer;

    public ButtonHeld rightHeld;
    public ButtonHeld leftHeld;
    public ButtonHeld jumpHeld;
  
    private void Awake()
    {
       // Scales the object named Map_ plus the parsed level number; int.Parse drops leading zeros,
       // so a suffix of 05 looks for Map_5.
       GameObject.Find("Map_"+int.Parse(SceneManager.GetActiveScene().name.Split('_')[1])).transform.localScale = new Vector2(1.5f,1.5f);
    }
    private void Start()
    {
        // InitPlayers assigns curPlayer, which Update and CameraFollow read every frame.
        InitUIDetails();
        InitPlayers();
        InitUITasks();

        SDKManager.Instance.ActiveBanner(true);

    }

    private void OnDisable()
    {
        SDKManager.Instance.ActiveBanner(false);
    }

    void InitUIDetails()
    {
       curLvl = int.Parse(SceneManager.GetActiveScene().name.Split('_')[1]);

        if (curLvl >= 20)
        {
            SkipButton.SetActive(false);
        }
        else
        {
            SkipButton.SetActive(true);
        }

        // details is indexed directly by level number, so it needs more entries than the highest
        // level up to 10; levels above 10 get no text.
        if (curLvl <= 10)
        {
            levelDetail.text = details[curLvl];
        }
        else
        {
            levelDetail.text = "";
        }

    }

    void InitUITasks()
    {
        // Counts whatever objects carry each gem tag at the moment this runs and shows those
        // counts as the remaining tasks.
        taskRed.text = GameObject.FindGameObjectsWithTag("DioRed").Length.ToString();
        taskBlue.text= GameObject.FindGameObjectsWithTag("DioBlue").Length.ToString();
        taskGreen.text = GameObject.FindGameObjectsWithTag("DioGreen").Length.ToString();

        // Levels without green gems hide the green counter's parent.
        if (taskGreen.text.Equals("0"))
        {
            taskGreen.transform.parent.gameObject.SetActive(false);
        }
    }
    public void UpdateCurTasks()
    {
        SoundManager.Instance.overridePlayOneShot(SoundType.DIAMOND);
        InitUITasks();
    }

    public bool IsCurTaskOver(int TaskIndex)
    {
        // Index 1 means red, 2 means blue and any other value means green; a task counts as done
        // when its displayed count reads "0".
        if (TaskIndex.Equals(1))
        {
            if (taskRed.text.Equals("0"))
                return true;
            else
                return false;
        }
        else if(TaskIndex.Equals(2))
        {
            if (taskBlue.text.Equals("0"))
                return true;
            else
                return false;
        }
        else
        {
            if (taskGreen.text.Equals("0"))
                return true;
            else
                return false;
        }
    }

    public void Pausem()
    {
        // A timeScale of 0 freezes scaled time, including the WaitForSeconds in LevelStar's timer;
        // the exit paths set it back to 1.
        Time.timeScale = 0;
        Pause.SetActive(true);
        SDKManager.Instance.AdShowRequest_Unity(ADSort.IMAGE, 1001, "");
    }

    public void UnPausem()
    {
        Time.timeScale = 1;
        Pause.SetActive(false);
        SDKManager.Instance.AdShowRequest_Unity(ADSort.IMAGE, 1, "");
    }

    public void Home()
    {
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        SceneManager.LoadScene("Main");
    }
    public void Replay()
    {
        // With fewer than 6 lives the shop opens instead; otherwise 6 lives are spent and the
        // current scene reloads.
        if (!DataManager.Instance.isHasLife)
        {
            LifeShop.gameObject.SetActive(true);
        }
        else
        {
            if (Time.timeScale == 0)
            {
                Time.timeScale = 1;
            }
            DataManager.Instance.useLife();
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
    public void Next()
    {
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        // Unlocks the next level and then loads the next build index, so scene order in the build
        // settings has to match level order.
        DataManager.Instance.UpdateCurLvl(curLvl+1);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
        SDKManager.Instance.AdShowRequest_Unity(ADSort.IMAGE, 1, "");
    }

    public void NextByAd()
    {
        // Advancing is left to NextByAdCallBack, which is handed to SDKManager to invoke.
        SDKManager.Instance.OnADClick(NextByAdCallBack);
    }

    public void NextByAdCallBack()
    {
       
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        DataManager.Instance.UpdateCurLvl(curLvl + 1);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1); 
    }


    public void NextFullLifeByAD()
    {
        SDKManager.Instance.OnADClick(NextFullLifeByADCallBack);
    }

    public void NextFullLifeByADCallBack()
    {
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        // Adds 60 lives on top of the current count before moving on.
        DataManager.Instance.addLife(60);
        DataManager.Instance.UpdateCurLvl(curLvl + 1);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void OnRevive()
    {
        Revive.SetActive(true);
        // Stops the LevelStar timer coroutine while the revive panel is shown.
        GetComponent<Revive>().StartCurRevive();
        GetComponent<LevelStar>().StopAllCoroutines();
    }

    public void OnVic()
    {
        DataManager.Instance.UpdateCurLvl(curLvl + 1);
        Vic.SetActive(true);
        // GmOvStart stops the timer and scores stars from the elapsed time.
        GetComponent<LevelStar>().GmOvStart();
        SDKManager.Instance.AdShowRequest_Unity(ADSort.IMAGE, 1001, "");
    }

    public void OnLose()
    {
        Lose.SetActive(true);
        SDKManager.Instance.AdShowRequest_Unity(ADSort.IMAGE, 1001, "");
    }

    public void DelayMethod(Action action,float delay)
    {
        StartCoroutine(IeDelayMethod(action, delay));
    }


    /// <summary>
    /// WaitForSeconds uses scaled time, so the delay does not elapse while the game is paused.
    /// </summary>
    IEnumerator IeDelayMethod(Action action, float delay)
    {
        yield return new WaitForSeconds(delay);
        action();
    }


    private void InitPlayers()
    {
        BG = GameObject.FindGameObjectWithTag("BackGround").GetComponent<Image>();
        playerBlue = GameObject.FindGameObjectWithTag("PlayerBlue").GetComponent<PlayerBase>();
        playerRed = GameObject.FindGameObjectWithTag("PlayerRed").GetComponent<PlayerBase>();
        curPlayer = playerBlue;
        BG.color = new Color(0.4f, 0.6f, 1, 1);
    }

    private void Update()
    {
        Move();
        Jump();
    }
    public void Swap()
    {
        // A swap counts as an action that starts the level timer.
        GetComponent<LevelStar>().OnStartTimeCount();
        if (curPlayer.playerType == PlayerType.BLUE)
            curPlayer = playerRed;
        else
            curPlayer = playerBlue;

        if (curPlayer.playerType == PlayerType.BLUE)
        {
            BG.color = new Color(0.4f, 0.6f, 1, 1);
            SwapImage.overrideSprite = SwapSprites[0];
        }
        else
        {
            BG.color = new Color(1f, 0.4f, 0.4f, 1);
            SwapImage.overrideSprite = SwapSprites[1];
        }
        print(BG.color);

        // If a direction button is already held, the newly selected player steps that way at once;
        // left is checked first.
        if (leftHeld.buttonType == ButtonType.HELD)
        {
            curPlayer.MoveOnce(false);
        }
        else if(rightHeld.buttonType == ButtonType.HELD)
        {
            curPlayer.MoveOnce(true);
        }

        // The player left behind gets its animation reset.
        if(curPlayer.Equals(playerBlue))
        {
            playerRed.ResetAnimate();
        }
        else
        {
            playerBlue.ResetAnimate();
        }
    }
    public void Jump()
    {
        // Jump is called on every frame the button reads DOWN, which lasts up to 0.3 s after the
        // press or until release.
        if (jumpHeld.buttonType == ButtonType.DOWN)
        {
            curPlayer.Jump();
            GetComponent<LevelStar>().OnStartTimeCount();
        }
    }
    public void Move()
    {
        // A fresh press takes one step and is forced to HELD right away, so later frames take the
        // continuous Move path; right wins when both buttons are pressed.
        if (rightHeld.buttonType == ButtonType.DOWN)
        {
            RightMoveOnce();
            rightHeld.buttonType = ButtonType.HELD;
            GetComponent<LevelStar>().OnStartTimeCount();
        }
        else if (leftHeld.buttonType == ButtonType.DOWN)
        {
            LeftMoveOnce();
            leftHeld.buttonType = ButtonType.HELD;
            GetComponent<LevelStar>().OnStartTimeCount();
        }
        else if (rightHeld.buttonType == ButtonType.HELD) {
            RightMove();
        }
        else if (leftHeld.buttonType == ButtonType.HELD)
        {
            LeftMove();
        }
    }
    
    public void RightMove()
    {
        curPlayer.Move(true);
    }

    public void RightMoveOnce()
    {
        curPlayer.MoveOnce(true);
    }
    public void LeftMove()
    {
        curPlayer.Move(false);
    }
    public void LeftMoveOnce()
    {
        curPlayer.MoveOnce(false);
    }

    public void RestCurPlayerToIdle()
    {
        curPlayer.ResetToIDLE();
    }
}
