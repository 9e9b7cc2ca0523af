/*
 * Shows up to three contact names from Game.MailMgr.MailLinkMan that begin with the typed text.
 * When one is clicked, it sends that name back to the object given to InitMailLinkMan as a
 * ChangeName message, then destroys its own popup.
 */
using System;
using UnityEngine;

public class MailLinkMan : ComponentBase
{
	public UILabel LinkBtnLab1;
	public UILabel LinkBtnLab2;
	public UILabel LinkBtnLab3;
	public UISprite BgSpr;

	GameObject MailSendObj;
	/// <summary>
	/// Counts the matching names seen so far and picks which of the three labels the next match
	/// fills.
	/// </summary>
	int index = 0;
	
	void Awake()
	{
		LinkBtnLab1.transform.parent.gameObject.SetActive(false);
		LinkBtnLab2.transform.parent.gameObject.SetActive(false);
		LinkBtnLab3.transform.parent.gameObject.SetActive(false);
	}

	void Start()
	{
	}
	
	//邮件联系人
	public void InitMailLinkMan(GameObject obj,string AddresseeName)
	{
		MailSendObj = obj;
		index = 0;
		MailLinkManChange(AddresseeName);
	}
	
	/// <summary>
	/// Hides and clears all three buttons, then fills slots 0 to 2 with names that start with
	/// AddresseeName, ignoring case. index advances on every match, so matches past the third are
	/// skipped, and a name equal to the match just before it keeps its slot hidden. An empty
	/// AddresseeName matches every name.
	/// </summary>
	void MailLinkManChange(string AddresseeName)
	{	
		LinkBtnLab1.transform.parent.gameObject.SetActive(false);
		LinkBtnLab1.text = string.Empty;
		LinkBtnLab2.transform.parent.gameObject.SetActive(false);
		LinkBtnLab2.text = string.Empty;
		LinkBtnLab3.transform.parent.gameObject.SetActive(false);
		LinkBtnLab3.text = string.Empty;
		string pName = string.Empty;
		string pName1 = string.Empty;
		foreach(string name in Game.MailMgr.MailLinkMan)
		{
			if(name.StartsWith(AddresseeName , StringComparison.OrdinalIgnoreCase))//判断是否已第一个名称开始
			{
				pName = name;
				if(index == 0 && !pName.Equals(pName1))
				{
					LinkBtnLab1.transform.parent.gameObject.SetActive(true);
					LinkBtnLab1.text = name;	
				}
				if(index == 1 && !pName.Equals(pName1))
				{
					LinkBtnLab2.transform.parent.gameObject.SetActive(true);
					LinkBtnLab2.text = name;	
				}
				if(index == 2 && !pName.Equals(pName1))
				{
					LinkBtnLab3.transform.parent.gameObject.SetActive(true);
					LinkBtnLab3.text = name;	
				}
				index = index+1;
				pName1 = pName;
			}				
		}
	}
	
	public void ClickLinkManBtn1()
	{
		// DontRequireReceiver lets the send pass silently when nothing on the target handles
		// ChangeName; the popup is destroyed either way.
		if(MailSendObj != null)
		{
			MailSendObj.SendMessage("ChangeName",LinkBtnLab1.text,SendMessageOptions.DontRequireReceiver);
		}
		DestroyImmediate(this.gameObject);
	}
	
	public void ClickLinkManBtn2()
	{
		if(MailSendObj != null)
		{
			MailSendObj.SendMessage("ChangeName",LinkBtnLab2.text,SendMessageOptions.DontRequireReceiver);
		}
		DestroyImmediate(this.gameObject);
	}
	
	public void ClickLinkManBtn3()
	{
		if(MailSendObj != null)
		{
			MailSendObj.SendMessage("ChangeName",LinkBtnLab3.text,SendMessageOptions.DontRequireReceiver);
		}
		DestroyImmediate(this.gameObject);
	}
}
