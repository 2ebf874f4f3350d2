/*
 * Holds the game's bilingual texts as static "Chinese|English" tables. On initDatabase it splits
 * each row and keeps only the current language's half in instance arrays and maps. getInstance
 * builds the single instance lazily and loads it at once. The typed getters then look texts up by
 * row index or key and return "" for ids that are out of range or absent. Two helpers turn the
 * two-character line-break marker into a real break or a space.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's texts in the two languages of StringDef.LanguageEnum. Every table row holds
/// "Chinese|English"; initDatabase keeps the column of the saved language (PlayerPrefs
/// DISPLAY_LANGUAGE, English when none is saved). Row index = text id; "" marks an id no caller
/// uses. A "\n" written as two characters in a text is a line break that GetStringNewLineFormat
/// turns into a real one.
/// </summary>
public class GameText
{
	/// <summary>
	/// The value is the BUTTON row of the text, so GetButton((int)buttonText.play) returns row 51,
	/// "Play" in English.
	/// </summary>
	public enum buttonText { play = 51 }
	/// <summary>
	/// These are row ids into MESSAGE. Row 33 takes two format arguments ({0} rounds, {1} wins
	/// needed) and row 35 takes one ({0} weapons).
	/// </summary>
	public enum messageText { adventureReward = 33, errorItemNotMatchTotalCondition = 35 }
	/// <summary>
	/// These are the ids of MESSAGE rows 49 to 52, the free-coins and island-news titles and
	/// bodies. Row 52 carries an [ISLANDNAME] token that nothing in this class replaces.
	/// </summary>
	public enum MessageCode
	{
		VIDEO_NOTIIFCATION_TITLE = 49,
		VIDEO_NOTIIFCATION_BODY = 50,
		ENTER_GAME_NOTIIFCATION_TITLE = 51,
		ENTER_GAME_NOTIIFCATION_BODY = 52,
	}

	/// <summary>
	/// This is a backslash followed by n, two characters, as the tables write it. A row holding a
	/// real newline, such as MESSAGE row 7, is left as it is by both new-line helpers.
	/// </summary>
	const string NEW_LINE = "\\n";

	/// <summary>
	/// Created and loaded once by getInstance; every getter below reads the arrays this instance
	/// holds.
	/// </summary>
	static GameText instance;

	/// <summary>Battle and explore texts of the current language, by key.</summary>
	public Dictionary<int, string> langMap;

	/// <summary>
	/// Each array is the chosen-language column of the static table of the same name, index for
	/// index, so a text id means the same text in both languages.
	/// </summary>
	string[] messages, buttons, others, actorMessages, buildings, items, missions, enemies;
	/// <summary>
	/// Keyed by the ResourceType value as an int, so GetResType can take a raw resource code.
	/// </summary>
	Dictionary<int, string> resTypes;
	string melsatixBuilding;

	/// <summary>
	/// Loads only on the first call. To switch language later, call initDatabase again on this
	/// instance; it re-reads the saved language and replaces every table.
	/// </summary>
	public static GameText getInstance()
	{
		if (instance == null)
		{
			instance = new GameText();
			instance.initDatabase(null, null);
		}
		return instance;
	}

	/// <summary>The saved display language: a StringDef.Language name.</summary>
	public static string GetLanguage()
	{
		// Falls back to the English name when nothing is saved under DISPLAY_LANGUAGE.
		return PlayerPrefs.GetString("DISPLAY_LANGUAGE", StringDef.Language.English);
	}

	/// <summary>
	/// Loads the tables of the saved language; the callback, when given, runs once they are
	/// loaded.
	/// </summary>
	public void initDatabase(MonoBehaviour _host, System.Action _callBack)
	{
		// Any saved value other than the Chinese name, an unknown one included, selects the
		// English column. The enum value then indexes each row's split halves, so with English
		// "確認購買|Buy this?" yields "Buy this?".
		int col = GetLanguage() == StringDef.Language.Chinese ? (int)StringDef.LanguageEnum.Chinese : (int)StringDef.LanguageEnum.English;
		messages = Pick(MESSAGE, col);
		buttons = Pick(BUTTON, col);
		others = Pick(OTHER, col);
		actorMessages = Pick(ACTOR_MESSAGE, col);
		buildings = Pick(BUILDING, col);
		items = Pick(ITEM, col);
		missions = Pick(MISSION, col);
		enemies = Pick(ENEMY, col);
		// This is a single format string, not a table, so it is split here rather than by Pick.
		melsatixBuilding = MELSATIX_BUILDING.Split('|')[col];
		// Both collections are built fresh on each call, so a caller that kept the old langMap
		// reference still sees the old language's texts.
		resTypes = new Dictionary<int, string>();
		foreach (var pair in RES_TYPE)
			resTypes[(int)pair.Key] = pair.Value.Split('|')[col];
		langMap = new Dictionary<int, string>();
		foreach (var pair in LANG_MAP)
			langMap[pair.Key] = pair.Value.Split('|')[col];

		// Runs synchronously, after every table is in place.
		if (_callBack != null)
			_callBack();
	}

	/// <summary>
	/// "".Split('|') yields one element, so indexing the second column would throw. The length
	/// check keeps placeholder rows as empty strings instead.
	/// </summary>
	static string[] Pick(string[] _table, int _col)
	{
		string[] texts = new string[_table.Length];
		for (int i = 0; i < _table.Length; i++)
			texts[i] = _table[i].Length == 0 ? string.Empty : _table[i].Split('|')[_col];
		return texts;
	}

	/// <summary>
	/// Returns "" for a negative or too-large id instead of throwing, e.g. GetButton(55) on the
	/// 55-row BUTTON table gives "". A placeholder row also gives "", so callers cannot tell the
	/// two apart.
	/// </summary>
	static string Get(string[] _texts, int _id)
	{
		return (_id >= 0 && _id < _texts.Length) ? _texts[_id] : string.Empty;
	}

	public string GetMessage(int _id) { return Get(messages, _id); }
	public string GetButton(int _id) { return Get(buttons, _id); }
	public string GetOther(int _id) { return Get(others, _id); }
	public string GetActorMessage(int _id) { return Get(actorMessages, _id); }
	public string GetBuilding(int _id) { return Get(buildings, _id); }
	public string GetItem(int _id) { return Get(items, _id); }
	public string GetMission(int _id) { return Get(missions, _id); }
	public string GetEnemyName(int _id) { return Get(enemies, _id); }

	/// <summary>
	/// A type missing from RES_TYPE gives "". For example, GetResType((int)ResourceType.Coins)
	/// gives "Coins" in English, while an unlisted code gives an empty name.
	/// </summary>
	public string GetResType(int _resType)
	{
		string name;
		return resTypes.TryGetValue(_resType, out name) ? name : string.Empty;
	}

	/// <summary>The explore field named after its building, e.g. "Apple Tree Land".</summary>
	public string GetMelsatixBuilding(string _buildingName)
	{
		// The name fills {0}: "Apple tree" gives "Apple tree Land" in English and "蘋果樹領地" in
		// Chinese. Braces inside the name are printed as written, since it is an argument, not the
		// format.
		return string.Format(melsatixBuilding, _buildingName);
	}

	public string GetStringNewLineFormat(string _text)
	{
		// For example, "Open new land\\nto build more." becomes two lines.
		return _text.Replace(NEW_LINE, "\n");
	}

	/// <summary>The text on one line: each line-break marker becomes a space.</summary>
	public string GetStringNewLineFormat_NULL(string _text)
	{
		// The same input gives "Open new land to build more." on one line.
		return _text.Replace(NEW_LINE, " ");
	}

	// ================================ Tables ("Chinese|English")

	static readonly string[] MESSAGE = {
		"確認購買|Buy this?", //0
		"", "",
		"擴建島嶼？|Expand the island?", //3
		"開拓新的土地，\\n就能蓋更多建築。|Open new land\\nto build more.", //4
		"", "",
		"工人不足！\n|Not enough workers!\n", //7
		"需要：|Needs:", //8
		"獎勵：|Reward:", //9
		"產出：|Makes:", //10
		"", "", "",
		"獲得：|You get:", //14
		"",
		"沒有空閒的工人可以戰鬥！|No free worker can fight!", //16
		"",
		"防禦力不足！|Not enough defence power!", //18
		"", "", "", "", "", "", "",
		"讀取雲端存檔|Load cloud save", //26
		"雲端存檔會取代目前的島嶼，確定嗎？|The cloud save will replace this island. Go on?", //27
		"資源不足！|Not enough resources!", //28
		"開啟區域{0}後\\n才能冒險。|Unlock area {0}\\nto go on adventures.", //29
		"",
		"免費武器|Free weapons", //31
		"領取|Get", //32
		"{0}回合內獲勝可得三顆星\\n需要勝場：{1}|Win within {0} rounds for 3 stars\\nWins needed: {1}", //33 adventureReward
		"{0}回合內獲勝|Win within {0} rounds", //34
		"至少需要{0}個武器！|You need at least {0} weapons!", //35 errorItemNotMatchTotalCondition
		"勝利|Win", //36
		"平手|Draw", //37
		"失敗|Lose", //38
		"第{0}回合|Round {0}", //39
		"結果|Result", //40
		"點擊關閉|Tap to close", //41
		"點擊繼續|Tap to continue", //42
		"鑽石不足！|Not enough gems!", //43
		"金幣不足！|Not enough coins!", //44
		"需求都完成了！\\n請稍後再來。|All requests are done!\\nCome back later.", //45
		"喜歡這座島嶼嗎？\\n請給我們評分！|Enjoying your island?\\nPlease rate us!", //46
		"",
		"觀看影片\\n領取禮物？|Watch a video\\nfor a gift?", //48
		"免費金幣|Free coins", //49
		"免費金幣已經準備好了！|Your free coins are ready!", //50
		"島嶼消息|Island news", //51
		"[ISLANDNAME]在等你回來建設！|[ISLANDNAME] is waiting for you to build!", //52
	};

	/// <summary>
	/// Rows 30 and 31 hold the same text in both halves, so each language's name appears in its own
	/// script whatever the current language.
	/// </summary>
	static readonly string[] BUTTON = {
		"", "", "",
		"土地|Land", //3
		"建築|Build", //4
		"工作|Work", //5
		"刪除|Delete", //6
		"", "", "", "",
		"確定|Yes", //11
		"取消|No", //12
		"",
		"開始|Start", //14
		"加速|Speed up", //15
		"領取|Collect", //16
		"升級|Upgrade", //17
		"提交|Submit", //18
		"更換|Change", //19
		"取消|Cancel", //20
		"",
		"房屋|House", //22
		"樹木|Tree", //23
		"農牧|Farm", //24
		"商店|Shop", //25
		"防禦|Defence", //26
		"", "", "",
		"English|English", //30
		"中文|中文", //31
		"", "", "", "", "", "", "",
		"排行榜|Ranking", //39
		"儲存|Save", //40
		"讀取|Load", //41
		"", "", "",
		"編輯|Edit", //45
		"儲存|Save", //46
		"", "",
		"離開|Exit", //49
		"撤退|Retreat", //50
		"出發|Play", //51 play
		"好|OK", //52
		"",
		"評分|Rate", //54
	};

	/// <summary>
	/// Short labels and unit letters. Row 0 "Lv." goes before building levels, row 3 "Level" goes
	/// before the island level, and row 35 titles the lucky-draw box.
	/// </summary>
	static readonly string[] OTHER = {
		"Lv.|Lv.", //0
		"居民|Residents", //1
		"¥|$", //2
		"等級|Level", //3
		"下一級|Next level", //4
		"時間|Time", //5
		"工人|Workers", //6
		"年|y", //7
		"天|d", //8
		"設定|Settings", //9
		"音樂|Music", //10
		"音效|Sound", //11
		"島嶼名稱|Island name", //12
		"鑽石|Gems", //13
		"金幣|Coins", //14
		"建築數量|Buildings", //15
		"倉庫|Storage", //16
		"收入|Income", //17
		"遊戲時間|Play time", //18
		"生日|Birthday", //19
		"建造中|Building", //20
		"", "",
		"總工作時間|Time worked", //23
		"工作|Work", //24
		"戰鬥|Battle", //25
		"需求|Request", //26
		"時|h", //27
		"分|m", //28
		"秒|s", //29
		"",
		"語言|Language", //31
		"", "",
		"剩餘時間|Time left", //34
		"獎勵|Reward", //35
		"賣出|Sell", //36
		"", "",
		"下個需求|Next request", //39
	};

	/// <summary>
	/// Row 14 takes one format argument. Rows 8 and 9 contain the line-break marker and need
	/// GetStringNewLineFormat before display.
	/// </summary>
	static readonly string[] ACTOR_MESSAGE = {
		"點這裡！|Tap here!", //0
		"點搜尋找到目標！|Tap search to find the target!", //1
		"點石頭把它清掉！|Tap the stone to clear it!", //2
		"領取你的獎勵！|Collect your reward!", //3
		"點枯樹把它清掉！|Tap the dead tree to clear it!", //4
		"",
		"讓工人開始耕田！|Start work on the field!", //6
		"用鑽石加速！|Use gems to speed it up!", //7
		"歡迎來到你的島嶼！\\n一起來建設吧。|Welcome to your island!\\nLet's build it together.", //8
		"做得好！\\n島嶼就交給你了。|Well done!\\nThe island is yours now.", //9
		"點一下稻田。|Tap the rice field.", //10
		"點一下房屋，看看它需要什麼。|Tap the house to see its request.", //11
		"把房屋要的東西交給它！|Submit what the house wants!", //12
		"工人正在建造，請稍等。|The workers are building. Please wait.", //13
		"領取{0}！|Collect the {0}!", //14
		"讓工人開始照顧樹木！|Start work on the tree!", //15
		"加速建造！|Speed up the building!", //16
		"再點一次稻田來收成。|Tap the field again to harvest.", //17
		"點一下樹。|Tap the tree.", //18
		"再點一次樹來收成。|Tap the tree again to harvest.", //19
		"點上鎖的土地來擴建島嶼。|Tap a locked plot to expand the island.", //20
		"選一塊地蓋房屋。|Pick a plot for the house.", //21
		"選一塊地種樹。|Pick a plot for the tree.", //22
		"選一塊地開稻田。|Pick a plot for the field.", //23
	};

	/// <summary>Names by Building.BuildingType.</summary>
	static readonly string[] BUILDING = {
		"空地|Empty land", //0
		"小屋|Hut", "房屋|House", "別墅|Villa", //1-3
		"樹|Tree", "蘋果樹|Apple tree", "香蕉樹|Banana tree", "葡萄藤|Grape vine", //4-7
		"田地|Field", "稻田|Rice field", "農地|Farmland", "紅蘿蔔田|Carrot field", //8-11
		"糧倉|Granary", "木材倉庫|Wood shed", "鐵礦倉庫|Iron store", //12-14
		"牧場|Pasture", "雞舍|Chicken coop", "豬圈|Pig pen", "羊圈|Sheep pen", "牛棚|Cow shed", //15-19
		"雪松|Snow pine", //20
		"木屋|Cabin", "大房子|Big house", "豪宅|Mansion", //21-23
		"聖誕樹|Christmas tree", //24
		"大糧倉|Big granary", "大木材倉庫|Big wood shed", "大鐵礦倉庫|Big iron store", //25-27
		"雪人|Snowman", //28
		"石頭|Stone", "石頭|Stone", "石頭|Stone", "枯樹|Dead tree", //29-32
		"磚房|Brick house", "石屋|Stone house", "樓房|Town house", "莊園|Manor", "宮殿|Palace", //33-37
		"漢堡店|Burger shop", "熱狗攤|Hot dog stand", "泡麵店|Noodle shop", "水井|Well", "電鍋店|Rice cooker", //38-42
		"金魚池|Goldfish pond", "兔子窩|Rabbit hutch", //43-44
		"石礦場|Stone quarry", "鐵礦場|Iron mine", "金礦場|Gold mine", //45-47
		"風車|Windmill", //48
		"松樹|Pine tree", "橡樹|Oak tree", "楓樹|Maple tree", "椰子樹|Palm tree", //49-52
		"茄子田|Eggplant field", //53
		"鐵礦倉|Iron depot", //54
		"毛巾店|Towel shop", "蛋糕店|Cake shop", "冰淇淋店|Ice cream shop", //55-57
		"珍珠貝場|Pearl farm", //58
		"城堡|Castle", //59
		"木乃伊|Mummy", "竹蛇|Bamboo snake", "雞王|Chicken king", "龜神|Turtle god", //60-63
		"巨石|Boulder", //64
		"竹屋|Bamboo house", "海盜屋|Pirate house", //65-66
		"金字塔|Pyramid", "火山|Volcano", "蜘蛛洞|Spider cave", //67-69
		"蜘蛛|Spider", //70
		"木材場|Wood yard", "鐵材場|Iron yard", "大木材場|Big wood yard", "大鐵材場|Big iron yard", //71-74
		"軍械屋|Gun room", //75
		"黑城堡|Black castle", //76
		"冰王|Ice king", //77
		"鑄劍坊|Swordsmith", "盾牌坊|Shield maker", "盔甲坊|Armourer", //78-80
		"木馬屋|Trojan horse", //81
		"幸運寶箱|Lucky drop", //82
		"溫泉|Hot spring", "珠寶店|Jewellery shop", "銀行|Bank", //83-85
		"弓箭坊|Bowyer", //86
		"起重機|Crane", //87
		"馬廄|Stable", "劍術館|Sword hall", "盾術館|Shield hall", "鎧甲館|Armour hall", "射箭場|Archery range", //88-92
		"蘑菇屋|Mushroom house", //93
		"釣魚台|Fishing pier", "水果攤|Fruit stand", //94-95
		"蘑菇田|Mushroom field", //96
		"教堂|Church", "紫蘑菇屋|Purple mushroom house", "藍蘑菇屋|Blue mushroom house", //97-99
		"便當店|Lunch shop", "書店|Bookshop", "酒吧|Bar", //100-102
		"茅草屋|Thatched house", "水上屋|Water house", "圓頂屋|Dome house", "日式屋|Japanese house", //103-106
		"冒險之門|Adventure gate", //107
		"花屋|Flower house", //108
		"電影院|Cinema", "望遠鏡|Telescope", "馬戲團|Circus", "快樂王子|Happy prince", //109-112
		"紅屋|Red house", //113
		"Do屋|Do house", "Re屋|Re house", "Mi屋|Mi house", "Fa屋|Fa house", "Sol屋|Sol house", "La屋|La house", "Ti屋|Ti house", //114-120
	};

	/// <summary>Names by Item.ItemType.</summary>
	static readonly string[] ITEM = {
		"肉|Meat", "蛋|Egg", "紅蘿蔔|Carrot", "蘋果|Apple", "香蕉|Banana", "葡萄|Grape", //0-5
		"米|Rice", "牛奶|Milk", "水|Water", "熱水|Hot water", "茄子|Eggplant", "小麥|Wheat", //6-11
		"金子|Gold", "金條|Gold bar", "鐵|Iron", "鐵條|Iron bar", "木材|Wood", //12-16
		"番茄汁|Tomato juice", "紅蘿蔔汁|Carrot juice", "香蕉汁|Banana juice", "葡萄汁|Grape juice", //17-20
		"毛巾|Towel", "蛋糕|Cake", "冰淇淋|Ice cream", "珍珠|Pearl", //21-24
		"劍|Sword", "盾|Shield", "盔甲|Armour", "箭|Arrow", //25-28
		"蘑菇|Mushroom", "綜合果汁|Fruit punch", "冒險寶箱|Adventure box", //29-31
	};

	/// <summary>
	/// Only the types listed here have names; initDatabase turns each key into its int value.
	/// </summary>
	static readonly Dictionary<ResourceType, string> RES_TYPE = new Dictionary<ResourceType, string> {
		{ ResourceType.Coins, "金幣|Coins" },
		{ ResourceType.Gems, "鑽石|Gems" },
		{ ResourceType.Star, "星星|Stars" },
		{ ResourceType.IslandExp, "島嶼經驗|Island exp" },
		{ ResourceType.Time, "時間|Time" },
		{ ResourceType.Food, "食物|Food" },
		{ ResourceType.Wood, "木材|Wood" },
		{ ResourceType.Iron, "鐵礦|Iron" },
		{ ResourceType.MaxPeople, "人口上限|Max residents" },
		{ ResourceType.MaxFood, "食物上限|Max food" },
		{ ResourceType.MaxWood, "木材上限|Max wood" },
		{ ResourceType.MaxIron, "鐵礦上限|Max iron" },
		{ ResourceType.Civil, "總居民|Residents" },
		{ ResourceType.Defence, "總防禦|Defence" },
		{ ResourceType.BuildingExp, "建築經驗|Building exp" },
		{ ResourceType.FloorBoxType, "土地|Land" },
		{ ResourceType.Building, "建築|Building" },
		{ ResourceType.Item, "物品|Item" },
		{ ResourceType.Action, "行動|Action" },
	};

	/// <summary>Names by mission ID (GameData_MissionListData rows).</summary>
	static readonly string[] MISSION = {
		"清除一顆石頭|Clear a stone", //0
		"清除一棵枯樹|Clear a dead tree", //1
		"蓋一間小屋|Build a hut", //2
		"開一塊稻田並開始工作|Make a rice field and work it", //3
		"種一棵樹並開始工作|Plant a tree and work it", //4
		"開拓第一塊區域|Open the first area", //5
		"種一棵蘋果樹|Plant an apple tree", //6
		"清除三顆石頭|Clear 3 stones", //7
		"蓋一間雞舍|Build a chicken coop", //8
		"在稻田工作五次|Work rice fields 5 times", //9
		"完成三次升級或需求|Finish 3 upgrades or requests", //10
		"蓋一座糧倉|Build a granary", //11
		"收三次雞蛋|Collect eggs 3 times", //12
		"開一間漢堡店|Open a burger shop", //13
		"再開拓兩塊區域|Open 2 more areas", //14
		"蓋一間鑄劍坊|Build a swordsmith", //15
		"打造三次劍|Make swords 3 times", //16
		"蓋一間牛棚|Build a cow shed", //17
		"完成十次升級或需求|Finish 10 upgrades or requests", //18
		"挖一口水井|Dig a well", //19
	};

	/// <summary>Explore enemies by actor ID (0-21).</summary>
	static readonly string[] ENEMY = {
		"史萊姆|Slime", "哥布林|Goblin", "野狼|Wolf", "山賊|Bandit", "骷髏|Skeleton", "蝙蝠|Bat", //0-5
		"毒蛇|Viper", "野豬|Boar", "獸人|Orc", "海盜|Pirate", "幽靈|Ghost", "木乃伊|Mummy", //6-11
		"蜘蛛|Spider", "蠍子|Scorpion", "巨魔|Troll", "石像|Golem", "黑騎士|Dark knight", "女巫|Witch", //12-17
		"雪怪|Yeti", "飛龍|Wyvern", "冰王|Ice king", "魔王|Demon lord", //18-21
	};

	/// <summary>
	/// GetMelsatixBuilding fills {0}.
	/// </summary>
	const string MELSATIX_BUILDING = "{0}領地|{0} Land";

	/// <summary>
	/// Read only through the public langMap. Its keys are sparse, so the dictionary indexer throws
	/// KeyNotFoundException for any key not listed here.
	/// </summary>
	static readonly Dictionary<int, string> LANG_MAP = new Dictionary<int, string> {
		{ 201001, "我方佔優勢！|We have the upper hand!" },
		{ 201002, "勢均力敵！|It's an even fight!" },
		{ 201003, "敵方佔優勢！|The enemy has the upper hand!" },
		{ 201008, "勝利！|Victory!" },
		{ 201009, "戰敗……|Defeated..." },
		{ 201011, "佔領土地！|Land taken!" },
		{ 201016, "？？？|???" },
		{ 201017, "已攻下|Cleared" },
		{ 201018, "尚未開放|Not yet open" },
		{ 201019, "敵方擲骰|Enemy's roll" },
		{ 201020, "我方擲骰|Your roll" },
		{ 203000, "小島|Islet" },
		{ 203001, "沙洲|Sandbar" },
		{ 203002, "草原|Meadow" },
		{ 203003, "森林|Forest" },
		{ 203004, "丘陵|Hills" },
		{ 203005, "沼澤|Marsh" },
		{ 203006, "沙漠|Desert" },
		{ 203007, "雪原|Snowfield" },
		{ 203008, "火山地|Volcanic land" },
		{ 203009, "大陸|Mainland" },
	};
}
