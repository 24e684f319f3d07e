/*
 * Draws a straight UI line as a tiled Image. UpdatePos stretches and rotates its RectTransform so
 * it runs between two points, and UIMeshLineItem calls it whenever an end moves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMeshLine : Image
{   
    private Vector2 pos0;
    private Vector2 pos1;
    private Vector2 pos2;

    private Vector2 pos3;
    private Vector2 pos4;
    private Vector2 pos5;

    private Vector2 pos6;
    private Vector2 pos7;
    [SerializeField]
    public List<Transform> list_test;
    private bool _ISDEBUG = false;

    RectTransform image;

    public void UpdatePos(Vector2 pos1 ,Vector2 pos2 )
    {
        // Dividing the world distance by the fight UI root's x scale gives the length in the
        // root's units; the width stays fixed at 19.
        float dis = Vector3.Distance(pos1, pos2) / Single<UIMgr>.Instance._FightUIRoot.localScale.x;
        image.sizeDelta = new Vector2(19, dis);

        #region 计算角度
        Vector3 dir_unit = (pos2 - pos1).normalized;
        Vector3 standard_unit_vec = Vector3.right;
        // Adding 90 turns the local up axis away from pos2, so the rect's height lies along the
        // segment. For example, pos2 straight right of pos1 gives 0 + 90, with up pointing left.
        float angle = Vector2.SignedAngle(standard_unit_vec, dir_unit) + 90;

        image.transform.eulerAngles = new Vector3(image.transform.eulerAngles.x, image.transform.eulerAngles.y, angle);
        #endregion

        image.transform.position = pos1;
        // Marks the mesh for a rebuild with the new size and rotation.
        SetVerticesDirty();
    }
    protected override void Awake()
    {
        base.Awake();
        type = Image.Type.Tiled;

        image = GetComponent<RectTransform>();

        // Because _ISDEBUG is false, the marker children pos0 to pos7 are gathered and shown only
        // if it is changed.
        if (_ISDEBUG)
        {
            list_test.Add(transform.Find("pos0"));
            list_test.Add(transform.Find("pos1"));
            list_test.Add(transform.Find("pos2"));
            list_test.Add(transform.Find("pos3"));
            list_test.Add(transform.Find("pos4"));
            list_test.Add(transform.Find("pos5"));
            list_test.Add(transform.Find("pos6"));
            list_test.Add(transform.Find("pos7"));
            foreach (var item in list_test)
            {
                item.gameObject.SetActive(true);
            }
        }
        

    }

    public void Clear()
    {
        Destroy(gameObject);
    }

    private void Update()
    {
        // Pressing Space pauses the editor on any frame.
        if (Input.GetKeyDown(KeyCode.Space))
            Debug.Break();
    }

}
