/*
 * Applies tutorial steps whenever MovesCount is added. It looks for the first step whose
 * numberOfMove equals the moves made. When one exists, it sets the emphasis flag and any mandatory
 * move. The dialog line is updated on every pass, even when no step matches.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

public class TutorialSystem : ISetPool, IReactiveSystem, IReactiveExecuteSystem {
	private readonly TutorialStep[] _tutorialSteps;
    private readonly CompanionDialogLine _lastLine;
    private Pool _pool;

	public TutorialSystem(TutorialStep[] tutorialSteps, bool persistLastLine)
	{
		_tutorialSteps = tutorialSteps;
	    if (persistLastLine) {
            // With persistLastLine set, the companion line of the last step with a non-empty text
            // key is remembered. If no step has one, _lastLine stays null and nothing is
            // persisted.
            TutorialStep lastStepWithCompanionLine = tutorialSteps.LastOrDefault(s => !s.companionLine.textkey.IsNullOrEmpty());
	        if (lastStepWithCompanionLine != null) {
	            _lastLine = lastStepWithCompanionLine.companionLine;
	        }
	    }
	}

	public TriggerOnEvent trigger { get { return CoreMatcher.MovesCount.OnEntityAdded(); } }

	public void SetPool(Pool pool)
	{
		_pool = pool;

	}

	public void Execute(List<Entity> entities)
	{
		if (_tutorialSteps.Length > 0) {
			var currentStep = FindTutorialStepForMove(_pool.movesCount.made);

			if (currentStep != null) {
				SetEmphasizePossibleMoves(currentStep);
				SetMandatoryMoveComponent(currentStep);
			}

		    // Called even when currentStep is null, so a move without a step clears the dialog
		    // line.
		    SetCompanionDialogComponent(currentStep);
		}
	}

    void SetEmphasizePossibleMoves(TutorialStep currentStep)
	{
		_pool.shouldEmphasizePossibleMoves = currentStep.emphasizePossibleMoves;
	}

	TutorialStep FindTutorialStepForMove(int move)
	{
		foreach (var step in _tutorialSteps) {
			if (step.numberOfMove == move) {
				return step;
			}
		}
		return null;
	}

    void SetCompanionDialogComponent(TutorialStep currentStep)
    {
        // The reference comparison means that once the remembered last line is showing, it is
        // never replaced or removed.
        if (_lastLine != null && _pool.hasCompanionDialogLine && object.ReferenceEquals(_pool.companionDialogLine.line, _lastLine)) {
            return;
        }

        // A step's line is set even when its text key is empty, because only null lines are
        // skipped.
        if (currentStep != null && currentStep.companionLine != null) {
            _pool.ReplaceCompanionDialogLine(currentStep.companionLine);
        } else if (_pool.hasCompanionDialogLine) {
            _pool.RemoveCompanionDialogLine();
        }
    }

    void SetMandatoryMoveComponent(TutorialStep currentStep)
	{
		var currentMove = currentStep.mandatoryMove;

		// A step without a mandatory move leaves any previously set mandatory move in place.
		if (currentMove != null) {
            _pool.SetMandatoryMove(currentStep.annotateMandatoryMove, currentStep.mandatoryMove);
		}
	}
}
