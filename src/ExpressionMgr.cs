/*
 * Replaces expression marks in label text with their images, or strips the marks. The
 * mark-to-image map is built lazily from the Expression table on first use and then reused.
 * ReSetEmotion drops the map, and the next call rebuilds it from the table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 表情管理器：把文字里的表情标记（Expression 表的 ExpressionMark）换成表情图（Res）
/// </summary>
public class ExpressionMgr
{
    /// <summary>表情标记 -> 表情图，第一次用到时从表里读</summary>
    private Dictionary<string, string> _emotions;

    /// <summary>
    /// Built on the first read; later reads return the same dictionary.
    /// </summary>
    Dictionary<string, string> Emotions
    {
        get
        {
            if (_emotions == null)
            {
                _emotions = new Dictionary<string, string>();
                ExlData data = ExlDataMgr.Expression;
                // If the table is missing, an empty map is cached, and it stays empty until
                // ReSetEmotion runs.
                int count = data == null ? 0 : data.GetRowCount();
                for (int i = 0; i < count; i++)
                {
                    ExlRow row = data.GetRowByIndex(i);
                    string mark = row.GetRowField(ExlField_Expression.ExpressionMark).ToString();
                    // string.Replace throws when asked to replace an empty string, so empty marks
                    // are skipped. When two rows share a mark, the later row's image wins.
                    if (mark != string.Empty)
                        _emotions[mark] = row.GetRowField(ExlField_Expression.Res).ToString();
                }
            }
            return _emotions;
        }
    }

    /// <summary>
    /// showEmotion 为 true 时标记换成表情图，为 false 时（单行预览）去掉标记
    /// </summary>
    public void TransformWithEmotion(UILabel label, bool showEmotion = true)
    {
        // A null label or empty text is left as it is.
        if (label == null || string.IsNullOrEmpty(label.text))
            return;
        string labelText = label.text;
        // Every occurrence of each mark is replaced across the whole text, one mark at a time.
        foreach (KeyValuePair<string, string> item in Emotions)
            labelText = labelText.Replace(item.Key, showEmotion ? item.Value : string.Empty);
        label.text = labelText;
    }

    /// <summary>切场景前清掉缓存的表情表</summary>
    public void ReSetEmotion()
    {
        // The next read of Emotions rebuilds the map from the table.
        _emotions = null;
    }
}
