/*
 * Sets up a boss on its own layer from BossProperties. Type, child spawn interval, child health
 * and health each come from a single character, and the type chooses which collectable and
 * companion-target flag the boss gets. GetProperties packs these values back into characters.
 */
using Entitas;

public class BossDefinition : BasePieceDefinition
    {
        public BossDefinition() : base('B', DefinitionLayer.Bosses)
        {
        }

        protected override void AddComponents( Entity entity, GemProperties properties )
        {
            entity.ReplacePieceType(PieceType.Boss);
            entity.isGameboardElement = true;
            entity.isDamagableByNeighbor = true;
            entity.isMobs = true;
            entity.isActiveAreaAnchor = true;
            BossProperties bossProperties = ( BossProperties )properties;
            // A non-blank view character turns on the boss view; otherwise the despawn animation
            // added by the base Apply is dropped.
            if (bossProperties.view != ' ')
            {
                entity.isBossViewControllerInfo = true;
            }
            else
            {
                entity.RemoveDestroyAnimation();
            }
            // The id character maps straight to the enum, so '2' becomes BossType value 2.
            var bossId = ( BossType )GameBoardConverter.CharToInt(bossProperties.bossId);
            SetBossCollectable(entity, bossId);
            entity.ReplaceBoss(bossId, GameBoardConverter.CharToInt(bossProperties.childSpawnInterval), GameBoardConverter.CharToInt(bossProperties.childHealth));
            entity.ReplaceHealth(GameBoardConverter.CharToInt(bossProperties.health));
            // Health and initial health start from the same character.
            entity.ReplaceInitialHealth(GameBoardConverter.CharToInt(bossProperties.health));
            entity.ReplaceImmuneToOil(OilImmunity.ImmuneToPuddleAndCover);
            entity.hasNoBackground = true;
            SetBossCompanionTarget(entity, bossId);
        }

        void SetBossCompanionTarget(Entity entity, BossType type)
        {
            // Boss3, and any type not listed here, gets no companion target flag.
            switch (type)
            {
                case BossType.Boss1:
                    entity.isCompanionTarget3 = true;
                    break;
                case BossType.Boss2:
                    entity.isCompanionTarget4 = true;
                    break;
                case BossType.Boss3:
                    break;
            }
        }

        void SetBossCollectable(Entity entity, BossType type)
        {
            // Other types set no collectable.
            switch (type)
            {
                case BossType.Boss1:
                    entity.ReplaceCollectable(CollectableType.Boss1);
                    break;
                case BossType.Boss2:
                    entity.ReplaceCollectable(CollectableType.Boss2);
                    break;
                case BossType.Boss3:
                    entity.ReplaceCollectable(CollectableType.Boss3);
                    break;

            }
        }

        public override GemProperties GetProperties(Entity entity)
        {
            // Each value is re-encoded with IntToChar, so health 5 becomes '5'.
            char health = GameBoardConverter.IntToChar(entity.health.value);
            char id = GameBoardConverter.IntToChar((int)entity.boss.id);
			char childDropInterval = GameBoardConverter.IntToChar(entity.boss.childSpawnInterval);
			char childHealth = GameBoardConverter.IntToChar(entity.boss.childHealth);
			// The view is saved as the id when the entity has piece view controller info, and as
			// blank otherwise.
			char view = !entity.hasPieceViewControllerInfo ? ' ': id;

            return new BossProperties(health, ' ', view, id, childDropInterval, childHealth);
        }
    }
