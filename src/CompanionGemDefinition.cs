/*
 * Marks an entity as carrying a companion gem and makes it teleportable; the type is the symbol's
 * digit, so '2' gives CompanionType 2.
 */
using Entitas;

public class CompanionGemDefinition : BaseDefinition
    {
        public CompanionGemDefinition() : base('g', DefinitionLayer.CompanionGem)
        {}

        public override void Apply(Entity entity, char symbol)
        {
            // Unlike the base Apply, this does no symbol check and adds no DefinitionSymbol.
            int type = GameBoardConverter.CharToInt(symbol);
            entity.ReplaceCompanionGem((CompanionType)type);
            entity.isTeleportable = true;
            entity.allowsSpawnSupergemInShapedMatch = true;
        }
        
        public override bool HandlesSymbol(char symbol)
        {
            return symbol == this.symbol;
        }
    }
