/*
 * Fills the name and description labels through InitDes; three seconds after Start it plays the
 * scale tween forward and then destroys its object.
 */
using UnityEngine;

public class DesUI : ComponentBase {

	public TweenScale ts;
	public UILabel Name;
	public UILabel Des;

	// Use this for initialization
	void Start () {
		Invoke("StartPlay", 3);
	}

	public void InitDes(string name,string des)
	{
		Name.text = name;
		Des.text = des;
	}

	private void StartPlay()
	{
        ts.PlayForward();
        Close();
	}

	public void Close()
	{
		Destroy (gameObject);
	}
}
