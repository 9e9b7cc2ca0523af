/*
 * Shows a number in a UI text and places and scales its object in the world.
 */
using UnityEngine;

public class PlayerNumCtl : MonoBehaviour
{
    public UnityEngine.UI.Text _TextMesh = null;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetNum(int num)
    {
        if (_TextMesh != null)
        {
            _TextMesh.text = num.ToString();
        }
    }
    public void SetWorldPos(Vector3 pos)
    {
        // Only x and y follow the given point; the object keeps its own depth.
        pos.z = transform.position.z;
        transform.position = pos;
    }
    public void SetScale(float scale)
    {
        transform.localScale = new Vector3(scale, scale, scale);
    }
}
