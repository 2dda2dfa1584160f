// 名前付きの値（SubForm.Init2.cs が (int)X.Y で参照する）
namespace form
{
	enum SAVEI { FLAGS = 6, RESEARCH_POINT = 17 }
	enum HUMAN { KEEPER = game.Human.TYPE_RESIDENT }
	enum BLOCK { RECRUITMENT = game.Block.FLAG_IMPROVEMENT_SHINKA }
	enum COMBINATION { POP = 16 }
	enum CHIP { ROBOT_FACTORY = 268435456 }
	enum ITEM { R_LICENSE_KIN = data.ItemData.FLAG_PULL_POWER_UP, R_CARD_CHARACTER = data.ItemData.FLAG_WALK_SPEED_UP }
	enum IMF { ATE_49 = 49 }
	enum TOURRESULT { PAY = 0, RESEARCH = 1, ITEM = 2, CHIP = 3 }
}
