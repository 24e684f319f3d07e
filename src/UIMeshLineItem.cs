/*
 * Wraps a child UIMeshLine so that drawing code can move it and decide whether it survives a
 * clear: finished lines are kept unless the clear is forced.
 */
using UnityEngine;

public class UIMeshLineItem : MonoBehaviour
{
    [HideInInspector]
    public UIMeshLine line;
    [HideInInspector]
    public bool isFinished = false;//线
    /// <summary>
    /// 加载时获取 UiMeshline
    /// </summary>
    private void Awake()
    {
        line = GetComponentInChildren<UIMeshLine>();
    }
    public void Update()
    {

    }
    public void UpdatePos(Vector2 pos1, Vector2 pos2)
    {
        // If Awake found no child line, updates are ignored.
        if (line == null)
        {
            return;
        }
        line.UpdatePos(pos1, pos2);
    }
    public void EndLine(Vector2 pos1, Vector2 pos2,bool isFinished=true)
    {
        this.isFinished = isFinished;
        UpdatePos(pos1, pos2);
    }
    public bool Clear(bool force)
    {

        // Destroys an unfinished line, or any line when force is set. Returns true when the line
        // is destroyed and false when a finished line is kept.
        if (!isFinished || force)
        {
            if (gameObject == null)
            {
                return true;
            }
            Destroy(gameObject);
            return true;
        }
        else
        {
            return false;
        }
    }
    public void Hide()
    {


    }
    public void Show()
    {
        // Unlike UpdatePos, this method does not check line for null.
        line.enabled = true;
    }
}
