/*
 * Hides the enter-game button at start, then shows it once, half a second of RealTime after
 * InputEffectFinish is called.
 */
using UnityEngine;


public class LoginEffect : MonoBehaviour
{
	public GameObject EnterGameBtn;

    private bool bol=false;
    /// <summary>
    /// Not reset after use, so a later InputEffectFinish shows the button again on the next Update.
    /// </summary>
    private float d_delta = 0.5f;
	// Use this for initialization
	void Start ()
	{
	
        EnterGameBtn.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (bol)
        {
            d_delta = d_delta - RealTime.deltaTime;
            if (d_delta<=0)
            {
                EnterGameBtn.SetActive(true);
                bol = false;
            }
        }
	}

    public void InputEffectFinish()
    {
        bol = true;
    }
}
