/*
 * Plays the sprites of list on an Image, one every timeRate seconds. A new play is started every
 * timeGap seconds after starDelay. Gap only sets isLaunch, and Update advances the frames and
 * clears isLaunch when the pass ends.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player_Anim : MonoBehaviour {
    public List<Sprite> list;
    public float timeRate = 0.5f;
    public float timeGap = 1.0f;
    public float starDelay = 0.1f;
    //当前以及动画播放次数
    int index;
    float timer;
    //播放总时长
    float timeTotal;
    //动画播放控件
    Image icon;
    //播放开关
    [HideInInspector]
    public bool isLaunch = false;
    // Use this for initialization
    virtual public void Awake () {
        icon = GetComponent<Image>();
    }
    virtual public void Start () {
        // One pass plus the gap; only stored here.
        timeTotal = timeRate * (list.Count - 1) + timeGap;
        InvokeRepeating("Gap", starDelay, timeGap);
    }
    void Gap()
    {
        isLaunch = true;
    }
    // Update is called once per frame
    virtual public void Update () {
        if (!isLaunch) return;
        timer += Time.deltaTime;
        if(timer >= timeRate)
        {
            // The remainder is kept rather than reset, so the frame timing doesn't drift.
            timer -= timeRate;
            icon.sprite = list[index++];
        }
        // The pass ends when index reaches Count - 1. Example: with 4 sprites, list[0] to list[2]
        // are shown, then index goes back to 0.
        if(index >= list.Count - 1)
        {
            index = 0;
            isLaunch = false;
        }
    }
}
