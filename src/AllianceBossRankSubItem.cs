/*
 * A radio-button tab for one boss part grade in the rank window, labelled with its degree name,
 * that forwards its part row to the owning AllianceBossRankUI when selected.
 */
using UnityEngine;

public class AllianceBossRankSubItem : MonoBehaviour
{
	public UILabel LabelName ;
	
	private UIRadioButton _btnRadioButton ;
	
	private ExlRow _rowPartData ;
	
	private AllianceBossRankUI _ui ;
	void Awake()
	{
		_btnRadioButton = gameObject.GetComponent<UIRadioButton>() ;
	}
	
	public void SetValue(bool value)
	{
		// Setting true also calls OnClickBtnThis directly, so a selection made from code reloads
		// the ranking like a click does; Awake must have run and SetData must have stored the UI.
		_btnRadioButton.Set(value) ;
		if(value)
		{
			OnClickBtnThis() ;
		}
	}
	public void SetData(ExlRow partRow,AllianceBossRankUI ui)
	{
		if(partRow == null || ui == null)return ;
		
		_ui = ui ;
		_rowPartData = partRow ;
		int degree = partRow.GetRowFieldInt(ExlField_AllianceBossPart.PartGrade) ;
		
		string name = AllianceBossMgr.GetRankDegreeName(degree) ;
		AllianceBossHelper.SetLableText(LabelName,name) ;
	} 
	
	
	public void OnClickBtnThis()
	{
		if(_ui != null && _rowPartData != null)
		{
			_ui.ClickSubRowItem(_rowPartData);
		}
	}
}
