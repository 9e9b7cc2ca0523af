/*
 * Checks a text against every row of the Forbid table inside a coroutine. It can either mask each
 * forbidden word it finds with asterisks, or report whether any forbidden word occurs in one or
 * two strings. Each Init method stores the text and callback, reads the row count, and starts the
 * matching coroutine. The callback receives this component, and results are read from its public
 * text or BackBool field. CloseWindow stops the coroutine, clears the stored state and closes the
 * window.
 */
using System;
using System.Collections;
using UnityEngine;

public class UpdateForbid : ComponentBase
{
	public delegate void ContainForbidCallBack(UpdateForbid updateForbid);

	/// <summary>
	/// Row count captured when matching starts; the loops run to this value, not to a live count.
	/// </summary>
	private int ForbidCount;

	private ExlRow line;

	private UpdateForbid.ContainForbidCallBack CallBack;

	[HideInInspector]
	public bool BackBool;

	private Coroutine Coroutine;

	[HideInInspector]
	public string text = string.Empty;

	/// <summary>
	/// Holds the current table word between the match check and the replacement in
	/// StringEnumerator.
	/// </summary>
	private string temptext = string.Empty;

	private string text1;

	public void InitString(string text, UpdateForbid.ContainForbidCallBack callBack)
	{
		this.CallBack = callBack;
		this.text = text;
		this.ForbidCount = ExlDataMgr.Forbid.GetRowCount();
		this.Coroutine = base.StartCoroutine(this.StringEnumerator());
	}

	public IEnumerator StringEnumerator()
	{

		for (int i = 0; i < this.ForbidCount; i++)
		{
			this.line = ExlDataMgr.Forbid.GetRowByIndex(i);
			this.temptext = this.line.GetRowField(ExlField_Forbid.Forbid).ToString();
			// Replace masks every occurrence with one asterisk per character, so "ab" turns "xaby
			// ab" into "x**y **". Words are applied in table order, so later rows see text already
			// masked by earlier ones.
			if (this.text.Contains(this.temptext))
			{
				string mask = string.Empty;
				for (int j = 0; j < this.temptext.Length; j++)
				{
					mask += "*";
				}
				this.text = this.text.Replace(this.temptext, mask);
			}
			// Pauses for one frame after row 0 and after every 1000th row, which spreads a large
			// table over several frames.
			if (i % 1000 == 0)
			{
				yield return 0;
			}
		}
		// The callback runs only after the whole table is scanned, so text holds the fully masked
		// result.
		this.CallBack(this);
		yield break;
	}

	public void InitBool(string text, UpdateForbid.ContainForbidCallBack callBack)
	{
		this.BackBool = false;
		this.CallBack = callBack;
		this.text = text;
		this.ForbidCount = ExlDataMgr.Forbid.GetRowCount();
		this.Coroutine = base.StartCoroutine(this.BoolEnumerator());
	}

	public IEnumerator BoolEnumerator()
	{

		for (int i = 0; i < this.ForbidCount; i++)
		{
			this.line = ExlDataMgr.Forbid.GetRowByIndex(i);
            // Stops at the first matching row, so BackBool tells only whether some match exists,
            // not how many. Null rows are skipped.
            if (this.line != null && this.text.Contains(this.line.GetRowField(ExlField_Forbid.Forbid).ToString()))
			{
				this.BackBool = true;
				this.CallBack(this);
				yield break;
			}
			if (i % 1000 == 0)
			{
				yield return 0;
			}
		}
		// Also reached when nothing matched; BackBool then keeps the false set in InitBool.
		this.CallBack(this);
		yield break;
	}

	public void InitBool(string text, string text1, UpdateForbid.ContainForbidCallBack callBack)
	{
		this.BackBool = false;
		this.CallBack = callBack;
		this.text = text;
		this.text1 = text1;
		this.ForbidCount = ExlDataMgr.Forbid.GetRowCount();
		this.Coroutine = base.StartCoroutine(this.BoolEnumeratorTwo());
	}

	public IEnumerator BoolEnumeratorTwo()
	{

		for (int i = 0; i < this.ForbidCount; i++)
		{
			this.line = ExlDataMgr.Forbid.GetRowByIndex(i);
            // A row counts as a match if its word is found in either string.
            if (this.line != null && (this.text.Contains(this.line.GetRowField(ExlField_Forbid.Forbid).ToString()) || this.text1.Contains(this.line.GetRowField(ExlField_Forbid.Forbid).ToString())))
			{
				this.BackBool = true;
				this.CallBack(this);
				yield break;
			}
			if (i % 1000 == 0)
			{
				yield return 0;
			}
		}
		this.CallBack(this);
		yield break;
	}

	public void CloseWindow()
	{
		// Stopping first keeps a pending coroutine from firing the callback after the fields below
		// are cleared.
		base.StopCoroutine(this.Coroutine);
		this.CallBack = null;
		this.ForbidCount = 0;
		this.text = string.Empty;
		this.text1 = string.Empty;
		this.line = null;
		WorldUIMain.Instance.CloseWindowsBase(null);
	}
}
