/*
 * Popup shown when moves run out, offering to buy extra moves or give up. Init copies the extra
 * moves amount and price from the meta config into fields that the continue handler uses. Continue
 * asks the meta pool to spend currency: one callback opens the shop when coins are short, the
 * other adds the moves and closes the popup. Giving up, by button or Android back, clears every
 * handler, closes the popup and sets an OutOfMoves game over.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Alsanor.Services.ErrorAnalytics;

public class OutOfMovesPopupController : UIScreen
{
    public Button continueButton;
	public Button giveUpButton;
	public TextMeshProUGUI continueButtonLabel;
	public TextMeshProUGUI continueButtonCoinsLabel;

	int _movesPrice;
	int _movesAmount;

	public override bool isPopup {
		get {
			return true;
		}
	}

	public override void Init()
	{
		this.continueButton.onClick.AddListener (HandleContinue);
        this.giveUpButton.onClick.AddListener (HandleGiveUp);

        this.onAndroidBackButton += HandleBackButton;

		var cfg = ConfigService.GetConfig<MetaGameConfig>();

		SetupExtraMoves(cfg.extra_moves_amount, cfg.extra_moves_price);

		Pools.meta.AddSoundEffect(SoundEffectName.OutOfMoves);
	}

    private void HandleContinue()
    {
        Pools.meta.AddSoundEffect(SoundEffectName.UIGenericButton);
        Pools.meta.SpendCurrency(_movesPrice, Tracker.HCT.PostBoost, "extra_moves", _movesAmount, string.Empty, false,
            // show shop if we don't have enough coins
            () =>
            {
                ErrorAnalytics.AddBreadcrumb("Show shop (out of moves)");
                UIScreenShop.Open("extra_moves", Tracker.HCT.ExtraMoves, null);
            },
            // buy extra moves
            () =>
            {
                ErrorAnalytics.AddBreadcrumb("Buy more moves");
                Pools.meta.AddSoundEffect(SoundEffectName.PurchaseSpendCoins);
                AddMoves(_movesAmount);
                ClosePopup();
            });
    }

	void HandleGiveUp ()
	{
        // Handlers are cleared first, so a second tap or back press cannot run give-up again while
        // the popup closes.
        continueButton.onClick.RemoveAllListeners();
        giveUpButton.onClick.RemoveAllListeners();
        onAndroidBackButton = null;

        ErrorAnalytics.AddBreadcrumb("Give up");

        Pools.meta.AddSoundEffect(SoundEffectName.UIPopupClose);
        ClosePopup();
        Pools.core.SetGameOver(Outcome.OutOfMoves);
    }

    void AddMoves (int amountOfMoves)
	{
		var pool = Pools.core;
		var meta = Pools.meta;

		var movesCount = pool.movesCount;
		// Extra moves raise the max and keep made unchanged: max 20 and made 20, plus 5, gives max
		// 25 and 5 moves left.
		pool.ReplaceMovesCount(movesCount.max + amountOfMoves, movesCount.made);

		// Clears the out-of-moves flag and marks the game as resurrected.
		pool.isOutOfMoves = false;
		pool.isResurrected = true;

		Tracker.instance.CoreData().TrackPostMoves();
	
		// Records the granted moves as a bonus entity in the meta pool, tagged with a GrantBonus
		// action.
		Entitas.Entity e = meta.CreateEntity ().AddBonus(BonusType.ExtraMoves, amountOfMoves);
		e.AddBonusAction(BonusActionType.GrantBonus);
	}

	void ClosePopup ()
	{
		this.CloseScreen ();
	}

	void SetupExtraMoves (int amount, int price)
	{
		_movesPrice = price;
		_movesAmount = amount;
		
        continueButtonLabel.SetText(Localization.CoreOutofmovesMoremovesWithAmount(amount.ToString()));
        continueButtonCoinsLabel.SetText(price.ToString());
	}

    void HandleBackButton()
    {
        if (IsBackButtonReciever())
        {
            HandleGiveUp();
        }
    }
}
