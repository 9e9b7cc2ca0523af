/*
 * Holds one entry of WorldUIMain's panel and window stacks: the ComponentBase being shown and the
 * way it was opened. When given a GameObject, the main constructor also adds an OpenWindowControl
 * to it and calls Init with this entry.
 */
using UnityEngine;

public class BtnData 
{
	public BtnData(ComponentBase comp, OpenUIType type = OpenUIType.TypePanel, GameObject openOtherPanel = null)
	{
		this.comp = comp;
		this.type = type;
		if(openOtherPanel != null)
		{
			openWindowControl = openOtherPanel.AddComponent<OpenWindowControl>();
			openWindowControl.Init(this);
		}
	}

	~BtnData()
	{

	}

	//初始化的
	public BtnData()
	{
		
	}
	
	public ComponentBase MyComp
	{
		get { return comp; }
		set { comp = value; }
	}
	
	public ComponentBase comp;

	public OpenUIType type = OpenUIType.TypePanel;

	public OpenWindowControl openWindowControl = null;
	
	public enum OpenUIType
	{
		TypeGo,         //打开Tween类型
		TypeBtn,      //打开的按钮
		TypePanel,     //打开整体UI
		TypeWindow,    //打开弹出式窗口
		TypeWinObj,     //打开其它的窗口,例如特效,物品使用面板等
	}
}
