/// <summary>
/// Quality of a carrier (ExlField_CVData.GetQuality).
/// </summary>
public enum Quality
{
	Quality1 = 1,
	Quality2,
	Quality3,
	Quality4,
	Quality5,
}
