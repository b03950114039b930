// The engine host's scene part: builds the menu scene "Main" and the stage scenes as their scene files
// would, with every object named as the scripts look it up and every field the scripts use wired.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements.MiniJSON;

public static class Scenes {
	/// <summary>
	/// Any name other than "Main" builds the one stage layout; which stage it is comes from Game's
	/// current stage, not from this name.
	/// </summary>
	public static void Build(string level) {
		if(level == "Main") {
			BuildMain();
		}
		else {
			BuildStage();
		}
	}

	// The levels in the build: the menu and each theme's stages.
	public static List<string> Levels() {
		List<string> levels = new List<string> { "Main" };
		// Names are the theme's name followed by each stage number, the form Game.LoadStage loads:
		// a theme "X" with maxStage 2 adds "X1" and "X2".
		foreach(object row in (List<object>)Json.Deserialize(Resources.Load<TextAsset>("Data/Themes").text)) {
			Dictionary<string, object> theme = (Dictionary<string, object>)row;
			// The unboxing cast needs maxStage to be a whole JSON number, which MiniJSON returns
			// as long; a fractional value throws here.
			for(int stage = 1; stage <= (long)theme["maxStage"]; stage++) {
				levels.Add(theme["name"].ToString() + stage);
			}
		}
		return levels;
	}
	/// <summary>
	/// Parenting keeps the local position. On an active object AddComponent runs Awake at once,
	/// before the caller sets any fields; on an inactive one Awake waits until the object is shown.
	/// </summary>
	static GameObject Go(string name, Component parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		if(parent != null) {
			go.transform.SetParent(parent.transform, false);
		}
		go.SetActive(active);
		return go;
	}
	static T Add<T>(string name, Component parent = null, bool active = true) where T : Component {
		return Go(name, parent, active).AddComponent<T>();
	}
	static UILabel Label(string name, Component parent, string text = "") {
		UILabel lb = Add<UILabel>(name, parent);
		lb.text = text;
		return lb;
	}
	static Coin CoinLabel(Component parent) {
		return Label("Coin", parent, "0").gameObject.AddComponent<Coin>();
	}
	static void Message(GameObject button, GameObject target, string functionName) {
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
	}
	/// <summary>
	/// A 1x1 texture that carries only a name.
	/// </summary>
	static Texture2D Tex(string name) {
		return new Texture2D(1, 1) { name = name };
	}
	/// <summary>
	/// Children keep the order of names, so index i is names[i].
	/// </summary>
	static GameObject[] Gos(Component parent, params string[] names) {
		GameObject[] gos = new GameObject[names.Length];
		for(int i = 0; i < names.Length; i++) {
			gos[i] = Go(names[i], parent);
		}
		return gos;
	}
	/// <summary>
	/// Steps are children of Content in the order given, so goSteps[0] is the first step.
	/// </summary>
	static T Tab<T>(string name, Component parent, params string[] steps) where T : LoginBaseTab {
		T tab = Add<UITexture>(name, parent).gameObject.AddComponent<T>();
		tab.content = Go("Content", tab);
		tab.goSteps = Gos(tab.content.transform, steps);
		tab.select = Tex("tab_select");
		tab.unselect = Tex("tab_unselect");
		return tab;
	}

	static void BuildMain() {
		// Made first. When a Game kept from an earlier load already exists, this one destroys
		// itself in Awake and the kept one stays Game.instance.
		Go("Game").AddComponent<Game>();
		MainGUI gui = Add<MainGUI>("MainGUI");
		ExitAdManager exit = gui.gameObject.AddComponent<ExitAdManager>();
		// One hidden object serves as both the exit popup and the GUI's exitAd.
		exit.goPopup = gui.exitAd = Go("ExitPopup", gui, false);
		gui.loadingPage = Go("Loading", gui);
		gui.goUpdateButton = Go("UpdateButton", gui);
		gui.lbLog = Label("Log", gui);
		gui.lbLog.gameObject.AddComponent<Log>();
		gui.recommendReward = 1000;
		Add<UITexture>("Oil", gui).gameObject.AddComponent<Oil>();
		Label("UnityReward", gui).gameObject.AddComponent<UnityReward>();
		Add<GetCoinTip>("GetCoinTip", gui);
		DorvotroGUI logo = Add<DorvotroGUI>("DorvotroGUI");
		logo.dorvotroLogo = Tex("logo");
		logo.gs = new GUIStyle();
		// Indexed by (int)GUIState; each state used below must cast to less than 10.
		gui.pages = new GameObject[10];
		// A UnityAds already in the scene is reused, so the ads button below targets it; one is
		// added only when none is found.
		UnityAds ads = (UnityAds)Object.FindObjectOfType(typeof(UnityAds));
		if(ads == null) {
			ads = Add<UnityAds>("UnityAds");
		}

		MainPage mp = Add<MainPage>("MainPage", gui);
		gui.pages[(int)MainGUI.GUIState.Main] = mp.gameObject;
		mp.lbVersion = Label("Version", mp);
		mp.goRemoveAd = Go("RemoveAd", mp);
		mp.goRestore = Go("Restore", mp);
		mp.goCreateID = Go("CreateIDButton", mp);
		mp.goUnityAdsButton = Add<UnityAdsButton>("UnityAdsButton", mp).gameObject;
		Message(mp.goUnityAdsButton, ads.gameObject, "ShowUnityAds");
		CoinLabel(mp);
		LinkButton link = Add<LinkButton>("LinkButton", mp);
		link.lbURL = Label("URL", link, "http://www.studio.example/links");
		DailyEvent daily = Add<DailyEvent>("DailyEvent", mp);
		daily.go = Go("EventButton", daily);
		daily.popup = Add<DailyEventPopup>("DailyEventPopup", daily);
		daily.popup.lbText = Label("Text", daily.popup);
		daily.popup.lbReword = Label("Reward", daily.popup);
		Message(daily.go, daily.popup.gameObject, "Toggle");

		// Pages other than Main start hidden.
		ThemePage tp = Add<ThemePage>("ThemePage", gui, false);
		gui.pages[(int)MainGUI.GUIState.Theme] = tp.gameObject;
		tp.goHot = Go("HotButton", tp);
		tp.goHot.AddComponent<UITexture>();
		tp.goHot.AddComponent<LoadTexture>().file = "hot_banner_0.png";
		tp.newTheme = Go("NewTheme", tp);
		tp.newThemeVersion = 1;
		// One label per GameMode, named by the enum: i 2 gives "TrophyCHALLENGE". The bound of 6
		// must follow the enum.
		for(int i = 0; i < 6; i++) {
			Label("Trophy" + (Game.GameMode)i, tp).gameObject.AddComponent<ThrophyLabel>().gameMode = (Game.GameMode)i;
		}

		StagePage sp = Add<StagePage>("StagePage", gui, false);
		gui.pages[(int)MainGUI.GUIState.Stage] = sp.gameObject;
		StageSeason season = Add<StageSeason>("StageSeason", sp);
		season.commingSoonCount = 2;
		season.m_uspGameMode = Add<UISprite>("GameMode", season);
		// The stage button starts hidden under "Buttons" and is shared by the season and the page.
		StageBtn btn = Add<StageBtn>("StageBtn", Go("Buttons", season).transform, false);
		btn.m_uspTrophy = Add<UISprite>("Trophy", btn);
		btn.m_ulbTime = Label("Time", btn);
		btn.sbStageNum = Label("Num", btn);
		season.m_pStBtn = sp.m_pStBtn = btn;
		StageSeason2 season2 = Add<StageSeason2>("StageSeason2", sp, false);
		season2.lbTrophy = Label("TrophyCount", season2);
		// Buttons are named "1" to "10".
		for(int i = 1; i <= 10; i++) {
			StageBtnS2 b = Add<UITexture>(i.ToString(), season2).gameObject.AddComponent<StageBtnS2>();
			b.m_uspTrophy = Add<UISprite>("Trophy", b);
			b.m_ulbTime = Label("Time", b);
			b.sbStageNum = Label("Num", b);
			b.lbGoldTime = Label("GoldTime", b);
			b.goLock = Go("Lock", b);
			b.goCar = Add<UITexture>("Car", b, false).gameObject;
			b.trophy3 = Go("Trophy3", b);
		}
		// Index 0 is the first season, index 1 is StageSeason2.
		sp.season = new GameObject[] { season.gameObject, season2.gameObject };

		GarageObjectManager gom = Add<GarageObjectManager>("GarageObjectManager");
		gom.camera = Add<Camera>("GarageCamera", gom);
		// The garage camera starts disabled.
		gom.camera.enabled = false;
		Rotator rotator = Add<Rotator>("CarParent", gom);
		rotator.speed = 30f;
		rotator.app = 1f;
		gom.carParent = rotator.transform;

		GameObject garage = Go("Garage", gui, false);
		gui.pages[(int)MainGUI.GUIState.Garage] = garage;
		NewGaragePage ng = Add<NewGaragePage>("NewGarage", garage.transform);
		ng.goCamera = Go("Camera", ng, false);
		CarInfo ci = Add<CarInfo>("CarInfo", ng);
		ci.lbName = Label("Name", ci);
		ci.lbPrice = Label("Price", ci);
		ci.txSpeed = Add<UITexture>("Speed", ci);
		ci.txPower = Add<UITexture>("Power", ci);
		ci.txControl = Add<UITexture>("Control", ci);
		ng.carInfo = ci;
		ng.goPriceButton = ci.priceButton = Go("BuyCarButton", ci);
		ng.coin = CoinLabel(ng);
		// Dragging turns the same Rotator that is the garage's carParent.
		Add<RotatorScroll>("CarDrag", ng).rotator = rotator;
		ItemWindow iw = Add<ItemWindow>("ItemWindow", ng);
		ng.itemWindow = iw;
		// One tab per ItemType in enum order: i 0 gives "TabColor" titled "Color".
		iw.itemTabs = new ItemTab[3];
		for(int i = 0; i < 3; i++) {
			ItemTab tab = Add<UITexture>("Tab" + (ItemData.ItemType)i, iw).gameObject.AddComponent<ItemTab>();
			tab.index = i;
			tab.type = (ItemData.ItemType)i;
			tab.lbTitle = Label("Title", tab, tab.type.ToString());
			tab.goItemList = Go("List", tab);
			tab.grid = Add<UIGrid>("Grid", tab.goItemList.transform);
			// The item starts hidden and is kept as the tab's templeteItem.
			ItemButton item = Add<ItemButton>("Item", tab, false);
			item.lbName = Label("Name", item);
			item.txIcon = Add<UITexture>("Icon", item);
			item.goPriceButton = Go("PriceButton", item);
			item.lbPrice = Label("Price", item.goPriceButton.transform);
			tab.templeteItem = item.gameObject;
			iw.itemTabs[i] = tab;
		}
		GaragePage gp = Add<GaragePage>("GaragePage", garage.transform);
		gp.buy = Add<UISprite>("Buy", gp).gameObject;
		gp.ok = Go("OK", gp);
		gp.carInfo = new GarageCarInfo[5];
		for(int i = 0; i < 5; i++) {
			GarageCarInfo info = Add<GarageCarInfo>("Car" + i, gp);
			info.index = i;
			// Only the first car starts unlocked, as RP3D.IsBuyCar treats car 1 as free.
			info.isLock = 0 < i;
			// Prices come from Resources/Prefabs/DorvotroCar1 to DorvotroCar5; a missing prefab
			// loads as null and this line throws.
			info.price = ((GameObject)Resources.Load("Prefabs/DorvotroCar" + (i + 1))).GetComponent<Car>().price;
			info.garage = gp;
			info.goLock = Go("Lock", info, info.isLock);
			info.goSelect = Go("Select", info);
			info.lbPrice = Label("Price", info);
			gp.carInfo[i] = info;
		}

		RankPage rp = Add<RankPage>("RankPage", gui, false);
		gui.pages[(int)MainGUI.GUIState.Rank] = rp.gameObject;
		ToggleGroup tg = rp.gameObject.AddComponent<ToggleGroup>();
		tg.toggles = new Toggle[2];
		for(int i = 0; i < 2; i++) {
			// Toggle 0 is the Season2 tab, toggle 1 the total tab.
			tg.toggles[i] = Add<UITexture>(i == 0 ? "Season2Tab" : "TotalTab", rp).gameObject.AddComponent<Toggle>();
			tg.toggles[i].txOn = Tex("tab_on");
			tg.toggles[i].txOff = Tex("tab_off");
		}
		rp.goLogin = Go("LoginButton", rp);
		rp.rankBar = Add<UITexture>("RankBar", Go("List", rp).transform).gameObject.AddComponent<RankBar>();
		rp.rankBar.lbRank = Label("Rank", rp.rankBar);
		rp.rankBar.lbID = Label("ID", rp.rankBar);
		rp.rankBar.lbTrophy = Label("Trophy", rp.rankBar);
		rp.rankBar.lbLapTime = Label("LapTime", rp.rankBar);
		rp.rankBar.bar = Tex("bar");
		rp.rankBar.myBar = Tex("my_bar");

		// LogInPage stays active out of the pages: its old records arrive after it has left the page.
		LogInPage lp = Add<LogInPage>("LogInPage");
		// The LogIn page starts hidden; LogInPage's own labels sit inside it.
		Transform login = Go("LogIn", gui, false).transform;
		gui.pages[(int)MainGUI.GUIState.LogIn] = login.gameObject;
		lp.lbEdit = new UILabel[] { Label("Nick", login), Label("Password", login) };
		CreateIDTab ct = Tab<CreateIDTab>("CreateIDTab", login, "Step0", "Step1", "Step2");
		// lbEdit order is ID, Password, Recommender; the first two are in step 0, the last in step
		// 1.
		ct.lbEdit = new UILabel[] { Label("ID", ct.goSteps[0].transform), Label("Password", ct.goSteps[0].transform), Label("Recommender", ct.goSteps[1].transform) };
		ct.goIDDesc = Go("IDDesc", ct.goSteps[0].transform);
		ct.goIDWarnning = Go("IDWarning", ct.goSteps[0].transform);
		ct.goRecommendWarnning = Go("RecommendWarning", ct.goSteps[1].transform);
		LoginTab lt = Tab<LoginTab>("LoginTab", login, "Step0", "Step1");
		lt.lbEdit = new UILabel[] { Label("ID", lt.goSteps[0].transform), Label("Password", lt.goSteps[0].transform) };
		lt.msgID = Go("IDMessage", lt.goSteps[0].transform);
		lp.tabCreateID = ct;
		lp.tabLogin = lt;
		RegisterPage reg = Add<RegisterPage>("RegisterPage", login);
		reg.lbEdit = new UILabel[] { Label("Nick", reg), Label("Password", reg), Label("Confirm", reg) };
		reg.goMsgFail = Go("FailMessage", reg, false);
		reg.goMsgPW = Go("PasswordMessage", reg, false);

		UpdatePage up = Add<UpdatePage>("UpdatePage", gui, false);
		gui.pages[(int)MainGUI.GUIState.Update] = up.gameObject;
		up.goPopup = Go("Popup", up);
		up.lbMessage = Label("Message", up);

		GameObject recommend = Go("RecommendPage", gui, false);
		gui.pages[(int)MainGUI.GUIState.Recommend] = recommend;
		recommend.AddComponent<Notice>();
		Label("Desc", recommend.transform).gameObject.AddComponent<RecommendDesc>();

		GameObject achievement = Go("AchievementPage", gui, false);
		gui.pages[(int)MainGUI.GUIState.Achievement] = achievement;
		for(int i = 0; i < 3; i++) {
			AchievementBar bar = Add<AchievementBar>("AchievementBar" + i, achievement.transform);
			bar.index = i;
			bar.lbTitle = Label("Title", bar);
			bar.lbSub = Label("Sub", bar);
			bar.lbStep = Label("Step", bar);
			bar.lbStepText = Label("StepText", bar);
			bar.lbAwardCoin = Label("AwardCoin", bar);
			bar.txGuage = Add<UITexture>("Guage", bar);
		}

		HotPage hp = Add<HotPage>("HotPage", gui, false);
		gui.pages[(int)MainGUI.GUIState.Hot] = hp.gameObject;
		hp.txBG = Add<UITexture>("Background", hp);
		hp.grid = Add<UIGrid>("Grid", hp);
		hp.txItem = Add<UITexture>("HotItem", hp);
		hp.txItem.gameObject.AddComponent<HotItem>().url = string.Empty;

		RecommendNotice rn = Add<RecommendNotice>("RecommendNotice", gui);
		rn.gameObject.AddComponent<Animator>();
		rn.goContent = Go("Content", rn);
		rn.lbText = Label("Text", rn.goContent.transform);
		rn.lbCoin = Label("Coin", rn.goContent.transform);
		rn.lbEffectCoin = Label("EffectCoin", rn.goContent.transform);
	}

	static void BuildStage() {
		GameGUI gui = Add<GameGUI>("GameGUI");
		gui.gameObject.AddComponent<ExitAdManager>().goPopup = Go("ExitPopup", gui, false);
		gui.lbStageName = Label("StageName", gui);
		gui.lbStageNum = Label("StageNum", gui);
		gui.lbCC = Label("CC", gui);
		gui.loading = Go("Loading", gui);
		gui.lbLog = Label("Log", gui);
		CoinLabel(gui);
		Add<UITexture>("Oil", gui).gameObject.AddComponent<Oil>();
		gui.goOilPopup = Go("OilPopup", gui, false);
		// Index 0 is "Oil500" with quantity 500; index 1 is "OilFull" with quantity 0.
		for(int i = 0; i < 2; i++) {
			OilButton ob = Add<UISprite>(i == 0 ? "Oil500" : "OilFull", gui.goOilPopup.transform).gameObject.AddComponent<OilButton>();
			ob.quantity = i == 0 ? 500 : 0;
			ob.lbPrice = Label("Price", ob);
			ob.enableSpriteName = "bttn_oil";
			ob.diableSpriteName = "bttn_oil_grey";
		}

		ReadyPage ready = Add<ReadyPage>("ReadyPage", gui);
		ready.goCountdown = Go("Countdown", ready);
		// The GUI's countdown label lives inside the ready page's Countdown object, so it shows
		// and hides with it.
		gui.lbCountDown = Label("CountDown", ready.goCountdown.transform);
		ready.goReady = Go("Ready", ready);
		PlayPage pp = Add<PlayPage>("PlayPage", gui, false);
		// Page 0 is ready, page 1 is play; only ready starts active.
		gui.pages = new GameObject[] { ready.gameObject, pp.gameObject };
		pp.lbTime = Label("Time", pp);
		pp.goReverseParking = Go("ReverseParking", pp);
		pp.goDrag = Go("DragTip", pp);
		// Arrays follow the listed order: index 0 is the first life or trophy.
		pp.goLife = Gos(pp, "Life1", "Life2", "Life3");
		pp.goTrophy = Gos(pp, "Trophy1", "Trophy2", "Trophy3");
		pp.spZoom = Add<UISprite>("Zoom", pp);
		pp.goPause = Go("PauseButton", pp);
		pp.goMenu = Go("PauseMenu", pp, false);
		pp.goRevert = Go("Revert", pp, false);
		pp.lbStep = Label("Step", pp);
		pp.handler = Add<Handler>("Handler", pp);
		gui.gear = Add<Gear>("Gear", pp);
		Add<Acc>("Acc", pp);
		Add<Brake>("Brake", pp);
		Add<DragCamera>("DragCamera", pp);

		ResultPage result = Add<ResultPage>("ResultPage", pp, false);
		pp.resultPage = result;
		result.resultTrophy = Add<ResultTrophy>("ResultTrophy", result);
		result.resultTrophy.txTitle = Add<UITexture>("Title", result.resultTrophy);
		result.resultTrophy.goTrophys = Gos(result.resultTrophy, "Trophy1", "Trophy2", "Trophy3");
		ResultRank rank = Add<ResultRank>("ResultRank", result);
		result.resultRank = rank;
		rank.goRetry = Go("Retry", rank);
		rank.goRetryLong = Go("RetryLong", rank);
		rank.goNext = Go("Next", rank);
		rank.goCreateID = Go("CreateID", rank);
		rank.lbRankPercent = Label("RankPercent", rank);
		rank.lbRank = Label("Rank", rank);
		rank.lbRankUp = Label("RankUp", rank);
		rank.lbTrophy = Label("TotalTrophy", rank);
		rank.lbStage = Label("Stage", rank);
		rank.lbLaptime = Label("Laptime", rank);
		rank.lbGoldLaptime = Label("GoldLaptime", rank);
		rank.lbWorldRecord = Label("WorldRecord", rank);
		result.lbLaptime = Label("Laptime", result);
		result.lbRewardCoin = Label("RewardCoin", result);
		result.goBest = Go("Best", result);
		// SuccessPage shares the result page's object, reward label and Best object.
		// Game.ClearStage finds it with FindObjectOfType, which skips inactive objects, so this
		// page must be shown by then.
		SuccessPage success = result.gameObject.AddComponent<SuccessPage>();
		success.spTitle = Add<UISprite>("Title", result);
		success.txTrophy = Add<UITexture>("Trophy", result);
		success.lbTime = Label("Time", result);
		success.lbRewardCoin = result.lbRewardCoin;
		success.spBestLapTime = result.goBest;
		success.coin = CoinLabel(result);
		success.goEvent = Go("Event", result);

		GameObject cam = Go("Main Camera");
		// The follow camera starts disabled; the intro camera stays enabled, and Game finds its
		// IntroCamera after each stage load.
		cam.AddComponent<Camera>().enabled = false;
		cam.AddComponent<SmoothFollow>();
		GameObject intro = Go("IntroCamera");
		intro.AddComponent<Camera>();
		intro.AddComponent<IntroCamera>();
		// Game.Retry looks this object up by the name "StageManager".
		StageManager sm = Add<StageManager>("StageManager");
		// Needs Game.instance, so the menu scene must have been built first.
		sm.stageNum = Game.instance.GetCurrStage();
		Transform spot = Go("Spot", sm).transform;
		// One spot, pushed back by the stage number: stage 3 sits at z 15.
		spot.localPosition = new Vector3(0, 0, 12 + sm.stageNum);
		sm.spots = new Transform[] { spot };
	}
}
