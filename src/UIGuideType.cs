/// <summary>
/// Guide ids (UIGuideMgr.GuideId) that screens check.
/// </summary>
public enum UIGuideType
{
	guideQuestWidget = 1,
}
