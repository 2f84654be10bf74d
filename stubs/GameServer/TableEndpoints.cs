// Game server stand-in: the master tables the client loads at start (protocol.md §2.4, §2.5), column-major.
namespace StandInServer
{
    public partial class GameServer
    {
        [Route("/Character/Get_Character_Ability")]
        Reply GetCharacterAbility(Req req) { return Ok(new JObj { { "character_list", Tables["characters"].Cols() } }); }

        [Route("/Character/Get_Character_Skill")]
        Reply GetCharacterSkill(Req req) { return Ok(new JObj { { "character_list", Tables["skills"].Cols() } }); }

        [Route("/monster/get_monster")]
        Reply GetMonster(Req req) { return Ok(new JObj { { "monster_list", Tables["monsters"].Cols() } }); }

        [Route("/stage/Get_stage_monster")]
        Reply GetStageMonster(Req req) { return Ok(new JObj { { "stage_list", Tables["stage_monsters"].Cols() } }); }

        [Route("/stage/Get_stage_rewards")]
        Reply GetStageRewards(Req req) { return Ok(new JObj { { "stage_list", Tables["stage_rewards"].Cols() } }); }

        [Route("/item/get_item_weapon")]
        Reply GetItemWeapon(Req req) { return Ok(new JObj { { "item_list", Tables["weapons"].Cols() } }); }

        [Route("/item/get_item_armor")]
        Reply GetItemArmor(Req req) { return Ok(new JObj { { "item_list", Tables["armors"].Cols() } }); }

        [Route("/item/get_making_weapon")]
        Reply GetMakingWeapon(Req req) { return Ok(new JObj { { "item_list", Tables["making_weapon"].Cols() } }); }

        [Route("/item/get_making_armor")]
        Reply GetMakingArmor(Req req) { return Ok(new JObj { { "item_list", Tables["making_armor"].Cols() } }); }

        [Route("/item/get_reclamation_weapon")]
        Reply GetReclamationWeapon(Req req) { return Ok(new JObj { { "item_list", Tables["reclamation_weapon"].Cols() } }); }

        [Route("/item/get_reclamation_armor")]
        Reply GetReclamationArmor(Req req) { return Ok(new JObj { { "item_list", Tables["reclamation_armor"].Cols() } }); }

        [Route("/item/get_item_material")]
        Reply GetItemMaterial(Req req)
        {
            return Ok(new JObj { { "item_list", Tables["materials"].Cols(null, "code", "type", "name", "rating", "info") } });
        }
    }
}
