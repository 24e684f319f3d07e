/*
 * While the left mouse button is held, stretches image from the press point toward the pointer:
 * its height becomes the drag distance at a fixed width of 10, and it is rotated by the angle
 * between the press and current points as seen from the screen centre.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NewBehaviourScript : MonoBehaviour {

    public RectTransform image;
    Vector3 start;
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Debug.LogError(Input.mousePosition);
            image.transform.position = Input.mousePosition;
            start = Input.mousePosition;
        }
        if (Input.GetMouseButton(0))
        {
            Vector3 end = Input.mousePosition;
            float distance = Vector3.Distance(start, end);
            image.sizeDelta = new Vector2(10 , distance);
            Vector3 vec1 = (start - new Vector3(Screen.width / 2, Screen.height / 2));
            Vector3 vec2 = (end - new Vector3(Screen.width / 2, Screen.height / 2));
            Debug.Log(Vector3.Angle(vec1, vec2));
            image.transform.rotation = Quaternion.FromToRotation(vec1, vec2);
        }
    }

}
