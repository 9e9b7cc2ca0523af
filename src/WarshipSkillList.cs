/*
 * Drives one item of a scrolling warship list: it shows the icon and name of an unlock row, hides
 * a lock overlay once the unlock is allowed, and scales itself by its horizontal screen position.
 * Each frame it maps its screen x onto a 0..90 scale, and while it sits near the middle it hands
 * its ship row and unlock state to the owning WarshipAcademyUI slider. InitList must run before
 * Update can do this, and both this item and the owner must have their IfStartSetSlider flags set.
 */
using UnityEngine;
using LitJson;


public class WarshipSkillList : MonoBehaviour
{
    public GameObject Suo;
    public UITexture Icon;
    public UILabel WarshipName;

    private WarshipAcademyUI Warshipacademy;
    private ExlRow UnlockLine = null;
    private ExlRow ShipLine = null;

    private Camera camera;
    private int LastPositionX;
    public int CurrentPositionX;

    private bool IfStartSetSlider;
    private float scale;

    private bool UnlockState;//科技是否解锁

    void Awake()
    {
        GameObject gb = GameObject.Find("UICamera");
        if (gb != null)
        {
            camera = gb.GetComponent<Camera>();
        }
        UnlockState = false;
        // Position tracking in Update stays off until 0.1 seconds after Awake.
        Invoke("StartInitSlider", 0.1f);
    }
    
    void StartInitSlider()
    {
        IfStartSetSlider = true;
    }

    void Start()
    {
    }

    void OnEnable()
    {
        // A value below the 0..90 on-screen range, so the first Update after enabling sees a
        // change and applies scale and slider at once.
        CurrentPositionX = -10;
        Singleton<Game>.Instance.UnlockOK += UnlockOK;

    }

    void  OnDisable()
    {
        Singleton<Game>.Instance.UnlockOK -= UnlockOK;
    }

    void UnlockOK(int id)
    {
        if (id > 15)
            return;
        TryToUnlock();
    }
    void Update()
    {
        if (camera != null && IfStartSetSlider && Warshipacademy.IfStartSetSlider)
        {
            LastPositionX = CurrentPositionX;
            // Screen x over screen width, times 90: an item at the centre of the screen gives 45,
            // one at the left edge gives 0.
            CurrentPositionX = (int)(90 * camera.WorldToScreenPoint(gameObject.transform.position).x / Screen.width);
            if (LastPositionX != CurrentPositionX)
            {
                //照片中间放大特效
                if (CurrentPositionX <= 59 && CurrentPositionX >= 29)
                    Warshipacademy.SetSlider(ShipLine, UnlockState);
                // Scale peaks at 1 for position 44 and falls off quadratically: at 64 it is
                // 1/(1+400/3600), about 0.9, and at the band edges 14 and 74 it is 1/(1+900/3600)
                // = 0.8, matching the value used outside the band.
                if (CurrentPositionX <= 74 && CurrentPositionX >= 14)
                {
                    scale = 1f / (1f + (CurrentPositionX - 44) * (CurrentPositionX - 44) / 3600f);
                    gameObject.transform.localScale = new Vector3(scale, scale, scale);
                }
                else
                {
                    gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                }
            }
        }

    }

    public void InitList(WarshipAcademyUI obj, ExlRow line)
    {
        Warshipacademy = obj;
        UnlockLine = line;
        string icon = line.GetRowField(ExlField_Unlock.Res).ToString();
		Icon.mainTexture = GameAssetCache.LoadTexture("Textures/City/AcademyIcons/" + icon);
        WarshipName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Unlock.UnlockName).ToString());
		
        // ShipLine is looked up before TryToUnlock, which may pass it to the slider.
        FindShipLine();

        TryToUnlock();

    }

    //判断能否解锁
    public void TryToUnlock()
    {
        if (Game.WarshipAcademyMgr.CanIfUnlock(UnlockLine))
        {
            Unlock();
            if (CurrentPositionX <= 59 && CurrentPositionX >= 29)
                Warshipacademy.SetSlider(ShipLine, UnlockState);
        }
    }

    //找科技解锁的战舰行
    void FindShipLine()
    {
        // Takes the first Ship row whose ShipId equals the unlock row's SorWID; if none matches,
        // ShipLine stays null.
        int a = (int)UnlockLine.GetRowField(ExlField_Unlock.SorWID);
        for (int i = 0; i <= ExlDataMgr.Ship.GetRowCount(); i++)
        {
            var line = ExlDataMgr.Ship.GetRowByIndex(i);
            if (line != null)
            {
                if ((int)line.GetRowField(ExlField_Ship.ShipId) == a)
                {
                    ShipLine = line;
                    break;
                }
            }
        }

    }
    void Unlock()
    {
        UnlockState = true;
        Suo.SetActive(false);
    }
    public void OnClick()
    {
        ComponentBase detailWindow = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Shipyard/WarShipWeaponDetail");
        var ds = detailWindow.GetComponent<WarShipWeaponDetail>();
    }
}
