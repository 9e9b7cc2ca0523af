/*
 * Writes one config row into a line of labels, reading different columns for ship rows and
 * star-level rows. The isGreatMiracle flag picks which table's field set is read. Both methods
 * first apply the last-line flag to the widget's depth.
 */
using UnityEngine;

public class FromLineInfo : MonoBehaviour
{
    /// <summary>
    /// Ship rows fill indexes 0 to 2 and star-level rows fill 0 to 6, so the array needs at least
    /// as many labels as the called method writes.
    /// </summary>
    public UILabel[] FormText;
    public UIWidget LastLineWidget;
    public void InitShipFrom(ExlRow row, bool isLastLine, bool isGreatMiracle = false)
    {
        SetLastLineWidget(isLastLine);

        if (isGreatMiracle)
        {
            // Only the first column goes through GetTranslation; the other two show the raw field
            // text.
            FormText[0].text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_ShipIntegralExplain.Arg1).ToString());
            FormText[1].text = row.GetRowField(ExlField_ShipIntegralExplain.Arg2).ToString();
            FormText[2].text = row.GetRowField(ExlField_ShipIntegralExplain.Arg3).ToString();
        }
        else
        {

            FormText[0].text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_ShipIntegralData.Arg1).ToString());
            FormText[1].text = row.GetRowField(ExlField_ShipIntegralData.Arg2).ToString();
            FormText[2].text = row.GetRowField(ExlField_ShipIntegralData.Arg3).ToString();
        }
    }

    public void InitAircraftCarrierFrom(ExlRow row, bool isLastLine, bool isGreatMiracle = false)
    {
        SetLastLineWidget(isLastLine);

        if (isGreatMiracle)
        {
            // Commas in the first column are shown as tildes; for example, "1,5" displays as
            // "1~5".
            FormText[0].text = row.GetRowField(ExlField_CvIntegralExplain.Arg2).ToString().Replace(",", "~");
            FormText[1].text = row.GetRowField(ExlField_CvIntegralExplain.Arg3).ToString();
            FormText[2].text = row.GetRowField(ExlField_CvIntegralExplain.Arg4).ToString();
            FormText[3].text = row.GetRowField(ExlField_CvIntegralExplain.Arg5).ToString();
            FormText[4].text = row.GetRowField(ExlField_CvIntegralExplain.Arg6).ToString();
            FormText[5].text = row.GetRowField(ExlField_CvIntegralExplain.Arg7).ToString();
            FormText[6].text = row.GetRowField(ExlField_CvIntegralExplain.Arg8).ToString();
        }
        else
        {

            FormText[0].text = row.GetRowField(ExlField_CVTabulation.Arg2).ToString().Replace(",", "~");
            FormText[1].text = row.GetRowField(ExlField_CVTabulation.Arg3).ToString();
            FormText[2].text = row.GetRowField(ExlField_CVTabulation.Arg4).ToString();
            FormText[3].text = row.GetRowField(ExlField_CVTabulation.Arg5).ToString();
            FormText[4].text = row.GetRowField(ExlField_CVTabulation.Arg6).ToString();
            FormText[5].text = row.GetRowField(ExlField_CVTabulation.Arg7).ToString();
            FormText[6].text = row.GetRowField(ExlField_CVTabulation.Arg8).ToString();
        }
    }

    /// <summary>
    /// A false flag leaves the widget's depth unchanged.
    /// </summary>
    void SetLastLineWidget(bool isLastLine)
    {
        if (isLastLine)
        {
            LastLineWidget.depth = 8;
        }
    }
}
