/*
 * One cost line in a popup or mission panel: the resource's icon and the required amount, or
 * "current/required" when showCurrentAmount is set. The label takes enoughTextColor while the
 * current amount covers the requirement and insufficientTextColor otherwise.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ResourceRequirementPanel : MonoBehaviour
{
    public Image resourceIcon;
    public TextMeshProUGUI amountLabel;
    public Color enoughTextColor = Color.white;
    public Color insufficientTextColor = Color.red;
    public bool showCurrentAmount = true;

    private int _requiredAmount;
    private int _currentAmount;

    public void SetupResource(Sprite icon, int requiredAmount)
    {
        resourceIcon.sprite = icon;
        _requiredAmount = requiredAmount;
        UpdateLabel();
    }

    public void SetRequiredAmount(int amount)
    {
        _requiredAmount = amount;
        UpdateLabel();
    }

    public void SetCurrentAmount(int amount)
    {
        _currentAmount = amount;
        UpdateLabel();
    }

    private void UpdateLabel()
    {
        amountLabel.SetText(showCurrentAmount ? _currentAmount + "/" + _requiredAmount : _requiredAmount.ToString());
        amountLabel.color = _currentAmount >= _requiredAmount ? enoughTextColor : insufficientTextColor;
    }
}
