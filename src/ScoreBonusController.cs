/*
 * Shows the score bonus percentage and the extra score, each passed through a localized text
 * template.
 */
using DG.Tweening;
using TMPro;

public class ScoreBonusController : UIScreen
{
	public TextMeshProUGUI scoreBonusLabel;
	public TextMeshProUGUI scoreValueLabel;

	public void SetScore(int bonusInPercent, float additionalScore)
	{
		scoreBonusLabel.SetText(Localization.CoreScorebonusTextWithValue(bonusInPercent.ToString()));
		// "{0:n0}" adds group separators and drops decimals, so 12345.6 shows as "12,346" in an
		// English culture.
		scoreValueLabel.SetText(Localization.CoreScorebonusScoreWithScore(string.Format("{0:n0}", additionalScore)));
	}
}
