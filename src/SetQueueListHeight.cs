/*
 * Keeps this object pinned under DesBg each frame while it has children.
 */
using UnityEngine;

public class SetQueueListHeight : MonoBehaviour {

    public UISprite DesBg;

    Vector3 temp;
    int height;

	public void Update () {
        SetHeight();
        
	}
    void SetHeight() {
        
        if ((gameObject.transform.childCount != 0) && (DesBg!= null))
        {
            gameObject.transform.position = DesBg.gameObject.transform.position;
            temp = gameObject.transform.localPosition;
            height = DesBg.height;
            // x becomes -7, and y drops by half the height plus 39 using integer division; for
            // example, height 101 lowers it by 89.
            gameObject.transform.localPosition = new Vector3(-7.0f, temp.y - height / 2 - 39, 0);
        }
    }
}
