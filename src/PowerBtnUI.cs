/*
 * Button that plays a two-step power effect and opens the power panel when clicked. PlayAddEffect
 * shows and plays PowerAdd, then after DealyShowTime seconds PlaySecondEffect does the same for
 * PowerShow, and 1.5 seconds later both are hidden again. The static Instance points to the most
 * recently awakened instance.
 */
using UnityEngine;

public class PowerBtnUI : MonoBehaviour {
    private static PowerBtnUI _instance;

    public static PowerBtnUI Instance
    {
        get { return _instance; }
    }
    public GameObject PowerAdd;
    public GameObject PowerShow;
    public float DealyShowTime = 0.5f;
	// Use this for initialization
    void Awake()
    {
        _instance = this;
        // Both effects start hidden so the first PlayAddEffect call is what makes them appear.
        if (PowerAdd != null && PowerAdd.activeSelf)
            PowerAdd.SetActive(false);
        if (PowerShow != null && PowerShow.activeSelf)
            PowerShow.SetActive(false);
    }
    public void PlayAddEffect() {
        
        if (PowerAdd != null)
        {
            PowerAdd.SetActive(true);
            ParticleSystem partSys = PowerAdd.GetComponent<ParticleSystem>();
            if (partSys != null)
            {
                partSys.Play(true);
            }
        }

        // Invoke finds the method by its name string, so renaming PlaySecondEffect or
        // SetEffectUnactive breaks the chain without a compile error.
        Invoke("PlaySecondEffect", DealyShowTime);
    }

    void PlaySecondEffect()
    {
        if (PowerShow != null)
        {
            PowerShow.SetActive(true);
            ParticleSystem partSys = PowerShow.GetComponent<ParticleSystem>();
            if (partSys != null)
            {
                partSys.Play(true);
            }
        }

        Invoke("SetEffectUnactive",1.5f);
    }

    void SetEffectUnactive()
    {
        if (PowerAdd != null && PowerAdd.activeSelf)
            PowerAdd.SetActive(false);
        if (PowerShow != null && PowerShow.activeSelf)
            PowerShow.SetActive(false);
    }

    void OnClick()
    {
        WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/PowerUp/PowerUI", 0);
    }
}
