/*
 * One line of a buff list, showing a name and a "+ value" text, with a background drawn on
 * alternate rows.
 */
using UnityEngine;

public class PowerAreaPandectBufferItem : MonoBehaviour {
    public UILabel BufferName;
    public UILabel BufferValue;
    public UISprite Back;

    public void InitBuffer(string buffername, string buffervalue, int index )
    {
        BufferName.text = buffername;
        BufferValue.text = "+ " + buffervalue;
        // The background shows on even indexes (0, 2, 4 and so on), which stripes the list.
        Back.gameObject.SetActive(index % 2 == 0);
    }

}
