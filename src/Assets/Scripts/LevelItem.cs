/*
 * Labels one level button on a paged select grid, locks levels past the reached one and shows its
 * stored star sprite; Awake must run before OnPageChanged because it caches the star image.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LevelItem : MonoBehaviour
{
    int curIndex;

    private int curStar
    {
        get
        {
            return DataManager.Instance.GetcurlvlStar(curIndex);
        }
    }

    private Image curStarImage;


    public void OnPageChanged(int curPage)
    {
        // Ten buttons per page: page 2, sibling index 4 gives (2-1)*10+5 = level 15.
        curIndex = (curPage - 1) * 10 + (transform.GetSiblingIndex() + 1);
        GetComponentInChildren<Text>().text = curIndex.ToString("00");
        if (curIndex>DataManager.Instance.curLvl)
        {
            transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(1).gameObject.SetActive(false);
        }

        if (curStar.Equals(0))
        {
            curStarImage.gameObject.SetActive(false);
        }
        else
        {
            curStarImage.gameObject.SetActive(true);
            // A star count of n picks sprite n-1, so one star uses the first sprite.
            curStarImage.overrideSprite = FindObjectOfType<PopLevelSlect>().StarSprites[curStar - 1];
        }

    }


    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(()=> {
            FindObjectOfType<PopLevelSlect>().OnClickPlayGame(curIndex);
           
        });
        curStarImage = transform.GetChild(2).GetComponent<Image>();
    }
}
