/*
 * Holds the UI strings for five languages in an array of dictionaries indexed by the static
 * LangType, and returns them by key through getLang. Awake chooses the language from the saved
 * "LangType" preference when one exists, and from the device's system language otherwise, then
 * builds the tables with LangCreate. The LangChange methods store a new choice in PlayerPrefs and
 * reload the scene at build index 0. getLang builds the tables itself if it runs before Awake, so
 * a lookup works in any call order as long as the key exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LangManager : MonoBehaviour
{

	/// <summary>
	/// Because it is static, every instance shares it and code can read it without going through
	/// LM. getLang uses it directly as the array index, so it must stay within 0 to 4.
	/// </summary>
	public static int LangType; //영어가 0, 한글이 1 , 일어가 2, 스페인어 3,태국어4

	/// <summary>
	/// Each Awake sets this to its own instance, so the LangManager that woke most recently is the
	/// one reached here. It is null until any Awake has run.
	/// </summary>
	public static LangManager LM = null;
	/// <summary>
	/// Holds one dictionary per language, indexed by LangType. It stays null until LangCreate runs,
	/// which is why getLang checks it.
	/// </summary>
	public Dictionary<string, string>[] Lang;
	// Use this for initialization
	void Awake()
	{
		LM = this;
		// GetInt returns the -1 default only when no "LangType" key is stored. A stored value is
		// used as it is, with no range check.
		if (PlayerPrefs.GetInt("LangType", -1) == -1)
		{
			// Example: a device set to Japanese with nothing stored reaches the second test and
			// gets LangType 2. A device set to French matches none of the tests and falls through
			// to 0.
			if (Application.systemLanguage == SystemLanguage.Korean)
			{
				LangType = 1;
			}
			else if (Application.systemLanguage == SystemLanguage.Japanese)
			{ 
				LangType = 2; 
			}
			else if (Application.systemLanguage == SystemLanguage.Spanish)
			{ 
				LangType = 3; 
			}
            else if (Application.systemLanguage == SystemLanguage.Thai)
            { 
                LangType = 4; 
            }
            else
            {
                // Every system language not tested above ends up with the English table.
                LangType = 0;
            }
		}
		else
		{ 
			// The key is read a second time here. This branch runs only when the first read was
			// not -1, so the value is never -1.
			LangType = PlayerPrefs.GetInt("LangType", -1); 
		}
		// The tables are rebuilt on every Awake, and each rebuild replaces the whole array.
		// Repeated Awakes therefore start from empty dictionaries and never hit duplicate-key
		// errors from Add.
		LangCreate();
	
	}
	/// <summary>
	/// Each LangChange method sets the static LangType, persists the number with SetInt and Save,
	/// then loads build index 0; the five methods differ only in that number. Example: LangChangeJP
	/// stores 2, and any later Awake reads 2 and skips the system-language check.
	/// </summary>
	public void LangChangeUS()
	{
		LangType = 0;
		PlayerPrefs.SetInt("LangType", 0);
		// Save writes the preference out before the scene change instead of waiting for a normal
		// quit, so the choice survives even if the app is killed right after.
		PlayerPrefs.Save();
		SceneManager.LoadScene(0);
	}
	/// <summary>
	/// Stores 1 and reloads, in the same way as LangChangeUS.
	/// </summary>
	public void LangChangeKR()
	{
		LangType = 1;
		PlayerPrefs.SetInt("LangType", 1);
		PlayerPrefs.Save();
		SceneManager.LoadScene(0);
	}
	/// <summary>
	/// Stores 2 and reloads, in the same way as LangChangeUS.
	/// </summary>
	public void LangChangeJP()
	{
		LangType = 2;
		PlayerPrefs.SetInt("LangType", 2);
		PlayerPrefs.Save();
		SceneManager.LoadScene(0);
	}
	/// <summary>
	/// Stores 3 and reloads, in the same way as LangChangeUS.
	/// </summary>
	public void LangChangeSP()
	{
		LangType = 3;
		PlayerPrefs.SetInt("LangType", 3);
		PlayerPrefs.Save();
		SceneManager.LoadScene(0);
	}
    /// <summary>
    /// Stores 4, the highest valid index, and reloads in the same way as LangChangeUS.
    /// </summary>
    public void LangChangeTH()
	{
		LangType = 4;
		PlayerPrefs.SetInt("LangType", 4);
		PlayerPrefs.Save();
		SceneManager.LoadScene(0);
	}
	/// <summary>
	/// Returns the string for key in the current language; example: LangType 1 with key "sec"
	/// returns "초". The dictionary indexer throws KeyNotFoundException for an unknown key, and a
	/// LangType outside 0 to 4 throws IndexOutOfRangeException.
	/// </summary>
	public	string getLang(string key)
	{
		if(Lang==null)
		{ 
			// Builds the tables on demand so that a call made before this component's Awake still
			// finds data.
			LangCreate();
		}
		return Lang[LangType][key];
		
	}

	
	/// <summary>
	/// Fills all five tables from literals; each table ends up with the same 57 keys.
	/// Dictionary.Add throws ArgumentException on a repeated key, so each key may appear only once
	/// per language. A key added to only some languages makes getLang throw for it in the others.
	/// </summary>
	void LangCreate()
	{
		// The size 5 must match the range of LangType. Adding a language means raising this size,
		// creating and filling the new dictionary, and giving Awake and the change methods a
		// number for it.
		Lang = new Dictionary<string, string>[5];
		Lang[0] = new Dictionary<string, string>();
		Lang[1] = new Dictionary<string, string>();
		Lang[2] = new Dictionary<string, string>();
		Lang[3] = new Dictionary<string, string>();
        Lang[4] = new Dictionary<string, string>();
        //영어0
        Lang[0].Add("Ready", "[ffffff]Ready");
		// Most values begin with the [ffffff] tag. Some do not, such as "complete", "count",
		// "sec", "view", "damage", "offline" and the nick keys, so text read from those keys
		// arrives without that prefix.
		Lang[0].Add("Start", "[ffffff]Game Start");
		Lang[0].Add("NeedKey", "[ffffff]You need a key");
		Lang[0].Add("Restart", "[ffffff]The game will Restart");
		// This entry and the gate keys start mid-sentence, with a leading space after the tag, so
		// their subject has to be placed in front of them. The English text here also ends with a
		// newline.
		Lang[0].Add("Playerfinish", "[ffffff] has passed through the maze\n");
		Lang[0].Add("HurryUp", "[ffffff]Hurry Up!no engouh time!");
		// Only gate1 to gate7 exist, so any other gate number used to build a key is missing in
		// every language.
		Lang[0].Add("gate1", "[ffffff] has passed the first stage");
		Lang[0].Add("gate2", "[ffffff] has passed the second stage");
		Lang[0].Add("gate3", "[ffffff] has passed the third stage");
		Lang[0].Add("gate4", "[ffffff] has passed the fourth stage");
		Lang[0].Add("gate5", "[ffffff] has passed the fifth stage");
		Lang[0].Add("gate6", "[ffffff] has passed the sixth stage");
		Lang[0].Add("gate7", "[ffffff] has passed the seventh stage");

		// Menu labels that end in ": " or "+" leave room for a value to be appended after them.
		Lang[0].Add("menu_skill", "[ffffff]Possessed skills : ");
		Lang[0].Add("menu_none", "[ffffff]*None");
		Lang[0].Add("menu_hp", "[ffffff]HP : ");
		Lang[0].Add("menu_speed", "[ffffff]SPEED UP : ");
		Lang[0].Add("menu_weapon", "[ffffff](WEAPON)SPEED+10%");
		Lang[0].Add("menu_shield", "[ffffff](SHIELD)HP+1");
		Lang[0].Add("menu_pick_full", "[ffffff]Character slot is Full!");
		Lang[0].Add("menu_empty", "[ffffff]Empty Slot");
		Lang[0].Add("menu_needmoney", "[ffffff]not enough gold");
		Lang[0].Add("menu_noncharacterselect", "[ffffff]Please select your character");
		Lang[0].Add("infolevel1", "[ffffff]Character skill selection percentage +");
		Lang[0].Add("infolevel2", "[ffffff]Base speed +");

		Lang[0].Add("select_char", "[ffffff]Please select your character");

		Lang[0].Add("Server", "[ffffff]Server");

		// Server0 to Server8 are nine consecutive keys, and every language defines all nine.
		Lang[0].Add("Server0", "[ffffff]Best");
		Lang[0].Add("Server1", "[ffffff]East United States");
		Lang[0].Add("Server2", "[ffffff]Europe");
		Lang[0].Add("Server3", "[ffffff]East Asia");
		Lang[0].Add("Server4", "[ffffff]South Asia");
		Lang[0].Add("Server5", "[ffffff]Austrailia");
		Lang[0].Add("Server6", "[ffffff]Canada");
		Lang[0].Add("Server7", "[ffffff]South America");
		Lang[0].Add("Server8", "[ffffff]West United States");

		Lang[0].Add("endwait", "[ffffff] has cleared the maze. Maze will be complete soon");
		Lang[0].Add("keyexist", "[ffffff]You already have a key");
		Lang[0].Add("notwarp", "[ffffff]There is no target for teleport within range");
		Lang[0].Add("warp3stage", "[ffffff]teleport only within 7 stage");
		Lang[0].Add("hpregen", "[ffffff]recovered 1 health point");
		Lang[0].Add("viewanother", "[ffffff] is being observed");
		Lang[0].Add("noviewanother", "[ffffff]There is no player to observe");
		Lang[0].Add("Connecting", "[ffffff] Server Connecting");
		Lang[0].Add("chatopen", "[ffffff]-Open Chatlist");
		// From here on several values drop the tag. "count" and "sec" are short unit words placed
		// next to a number.
		Lang[0].Add("complete", "Complete");
		Lang[0].Add("speed", "[ffffff]Base speed :");
		Lang[0].Add("count", "time");
		Lang[0].Add("sec", "sec");
		Lang[0].Add("view", "Field of View : ");
		Lang[0].Add("damage", " has damage to your skills");
		Lang[0].Add("offline", "Server is Full!! Connect to Offline!");
		// The five nick keys are messages for nickname checks and the welcome text, and every
		// table defines all five.
		Lang[0].Add("nick3", "Make the nickname at least 3 letters");
		Lang[0].Add("nickn", "Spaces cannot be used");
		Lang[0].Add("nickx", "Characters which are not allowed are included");
		Lang[0].Add("nickcreate", " Welcome!");
		Lang[0].Add("nickexist", "nickname already exists");


		//KR//한국어1
		Lang[1].Add("Ready", "[ffffff]게임이 곧 시작됩니다");
		// The Korean table, index 1, repeats the English keys with Korean text.
		Lang[1].Add("Start", "[ffffff]게임시작");
		Lang[1].Add("NeedKey", "[ffffff]열쇠가 필요합니다");
		Lang[1].Add("Restart", "[ffffff]게임이 재시작됩니다");
		Lang[1].Add("Playerfinish", "[ffffff] 님께서 미로를 모두 통과하셨습니다");
		Lang[1].Add("HurryUp", "[ffffff]시간이 얼마 없어요!");
		Lang[1].Add("gate1", "[ffffff] 님께서 1스테이지를 통과하셨습니다");
		Lang[1].Add("gate2", "[ffffff] 님께서 2스테이지를 통과하셨습니다");
		Lang[1].Add("gate3", "[ffffff] 님께서 3스테이지를 통과하셨습니다");
		Lang[1].Add("gate4", "[ffffff] 님께서 4스테이지를 통과하셨습니다");
		Lang[1].Add("gate5", "[ffffff] 님께서 5스테이지를 통과하셨습니다");
		Lang[1].Add("gate6", "[ffffff] 님께서 6스테이지를 통과하셨습니다");
		Lang[1].Add("gate7", "[ffffff] 님께서 7스테이지를 통과하셨습니다");

		Lang[1].Add("menu_skill", "[ffffff]보유스킬 : ");

		Lang[1].Add("menu_none", "[ffffff]*없음");
		Lang[1].Add("menu_hp", "[ffffff]체력 : ");

		Lang[1].Add("menu_speed", "[ffffff]속도증가 : ");
		Lang[1].Add("menu_weapon", "[ffffff](무기)속도+10%");
		Lang[1].Add("menu_shield", "[ffffff](방패)체력+1");
		Lang[1].Add("menu_pick_full", "[ffffff]캐릭터슬롯이 꽉찼습니다");
		Lang[1].Add("menu_empty", "[ffffff]빈슬롯");
		Lang[1].Add("menu_needmoney", "[ffffff]골드가 부족합니다");
		Lang[1].Add("menu_noncharacterselect", "[ffffff]캐릭터를 선택해주세요");

		Lang[1].Add("infolevel1", "[ffffff]캐릭터 스킬뽑기확률 +");
		Lang[1].Add("infolevel2", "[ffffff]기본속도 +");

		Lang[1].Add("select_char", "[ffffff]캐릭터를 선택해 주세요");

		Lang[1].Add("Server", "[ffffff]서버");

		Lang[1].Add("Server0", "[ffffff]최적의");
		Lang[1].Add("Server1", "[ffffff]미국동부");
		Lang[1].Add("Server2", "[ffffff]유럽");
		Lang[1].Add("Server3", "[ffffff]아시아");
		Lang[1].Add("Server4", "[ffffff]동남아시아");
		Lang[1].Add("Server5", "[ffffff]호주");
		Lang[1].Add("Server6", "[ffffff]캐나다");
		Lang[1].Add("Server7", "[ffffff]남미");
		Lang[1].Add("Server8", "[ffffff]미국서부");

		Lang[1].Add("endwait", "[ffffff] 님께서 미로를 클리어하셨습니다. 곧 미로가 마무리됩니다");
		Lang[1].Add("keyexist", "[ffffff]이미 키를 보유하고 있습니다");
		Lang[1].Add("notwarp", "[ffffff]범위내에 순간이동할 대상이 없습니다");
		Lang[1].Add("warp3stage", "[ffffff]순간이동은 7스테이지 이내에만 가능합니다");
		Lang[1].Add("hpregen", "[ffffff]체력이 1포인트 회복되었습니다");
		Lang[1].Add("viewanother", "[ffffff] 님을 관찰합니다");
		Lang[1].Add("noviewanother", "[ffffff]관찰할 플레이어가 없습니다");
		Lang[1].Add("Connecting", "[ffffff] 서버와 연결중입니다");
		Lang[1].Add("chatopen", "[ffffff]-채팅창을 열었습니다");
		Lang[1].Add("complete", "완료");
		Lang[1].Add("speed", "[ffffff]기본속도 :");
		Lang[1].Add("count", "회");
		Lang[1].Add("sec", "초");
		Lang[1].Add("view", "시야 : ");
		Lang[1].Add("damage", " 님이 당신의 스킬에 피해를 입었습니다");

		Lang[1].Add("offline", "서버가 포화상태입니다. 싱글모드로 접속됩니다");
		// Korean adds the nickname keys in a different order. Lookups go by key, so the order has
		// no effect.
		Lang[1].Add("nickcreate", "님 환영합니다");
		Lang[1].Add("nickexist", "이미 존재하는 닉네임입니다");
		Lang[1].Add("nick3", "닉네임을 3글자 이상으로 해주세요");
		Lang[1].Add("nickn", "공백은 사용할 수 없습니다");
		Lang[1].Add("nickx", "사용할 수 없는 문자가 포함되어 있습니다");

		//일어2
		Lang[2].Add("Ready", "[ffffff]ゲームがまもなく始まります。");
		// The Japanese table, index 2, uses the same keys. Its menu_weapon and menu_shield entries
		// keep English words inside the parentheses.
		Lang[2].Add("Start", "[ffffff]ゲームスタート");
		Lang[2].Add("NeedKey", "[ffffff]鍵が必要です。");
		Lang[2].Add("Restart", "[ffffff]ゲームが再起動されます");
		Lang[2].Add("Playerfinish", "[ffffff] さんがミロを全て通りました。");
		Lang[2].Add("HurryUp", "[ffffff]時間があんまり無いです。");
		Lang[2].Add("gate1", "[ffffff] さんが1ステージをパースしました。");
		Lang[2].Add("gate2", "[ffffff] さんが2ステージをパースしました。");
		Lang[2].Add("gate3", "[ffffff] さんが3ステージをパースしました。");
		Lang[2].Add("gate4", "[ffffff] さんが4ステージをバースしました。");
		Lang[2].Add("gate5", "[ffffff] さんが5ステージをパースしました。");
		Lang[2].Add("gate6", "[ffffff] さんが6ステージをパースしました。");
		Lang[2].Add("gate7", "[ffffff] さんが7ステージをパースしました。");

		Lang[2].Add("menu_skill", "[ffffff]保有スキル : ");
		Lang[2].Add("menu_none", "[ffffff]*なし");
		Lang[2].Add("menu_hp", "[ffffff]体力 : ");
		Lang[2].Add("menu_speed", "[ffffff]速度増加 : ");
		Lang[2].Add("menu_weapon", "[ffffff](Weapon)速度+10%");
		Lang[2].Add("menu_shield", "[ffffff](Shield)体力+1");
		Lang[2].Add("menu_pick_full", "[ffffff]キャラクタのスロットがいっぱいです");
		Lang[2].Add("menu_empty", "[ffffff]空きスロット");
		Lang[2].Add("menu_needmoney", "[ffffff]ゴールドが足りないです。");
		Lang[2].Add("menu_noncharacterselect", "[ffffff]キャラクタをお選びください");

		Lang[2].Add("infolevel1", "[ffffff]キャラクタスキルガチャガチャ確率 +");
		Lang[2].Add("infolevel2", "[ffffff]基本速度 +");


		Lang[2].Add("select_char", "[ffffff]キャラクタをお選びください。");


		Lang[2].Add("Server", "[ffffff]サーバ");
		Lang[2].Add("Server0", "[ffffff]最適の");
		Lang[2].Add("Server1", "[ffffff]アメリカ東部");
		Lang[2].Add("Server2", "[ffffff]ヨーロッパ");
		Lang[2].Add("Server3", "[ffffff]アジア");
		Lang[2].Add("Server4", "[ffffff]東南アジア");
		Lang[2].Add("Server5", "[ffffff]オーストラリア");
		Lang[2].Add("Server6", "[ffffff]カナダ");
		Lang[2].Add("Server7", "[ffffff]南米");
		Lang[2].Add("Server8", "[ffffff]アメリカ西部");

		Lang[2].Add("endwait", "[ffffff] さんがミロをクリアしました。まもなくミロが終わります。");
		Lang[2].Add("keyexist", "[ffffff]すでに鍵を保有しています。");
		Lang[2].Add("notwarp", "[ffffff]範囲内に瞬間移動する対象がないです。");
		Lang[2].Add("warp3stage", "[ffffff]7ステージだけで瞬間移動が可能です。");
		Lang[2].Add("hpregen", "[ffffff]体力1ポイントが回復されました。");
		Lang[2].Add("viewanother", "[ffffff] さんを観察します。");
		Lang[2].Add("noviewanother", "[ffffff]観察するプレーヤーがないです。");
		Lang[2].Add("Connecting", "[ffffff] サーバーとの接続中です");
		Lang[2].Add("chatopen", "[ffffff]-チャットを開設しました");
		Lang[2].Add("complete", "クリア");
		Lang[2].Add("speed", "[ffffff]基本速度 :");
		Lang[2].Add("count", "回");
		Lang[2].Add("sec", "秒");
		Lang[2].Add("view", "視野 : ");
		Lang[2].Add("damage", " さんがあなたのスキルに被害を受けました");

		Lang[2].Add("offline", "サーバーがいっぱいです。一人ですることで接続されます");
		Lang[2].Add("nick3", "ニックネームを3字以上記載してください。");
		Lang[2].Add("nickn", "空白は使用できません。");
		Lang[2].Add("nickx", "使用できない文字が含まれています。");
		Lang[2].Add("nickcreate", "様、歓迎いたします。");
		Lang[2].Add("nickexist", "すでに存在するニックネームです。");
		//スペイン3
		Lang[3].Add("Ready", "[ffffff]Ya se iniciará el juego");
		// The Spanish table, index 3, uses the same keys.
		Lang[3].Add("Start", "[ffffff]Inicio del juego");
		Lang[3].Add("NeedKey", "[ffffff]Se necesita la llave");
		Lang[3].Add("Restart", "[ffffff]Se reiniciará el juego");
		Lang[3].Add("Playerfinish", "[ffffff] ha completado todos los laberintos");
		Lang[3].Add("HurryUp", "[ffffff]¡Queda poco tiempo!");
		Lang[3].Add("gate1", "[ffffff] ha pasado el 1escenario");
		Lang[3].Add("gate2", "[ffffff] ha pasado el 2escenario");
		Lang[3].Add("gate3", "[ffffff] ha pasado el 3escenario");
		Lang[3].Add("gate4", "[ffffff] ha pasado el 4escenario");
		Lang[3].Add("gate5", "[ffffff] ha pasado el 5escenario");
		Lang[3].Add("gate6", "[ffffff] ha pasado el 6escenario");
		Lang[3].Add("gate7", "[ffffff] ha pasado el 7escenario");

		Lang[3].Add("menu_skill", "[ffffff]Skill obtenido : ");

		Lang[3].Add("menu_none", "[ffffff]*nada");
		Lang[3].Add("menu_hp", "[ffffff]fuerza : ");

		Lang[3].Add("menu_speed", "[ffffff]Aumento de velocidad : ");
		Lang[3].Add("menu_weapon", "[ffffff](arma)velocidad+10%");
		Lang[3].Add("menu_shield", "[ffffff](escudo)fuerza+1");
		Lang[3].Add("menu_pick_full", "[ffffff]espacio de personajes está lleno");
		Lang[3].Add("menu_empty", "[ffffff]Espacio vacío");
		Lang[3].Add("menu_needmoney", "[ffffff]Faltan oros");
		Lang[3].Add("menu_noncharacterselect", "[ffffff]Elija un personaje");

		Lang[3].Add("infolevel1", "[ffffff]Posibilidad de skill para personaje +");
		Lang[3].Add("infolevel2", "[ffffff]Velocidad normal +");

		Lang[3].Add("select_char", "[ffffff]Elija un personaje");

		Lang[3].Add("Server", "[ffffff]servidor");

		Lang[3].Add("Server0", "[ffffff]óptimo");
		Lang[3].Add("Server1", "[ffffff]El este de Estados Unidos");
		Lang[3].Add("Server2", "[ffffff]Europa");
		Lang[3].Add("Server3", "[ffffff]Asia");
		Lang[3].Add("Server4", "[ffffff]el Sudeste de Asia");
		Lang[3].Add("Server5", "[ffffff]Australia");
		Lang[3].Add("Server6", "[ffffff]Canadá");
		Lang[3].Add("Server7", "[ffffff]Sudamérica");
		Lang[3].Add("Server8", "[ffffff]El oeste de Estados Unidos");

		Lang[3].Add("endwait", "[ffffff]ha completado el laberinto. Ya se terminará el laberinto.");
		Lang[3].Add("keyexist", "[ffffff]Ya tiene la llave");
		Lang[3].Add("notwarp", "[ffffff]No tiene lugar a donde teleportar");
		Lang[3].Add("warp3stage", "[ffffff]Teleportación es posible sólo dentro de 7 escenarios");
		Lang[3].Add("hpregen", "[ffffff]Ha recuperado 1 punto de fuerza");
		Lang[3].Add("viewanother", "[ffffff] - Está observando al jugador");
		Lang[3].Add("noviewanother", "[ffffff]No hay jugador para observar");
		Lang[3].Add("Connecting", "[ffffff] Estamos conectando con el servidor");
		Lang[3].Add("chatopen", "[ffffff]-Se ha abierto una ventana de chat");
		Lang[3].Add("complete", "Completo");
		Lang[3].Add("speed", "[ffffff]Velocidad :");
		Lang[3].Add("count", "uno");
		Lang[3].Add("sec", "sec");
		Lang[3].Add("view", "perspectiva : ");
		Lang[3].Add("damage", " ha sufrido daños en sus habilidades");
		Lang[3].Add("offline", "El servidor está lleno. Se conecta a solo");
		Lang[3].Add("nick3", "Make the nickname at least 3 letters");
		Lang[3].Add("nickn", "Spaces cannot be used");
		Lang[3].Add("nickx", "Characters which are not allowed are included");
		Lang[3].Add("nickcreate", " Welcome!");
		Lang[3].Add("nickexist", "nickname already exists");
        //태국4
		Lang[4].Add("Ready", "[ffffff]เกมกำลังจะเริ่ม");
		// The Thai table fills index 4, the last slot of the five-element array.
		Lang[4].Add("Start", "[ffffff]เกมเริ่มแล้ว");
		Lang[4].Add("NeedKey", "[ffffff]ต้องการกุญแจ");
		Lang[4].Add("Restart", "[ffffff]ทำการเริ่มเกมใหม่");
		Lang[4].Add("Playerfinish", "[ffffff] ผ่านเขาวงกตทุกด่านแล้ว");
		Lang[4].Add("HurryUp", "[ffffff]เหลือเวลาไม่มากแล้ว");
		Lang[4].Add("gate1", "[ffffff] ผ่านสเตจแรกแล้ว");
		Lang[4].Add("gate2", "[ffffff] ผ่านสเตจที่สองแล้ว");
		Lang[4].Add("gate3", "[ffffff] ผ่านสเตจที่สามแล้ว");
		Lang[4].Add("gate4", "[ffffff] ผ่านสเตจที่สี่แล้ว");
		Lang[4].Add("gate5", "[ffffff] ได้เสร็จสิ้นขั้นตอนที่ห้า");
		Lang[4].Add("gate6", "[ffffff] ได้เสร็จสิ้นขั้นตอนที่หก");
		Lang[4].Add("gate7", "[ffffff] ได้เสร็จสิ้นขั้นตอนที่เจ็ด");

		Lang[4].Add("menu_skill", "[ffffff]สกิลที่มี : ");
		Lang[4].Add("menu_none", "[ffffff]*ไม่มี");
		Lang[4].Add("menu_hp", "[ffffff]พลังชีวิต : ");
		Lang[4].Add("menu_speed", "[ffffff]เพิ่มความเร็ว : ");
		Lang[4].Add("menu_weapon", "[ffffff](Weapon)+ความเร็ว10%");
		Lang[4].Add("menu_shield", "[ffffff](Shield)พลังชีวิต+1");
		Lang[4].Add("menu_pick_full", "[ffffff]สล็อตเก็บตัวละครเต็มแล้ว");
		Lang[4].Add("menu_empty", "[ffffff]สล็อตว่าง");
		Lang[4].Add("menu_needmoney", "[ffffff]ทองไม่เพียงพอ");
		Lang[4].Add("menu_noncharacterselect", "[ffffff]กรุณาเลือกตัวละคร");
		Lang[4].Add("infolevel1", "[ffffff]สุ่มสกิลของตัวละคร +");
		Lang[4].Add("infolevel2", "[ffffff]ความเร็วพื้นฐาน +");

		Lang[4].Add("select_char", "[ffffff]กรุณาเลือกตัวละคร");

		Lang[4].Add("Server", "[ffffff]เซิฟเวอร์");
		Lang[4].Add("Server0", "[ffffff]ที่สุดของ");
		Lang[4].Add("Server1", "[ffffff]สหรัฐฯตะวันออก");
		Lang[4].Add("Server2", "[ffffff]ยุโรป");
		Lang[4].Add("Server3", "[ffffff]เอเชีย");
		Lang[4].Add("Server4", "[ffffff]เอเชียตะวันออก");
		Lang[4].Add("Server5", "[ffffff]ออสเตรเลีย");
		Lang[4].Add("Server6", "[ffffff]แคนาดา");
		Lang[4].Add("Server7", "[ffffff]แอฟริกาใต้");
		Lang[4].Add("Server8", "[ffffff]สหรัฐฯตะวันตก");

		Lang[4].Add("endwait", "[ffffff]เคลียร์เขาวงกตแล้วเกมเขาวงกตใกล้เสร็จสมบูรณ์");
		Lang[4].Add("keyexist", "[ffffff]คุณมีกุญแจอยู่แล้ว");
		Lang[4].Add("notwarp", "[ffffff]ไม่มีผู้เล่นอื่นให้วาร์ปไปสู้แถวนี้");
		Lang[4].Add("warp3stage", "[ffffff]วาร์ปได้ภายในสเตจ7เท่านั้น");
		Lang[4].Add("hpregen", "[ffffff]ได้รับพลังชีวิต1คะแนน");
		Lang[4].Add("viewanother", "[ffffff] กำลังสังเกต");
		Lang[4].Add("noviewanother", "[ffffff]ไม่มีผู้เล่นอื่นให้สังเกต");
		Lang[4].Add("Connecting", "[ffffff] Server Connect");
		Lang[4].Add("chatopen", "[ffffff]-Chat");
		Lang[4].Add("complete", "สมบูรณ์");
		Lang[4].Add("speed", "[ffffff]ความเร็วพื้นฐาน  :");
		// Here "count" and "sec" hold a single space, so text built around them in Thai gets a
		// space instead of a unit word.
		Lang[4].Add("count", " ");
		Lang[4].Add("sec", " ");
		Lang[4].Add("view", "ทัศนะ : ");
		Lang[4].Add("damage", " ได้รับความเดือดร้อนเสียหายให้กับทักษะของคุณ");
		Lang[4].Add("offline", "เซิร์ฟเวอร์เต็ม มันจะเชื่อมต่อไปยังคนเดียว");
		Lang[4].Add("nickcreate", "ยินดีต้อนรับ");
		Lang[4].Add("nickexist", "ชื่อเล่นนี้มีผู้ใช้แล้ว");
		Lang[4].Add("nick3", "กรุณาใส่ชื่อเล่นมากกว่า 3 ตัวอักษร");
		Lang[4].Add("nickn", "ไม่สามารถเว้นวรรคได้");
		Lang[4].Add("nickx", "มีตัวอักษรที่ไม่สามารถใช้ได้รวมอยู่");
	}
}
