/*
 * Describes candidate swap shapes as lists of relations to another gem. Each PossibleMovePattern
 * pairs such a list with the relation where the move ends. CreatePatternTable builds a table of 24
 * shapes, allocating new arrays on every call.
 */
using Substance.Collections.Immutable;


/// <summary>
/// Because this is a struct with an array field, copies of a pattern still share the same pattern
/// array.
/// </summary>
public struct PossibleMovePattern {
  public OtherGemRelation[] pattern;
  public OtherGemRelation moveFinalPosition;

  public PossibleMovePattern(OtherGemRelation[] pattern, OtherGemRelation moveFinalPosition) {
    this.pattern = pattern;
    this.moveFinalPosition = moveFinalPosition;
  }

  /// <summary>
  /// The first entry doubles as the start of the move, so a null or empty pattern array throws on
  /// access. For example, pRightRight_Right starts at FromRightRight and ends at FromRight.
  /// </summary>
  public OtherGemRelation moveInitialPosition {
    get { return pattern[0]; }
  }



}
public static class PossibleMovePatterns {
  public static PossibleMovePattern[] CreatePatternTable() {

    // The first twelve patterns have three relations with Self in second place, except
    // pRightBelow_Right and pRightAbove_Right, which put Self last.
    var pRightRight_Right = new PossibleMovePattern(new[] { OtherGemRelation.FromRightRight, OtherGemRelation.Self, OtherGemRelation.FromLeft }, OtherGemRelation.FromRight);
    var pLeftLeft_Left = new PossibleMovePattern(new[] { OtherGemRelation.FromLeftLeft, OtherGemRelation.Self, OtherGemRelation.FromRight }, OtherGemRelation.FromLeft);
    var pBelowBelow_Below = new PossibleMovePattern(new[] { OtherGemRelation.FromAboveAbove, OtherGemRelation.Self, OtherGemRelation.FromBelow }, OtherGemRelation.FromAbove);
    var pAboveAbove_Above = new PossibleMovePattern(new[] { OtherGemRelation.FromBelowBelow, OtherGemRelation.Self, OtherGemRelation.FromAbove }, OtherGemRelation.FromBelow);

    var pRightBelow_Right = new PossibleMovePattern(new[] { OtherGemRelation.FromRightBelow, OtherGemRelation.FromLeft, OtherGemRelation.Self }, OtherGemRelation.FromRight);
    var pLeftBelow_Below = new PossibleMovePattern(new[] { OtherGemRelation.FromLeftBelow, OtherGemRelation.Self, OtherGemRelation.FromAbove }, OtherGemRelation.FromBelow);
    var pLeftAbove_Left = new PossibleMovePattern(new[] { OtherGemRelation.FromLeftAbove, OtherGemRelation.Self, OtherGemRelation.FromRight }, OtherGemRelation.FromLeft);
    var pRightAbove_Above = new PossibleMovePattern(new[] { OtherGemRelation.FromRightAbove, OtherGemRelation.Self, OtherGemRelation.FromBelow }, OtherGemRelation.FromAbove);

    var pRightAbove_Right = new PossibleMovePattern(new[] { OtherGemRelation.FromRightAbove, OtherGemRelation.FromLeft, OtherGemRelation.Self }, OtherGemRelation.FromRight);
    var pRightBelow_Above = new PossibleMovePattern(new[] { OtherGemRelation.FromRightBelow, OtherGemRelation.Self, OtherGemRelation.FromAbove }, OtherGemRelation.FromBelow);
    var pLeftBelow_Left = new PossibleMovePattern(new[] { OtherGemRelation.FromLeftBelow, OtherGemRelation.Self, OtherGemRelation.FromRight }, OtherGemRelation.FromLeft);
    var pLeftAbove_Below = new PossibleMovePattern(new[] { OtherGemRelation.FromLeftAbove, OtherGemRelation.Self, OtherGemRelation.FromBelow }, OtherGemRelation.FromAbove);

    // In these four, Self comes first, so their moveInitialPosition is Self.
    var Below_Left = new PossibleMovePattern(new[] { OtherGemRelation.Self, OtherGemRelation.FromLeftBelow, OtherGemRelation.FromRightBelow }, OtherGemRelation.FromBelow);
    var Above_Left = new PossibleMovePattern(new[] { OtherGemRelation.Self, OtherGemRelation.FromLeftAbove, OtherGemRelation.FromRightAbove }, OtherGemRelation.FromAbove);
    var Above_Right = new PossibleMovePattern(new[] { OtherGemRelation.Self, OtherGemRelation.FromRightAbove, OtherGemRelation.FromRightBelow }, OtherGemRelation.FromRight);
    var Below_Right = new PossibleMovePattern(new[] { OtherGemRelation.Self, OtherGemRelation.FromLeftAbove, OtherGemRelation.FromLeftBelow }, OtherGemRelation.FromLeft);

    // The last eight patterns list four relations each. These first two start away from Self and
    // end at FromAbove.
    var cis_AboveAbove_Above = new PossibleMovePattern(new[] { OtherGemRelation.FromAboveAbove, OtherGemRelation.Self, OtherGemRelation.FromLeft, OtherGemRelation.FromLeftAbove }, OtherGemRelation.FromAbove);
    var cis_RightAbove_Above = new PossibleMovePattern(new[] { OtherGemRelation.FromRightAbove, OtherGemRelation.Self, OtherGemRelation.FromLeft, OtherGemRelation.FromLeftAbove }, OtherGemRelation.FromAbove);
    // Here Self is absent from the list and is the final position instead, so the move starts at
    // FromRight and ends at Self.
    var cis_right_self = new PossibleMovePattern(new[] { OtherGemRelation.FromRight, OtherGemRelation.FromLeft, OtherGemRelation.FromLeftAbove, OtherGemRelation.FromAbove }, OtherGemRelation.Self);
    var cis_below_self = new PossibleMovePattern(new[] { OtherGemRelation.FromBelow, OtherGemRelation.FromLeft, OtherGemRelation.FromLeftAbove, OtherGemRelation.FromAbove }, OtherGemRelation.Self);

    // These have the same form as the two above, starting at FromBelow and FromLeft.
    var cis_below_right_self = new PossibleMovePattern(new[] { OtherGemRelation.FromBelow, OtherGemRelation.FromAbove, OtherGemRelation.FromRightAbove, OtherGemRelation.FromRight }, OtherGemRelation.Self);
    var cis_left_right_self = new PossibleMovePattern(new[] { OtherGemRelation.FromLeft, OtherGemRelation.FromAbove, OtherGemRelation.FromRightAbove, OtherGemRelation.FromRight }, OtherGemRelation.Self);
    // These two end at FromAbove, with Self in the last slot.
    var cis_LeftAbove_Above = new PossibleMovePattern(new[] { OtherGemRelation.FromLeftAbove, OtherGemRelation.FromRightAbove, OtherGemRelation.FromRight, OtherGemRelation.Self }, OtherGemRelation.FromAbove);
    var cis_AboveAbove_Above2 = new PossibleMovePattern(new[] { OtherGemRelation.FromAboveAbove, OtherGemRelation.FromRightAbove, OtherGemRelation.FromRight, OtherGemRelation.Self }, OtherGemRelation.FromAbove);


    // Callers see the patterns in this order. Every pattern names Self either in its list or as
    // its final position.
    return new[] {
      pRightRight_Right,
      pLeftLeft_Left,
      pBelowBelow_Below,
      pAboveAbove_Above,
      pRightBelow_Right,
      pLeftBelow_Below,
      pLeftAbove_Left,
      pRightAbove_Above,
      pRightAbove_Right,
      pRightBelow_Above,
      pLeftBelow_Left,
      pLeftAbove_Below,
      Below_Left,
      Above_Left,
      Above_Right,
      Below_Right,
      cis_AboveAbove_Above,
      cis_RightAbove_Above,
      cis_right_self,
      cis_below_self,
      cis_below_right_self,
      cis_left_right_self,
      cis_LeftAbove_Above,
      cis_AboveAbove_Above2
    };
  }

}
