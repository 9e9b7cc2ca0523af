/*
 * Shows one buff icon with its locked or active look, a highlight frame and a coloured name, and
 * opens a description tip while the icon is pressed. InitAirBufferItem resolves the buff id, icon,
 * title and description text from the tables; showName and showKuang colour the name and frame by
 * a state number. ClickIconDown opens the tip at an offset that depends on isInAC and the quality
 * flag, and ClickIconUp closes it.
 */
using UnityEngine;

public class AirBufferItem : MonoBehaviour {

    public GameObject LightKuang;
    public UILabel buffName;
    public UISprite kuang;
    

    /// <summary>
    /// Set by the owner rather than in Init; it picks the tip offset used in ClickIconDown.
    /// </summary>
    [HideInInspector]
    public bool isInAC;
    private UISprite Icon;
    private int BufferId;
    private int BufferDataId;
    private string Des;
    private string Title;
    private bool IsQuality;


    /// <param name="bufferDataId">数量唯一标识符id</param>
    public void InitAirBufferItem(int bufferDataId, bool Active, int unlockLevel = 0,bool isQulity = false,int CurrentLevel = 0)
    {
        // The UISprite must sit on the same GameObject as this component.
        Icon = gameObject.GetComponent<UISprite>();
        IsQuality = isQulity;
        BufferDataId = bufferDataId;
        BufferId = ExlField_BuffData.GetBuffIDById(BufferDataId);
        Icon.spriteName = ExlField_Buffers.GetBuffIcon(BufferId);
        Title = ExlField_BuffData.GetBuffDataNameById(BufferDataId);

        // Active buffs show a white icon and the full description; locked ones show a black icon
        // and the lock text.
        if (Active)
        {
            Icon.color = Color.white;
            Des = ExlField_BuffData.GetBuffDataDesById(BufferDataId);
        }
        else
        {
            Icon.color = Color.black;
            // The lock info and text 3271 are joined with a newline before formatting, so the
            // unlock class name from GetUnlockClass fills the format placeholder.
            Des = string.Format(ExlField_Buffers.GetBuffLockInfo(BufferId)+"\n"+ExlDataMgr.GetText(3271) , GetUnlockClass(unlockLevel));
        }
        // The frame lights for the buff that unlocks next, e.g. CurrentLevel 2 with unlockLevel 3;
        // in quality mode that buff also shows its full description even while locked.
        if (CurrentLevel == unlockLevel-1)
        {
            LightKuang.SetActive(true);
            if(isQulity)
            {
                Des = ExlField_BuffData.GetBuffDataDesById(BufferDataId);
                
               
            }
        }
        else
        {
            LightKuang.SetActive(false);
        }
        
    }
    public void showName(int state)
    {
        buffName.gameObject.SetActive(true);
        // States 1, 2 and 3 give red, green and grey names; any other state keeps the previous
        // colour.
        switch (state)
        {
            case 1:
                buffName.color = new Color(255f / 255f, 83f / 255f, 83f / 255f);   
                break;
            case 2:
                buffName.color = new Color(155f / 255f, 1f, 124f / 255f);
                break;
            case 3:
                buffName.color = new Color(142f / 255f, 142f / 255f, 142f / 255f);
                break;
            default:
                break;
        }
        buffName.text = ExlField_BuffData.GetBuffDataNameById(BufferDataId);
        
        showKuang(state);
    }
    public void showKuang(int state)
    {
        kuang.gameObject.SetActive(true);
        switch (state)
        {
            case 1:
                kuang.color = new Color(246f / 255f, 29f / 255f, 0f);
                break;
            case 2:
                kuang.color = new Color(95f / 255f, 251f / 255f, 10f / 255f);
                break;
            // State 3 hides the frame that was just activated.
            case 3: 
                kuang.gameObject.SetActive(false);
                break;
            default:
                break;
        }
       
    }

    /// <summary>
    /// Levels 1 to 5 map to texts 3272 to 3276; any other level gives an empty string, which leaves
    /// the placeholder blank.
    /// </summary>
    private string GetUnlockClass(int level)
    {
        switch (level)
        {
            case 1:
                return ExlDataMgr.GetText(3272);
            case 2:
                return ExlDataMgr.GetText(3273);
            case 3:
                return ExlDataMgr.GetText(3274);
            case 4:
                return ExlDataMgr.GetText(3275);
            case 5:
                return ExlDataMgr.GetText(3276);
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Tip offsets: (-40,100) inside the carrier view, otherwise (-150,80) for quality buffs and
    /// (120,7) for the rest.
    /// </summary>
    public void ClickIconDown()
    {
        if (isInAC)
        {
            DesTipMgr.OnenTip(Title, Des, gameObject, new Vector3(-40, 100, 0), true, false);
        }
        else
        {
            if (IsQuality)
            {
                DesTipMgr.OnenTip(Title, Des, gameObject, new Vector3(-150, 80, 0), true, false);
            }
            else
            {
                DesTipMgr.OnenTip(Title, Des, gameObject, new Vector3(120, 7, 0), true, false);
            }
        }
    }
    public void ClickIconUp()
    {
        DesTipMgr.CloseTip();
    }
}
