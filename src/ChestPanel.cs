/*
 * Runs the treasure-chest screen. While the open button is visible, Update shows a different
 * random preview from objs each second. OpenChest hides the button and back collider and starts a
 * coroutine. That coroutine plays the lid animation and draws a prize by weighted random choice
 * over contents. It grows the prize's object, grants it through that object's ChestContent, then
 * rewinds the panel. The drawn index is used on both contents and objs, so each index must mean
 * the same prize in both lists. The sort context-menu command reorders only objs, by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChestPanel : MonoBehaviour
{
    public GameObject button;
    public Collider backCollider;
    public GameObject glowObj;
    public List<GameObject> objs;
    public List<ChestItem> contents;
    public string aniName;

    AudioSource openChestSound;
    void Awake()
    {
        openChestSound = GameObject.Find("Music/UI_box_open").GetComponent<AudioSource>();
    }

    void OnEnable()
    {
        // Speed 0 holds the animation on its first frame, so the chest shows closed until
        // ExecuteOpenChest sets the speed to 1.
        animation[aniName].speed = 0.0f;
        animation.Play(aniName);
        glowObj.SetActive(false);
        button.SetActive(true);
        for (int i = 0; i < objs.Count; i++)
        {
            objs[i].SetActive(false);
        }
    }


    private int showIdx;
    private float showTime;
    void Update()
    {
        // Previews pause while the button is hidden, which is the whole time an opening is
        // running.
        if (!button.activeSelf) return;
        showTime -= Time.deltaTime;
        if (showTime < 0)
        {
            // The random pick can repeat the previous index; that object is hidden and then shown
            // again.
            objs[showIdx].SetActive(false);
            showIdx = UnityEngine.Random.Range(0, objs.Count);
            objs[showIdx].transform.localPosition = Vector3.zero;
            objs[showIdx].SetActive(true);
            showTime = 1.0f;
        }
    }

    public void OpenChest()
    {
        button.SetActive(false);
        backCollider.enabled = false;
        // Hides the current preview so that only the drawn prize appears.
        objs[showIdx].SetActive(false);
        StartCoroutine(ExecuteOpenChest());
    }

    IEnumerator ExecuteOpenChest()
    {
        animation[aniName].speed = 1.0f;
        yield return new WaitForSeconds(0.5f);
        glowObj.SetActive(true);
        openChestSound.Play();
        int totalProbabilities = 0;
        for (int i = 0; i < contents.Count; i++)
        {
            totalProbabilities += contents[i].probability;
        }
        // Weighted draw example: with weights 10, 30 and 60 the total is 100. A draw of 35 passes
        // index 0 (35 ≥ 10, leaving 25), and 25 < 30 picks index 1. A draw equal to the total, or
        // all weights being 0, matches nothing and leaves rewardIdx at 0.
        float probability = UnityEngine.Random.Range(0f, totalProbabilities);
        int rewardIdx = 0;
        for (int i = 0; i < contents.Count; i++)
        {
            if (probability < contents[i].probability)
            {
                rewardIdx = i;
                break;
            }
            probability -= contents[i].probability;
        }
        // Places the prize one world unit along negative Z from the panel's position.
        objs[rewardIdx].transform.position = transform.position - Vector3.forward;
        objs[rewardIdx].SetActive(true);
        // Keeps the starting scale so it can be restored after the 3x grow tween.
        Vector3 scale = objs[rewardIdx].transform.localScale;
        
        TweenScale.Begin(objs[rewardIdx], 1.0f, scale * 3.0f).method = UITweener.Method.EaseInOut;
        yield return new WaitForSeconds(1.5f);
        // The prize is granted only after the 1.5 s wait, which covers the 1 s grow tween.
        objs[rewardIdx].GetComponent<ChestContent>().Reward();
        objs[rewardIdx].SetActive(false);
        objs[rewardIdx].transform.localScale = scale;

        // Stop, then speed 0, then Play rewinds the chest to its closed first frame, matching the
        // state OnEnable sets.
        animation.Stop(aniName);
        animation[aniName].speed = 0.0f;
        animation.Play(aniName);

        button.SetActive(true);
        glowObj.SetActive(false);
        backCollider.enabled = true;
    }

    [ContextMenu("sort")]
    void sort()
    {
        // Bubble sort of objs by name. string.CompareTo here uses a culture-sensitive comparison.
        if (objs == null || objs.Count <= 0) return;
        for (int i = 0; i < objs.Count; i++)
        {
            for (int j = 0; j < objs.Count - 1; j++)
            {
                if (objs[j].name.CompareTo(objs[j + 1].name) > 0)
                {
                    GameObject go = objs[j];
                    objs[j] = objs[j + 1];
                    objs[j + 1] = go;
                }
            }
        }
    }
   
}
