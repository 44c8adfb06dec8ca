/*
 * Builds each scene in code as a tree of GameObjects. Register gives Engine one builder per scene
 * name. Each builder adds the Managers object first, then creates that scene's components and
 * wires their references together. Fill gives public object and generic-list fields that are still
 * null a placeholder. Fields assigned before a Fill call therefore keep their values, and fields
 * assigned after it replace the placeholder. Some wiring depends on this order, such as listeners
 * added to buttons that Fill created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's four scenes, built in code as the editor would hold them: the components, the
/// inspector values and the shared references. Art and objects that nothing shares are blank
/// placeholders named "&lt;object&gt;.&lt;field&gt;".
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These names are the ones Host's load command accepts; Host.Start loads "Loading" first.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Loading", Loading);
        Engine.RegisterScene("Splash", Splash);
        Engine.RegisterScene("Vertical", Vertical);
        Engine.RegisterScene("Play", Play);
    }

    static void Loading()
    {
        Managers();
        Fill(Add<StartLoading>("Loading"));
    }

    static void Vertical()
    {
        Managers();
        // The same Text serves as the scene's Coin Amount label and as the shop's coinAmountLabel.
        Text coins = Add<Text>("Coin Amount");
        Add<ShopManager>("ShopManager").coinAmountLabel = coins;
        Add<InAppManager>("InAppManager");
        Add<ListSpecialIap>("ListSpecialIap");
        Add<pauseCheck>("pauseCheck");
        Exit();
    }

    static void Play()
    {
        Managers();
        Add<WeightUpControl>("WeightUp").StartWeight = Enumerable.Repeat(0, 6).ToList();
        Farmer(true);
        OfferPopup(true);
    }

    static void Splash()
    {
        Managers();
        var camera = Add<Camera>("Main Camera");
        MoveCamera move = camera.gameObject.AddComponent<MoveCamera>();
        // Seventeen floors are spaced 10 units apart going down, from Floor 0 at y 0 to Floor 16
        // at y -160; the machines below use floors 2 to 16.
        move.levelTranform = Enumerable.Range(0, 17).Select(i => At(new GameObject("Floor " + i).transform, 0, -10 * i)).ToList();
        move.FactoruUi = Add<DOTweenAnimation>("FactoryUi");
        move.ShopUi = Add<DOTweenAnimation>("ShopUi");
        Add<StartControl>("StartControl");
        Add<InitialPlayerPrefs>("InitialPlayerPrefs");
        Add<Text>("Coin Amount");

        List<Sprite> fruitSprites = Sprites("Fruit", 6);
        List<CharacterControler> customers = Enumerable.Range(0, 20).Select(i =>
        {
            CharacterControler c = Add<CharacterControler>("Customer " + (i + 1));
            // Kinds cycle through the four values: customer 1 is Common, customer 4 Billionaire,
            // customer 5 Common again. Prices rise by 100 each, so customer 20 costs 2000.
            c.Chartype = (CharacterControler.Kind)(i % 4);
            c.CharName = "Customer " + (i + 1);
            c.CharIcon = new Sprite { name = "Customer " + (i + 1) + ".Icon" };
            c.CharPrice = 100 * (i + 1);
            return c;
        }).ToList();
        FruitShopControl shop = Fill(Add<FruitShopControl>("FruitShop"));
        // Set after Fill, so the six fruit labels and the customer lists replace the empty lists
        // Fill gave these fields.
        shop.FruitTxt = Many<Text>("FruitShop.Fruit", 6, shop.transform);
        shop.Character = customers;
        shop.ListCharReady = customers.Take(2).ToList();
        // Unlock levels run 1, 1, 2, 3 and on up to 14 for the fifteenth machine, because Math.Max
        // lifts index 0 to 1.
        Add<LevelUnlock>("LevelUnlock").UnlockMachine = Enumerable.Range(0, 15).Select(i => Math.Max(1, i)).ToList();

        LevelControler control = Add<LevelControler>("LevelControler");
        // Machine i stands on floor i + 2, so machine 1 is at y -20 and machine 15 at y -160.
        control.JuiceMachine = Enumerable.Range(0, 15).Select(i => Machine(i, move.levelTranform[i + 2], fruitSprites)).ToList();
        MachineUpUi popup = Add<MachineUpUi>("MachineUpUi");
        // The upgrade popup starts hidden; its two sprite lists are set before Fill, so Fill keeps
        // them.
        popup.gameObject.SetActive(false);
        popup.CupSprite = Sprites("Cup", 15);
        popup.Resc = fruitSprites;
        control.UpgradeUi = Fill(popup);
        control.AutoToggle = Add<Image>("AutoToggle");
        Button("Auto", control.SetAuto);
        Fill(control);

        LvDecorControl decor = Add<LvDecorControl>("LvDecorControl");
        decor.ListDecor = Enumerable.Range(1, 4).Select(i => { LvUpUnlock d = Add<LvUpUnlock>("Decor " + i); d.NewLevelUnlock = i; return d; }).ToList();
        Fill(decor);

        UIListControler list = Add<UIListControler>("CustomerList");
        list.CharList = customers;
        // Twenty rows, one per customer, each parented to the list and filled separately.
        list.ListUi = Enumerable.Range(1, 20).Select(i => Fill(Add<ListUiChar>("Customer Row " + i, list.transform))).ToList();
        Fill(list);
        NotificationCustomer badge = Add<NotificationCustomer>("CustomerBadge");
        badge.CharList = customers;
        // Fill creates the Red object, which is then hidden.
        Fill(badge).Red.SetActive(false);
        newCharControl newChar = Add<newCharControl>("NewCustomerPopup");
        newChar.CharImageList = Enumerable.Range(1, 20).Select(i => Child("NewCustomerPopup.Image " + i, newChar.transform)).ToList();
        Fill(newChar);

        PopupOpener opener = Add<PopupOpener>("LevelPopupOpener");
        // One inactive root Level Popup, whose opener is shared by LevelLoadSpash and the
        // tutorial.
        opener.popup = Child("Level Popup", null, false);
        Add<LevelLoadSpash>("LevelLoadSpash").levelPopup = opener;
        Add<Help>("Help").helpObj = Child("Help.helpObj", null, false);
        TutorialControl tutorial = Add<TutorialControl>("Tutorial");
        // Three guides of 3, 2 and 2 pages, named Guide 1 to Guide 3, each hidden at start.
        tutorial.TutorialObj = new[] { 3, 2, 2 }.Select((pages, g) =>
        {
            listTutorial guide = Add<listTutorial>("Guide " + (g + 1));
            guide.TutorialList = Enumerable.Range(1, pages).Select(p => Child("Guide " + (g + 1) + ".Page " + p, guide.transform)).ToList();
            guide.gameObject.SetActive(false);
            return guide;
        }).ToList();
        tutorial.levelPopup = opener;
        tutorial.BtnAll = Button("Tutorial.BtnAll", tutorial.NextTab, tutorial.transform).gameObject;
        tutorial.BtnAll.SetActive(false);
        tutorial.bgall = Child("Tutorial.bgall", tutorial.transform, false);
        Fill(tutorial);

        ItemCanvasPos cash = Fill(Add<ItemCanvasPos>("CashPopup"));
        cash.gameObject.AddComponent<DOTweenAnimation>();
        cash.element.gameObject.AddComponent<DOTweenAnimation>();
        cash.Listprite = Sprites("Cash", 2);
        // Fill created the cube, which is placed at (1, 2); the PinnedLabel cube goes to (-1, 3).
        At(cash.cube, 1, 2);
        At(Fill(Add<setCameraPos>("PinnedLabel")).cube, -1, 3);

        MachineScript spin = Add<MachineScript>("CoinSpin");
        // _Sprite is an array, not a generic list, so Fill would leave it null and it must be set
        // here.
        spin._Sprite = Sprites("Spin", 4).ToArray();
        spin.Candy = Add<Image>("CoinSpin.Candy", spin.transform).gameObject;
        Button("SpinButton", spin.SpinBtn);
        Fill(spin);
        Fill(Add<MachineTimer>("MachineTimer"));
        Animator robot = Add<Animator>("Robot");
        robot.gameObject.AddComponent<RobotPlay>();
        robot.gameObject.AddComponent<RobotFlip>();
        Fill(Add<TextBubbleSize>("TextBubble"));

        GiftLevelControl gift = Add<GiftLevelControl>("Gift");
        gift.GiftPanel = Child("Gift.GiftPanel", gift.transform, false);
        gift.BoosterSprite = Sprites("Booster", 5);
        Fill(gift);
        BoxRewardControl boxes = Add<BoxRewardControl>("RewardBoxes");
        // Each box gets its index after Fill, which would otherwise keep the int field as it is.
        boxes.ListBox = Enumerable.Range(0, 3).Select(i => { ListRewardClass b = Fill(Add<ListRewardClass>("Box " + (i + 1), boxes.transform)); b.ListID = i; return b; }).ToList();
        boxes.RewardSprite = Sprites("Reward", 9);
        ArchivementControl achievements = Add<ArchivementControl>("Achievements");
        achievements.ListItem = Enumerable.Range(0, 3).Select(i =>
        {
            archivementItem row = Fill(Add<archivementItem>("Achievement " + (i + 1), achievements.transform));
            // Fill has to run first, because it creates the RewardBtn that this listener is added
            // to.
            row.RewardBtn.onClick.AddListener(row.BtnClickAction);
            return row;
        }).ToList();
        // Rows unlock at shop levels 1, 2 and 3 and pay 50, 100 and 200 coins.
        achievements.ShopLevelNeed = new List<int> { 1, 2, 3 };
        achievements.RewardCoin = new List<int> { 50, 100, 200 };

        // Outside play, the offer popup is built with Ingame set to false.
        OfferPopup(false);
        PromoControl promo = Add<PromoControl>("Promo");
        promo.PromoPopup = Fill(Add<IapPopupItem>("Promo.Offer", promo.transform));
        Button("Promo.Buy", promo.BuyClickbyID, promo.transform);
        Button("Promo.Close", promo.HideIap, promo.transform);
        RatePopup rate = Add<RatePopup>("RatePopup");
        // RatePanel is an inactive root object and its Rate button is a child; RatePopup itself is
        // never passed to Fill.
        rate.PanelRate = Child("RatePanel", null, false);
        Button("RatePanel.Rate", rate.RateGame, rate.PanelRate.transform);
        Button("RateReset", rate.ResetBtn);
        RateBtn rateBtn = Add<RateBtn>("RateBtn");
        // RateBtn and GoShop are clicked through a Button on their own object.
        rateBtn.gameObject.AddComponent<Button>().onClick.AddListener(rateBtn.ClickRate);
        Add<CheckAnalytic>("Analytics");
        GoShop goShop = Add<GoShop>("GoShop");
        goShop.gameObject.AddComponent<Button>().onClick.AddListener(goShop.GoShopFc);
        Exit();
        Farmer(false);
        SwichCharacter look = Add<SwichCharacter>("FarmerLook");
        look.ListSprite = Sprites("Farmer", 2);
        Fill(look);
        Fill(Add<demo>("AdLog"));
    }

    /// <summary>One juice machine, standing at its camera floor. Children 0 to 2 are its lock, its
    /// canvas and its body (LevelControler finds the body as child 2).</summary>
    static JuiceMachine Machine(int i, Transform floor, List<Sprite> fruitSprites)
    {
        string name = "Machine " + (i + 1);
        GameObject go = new GameObject(name);
        At(go.transform, 0, floor.position.y);
        // Lock, canvas, body and upgrade canvas are created first and in this order, so they keep
        // child indexes 0 to 3 whatever is added later.
        GameObject lockObj = Child(name + ".LockObj", go.transform);
        GameObject canvas = Child(name + ".CanvasMachine", go.transform);
        Child(name + ".Body", go.transform);
        GameObject canvasUpgrade = Child(name + ".CanvasUpgrade", go.transform);
        JuiceMachine m = go.AddComponent<JuiceMachine>();
        m.LevelNum = i;
        // Durations grow by 15 per machine: 30 for machine 1, 240 for machine 15.
        m._AllTime = 30 + 15 * i;
        m._Number = 10;
        bool two = i % 2 == 1;
        // Odd indexes need two of each of two fruits, the second index wrapping at 6, so i 5 needs
        // fruits 5 and 0. Even indexes need three of one fruit.
        m.RescFruitType = two ? new List<int> { i % 6, (i + 1) % 6 } : new List<int> { i % 6 };
        m.FruitReq = two ? new List<int> { 2, 2 } : new List<int> { 3 };
        m.FruitBtntxt = Many<Text>(name + ".FruitTxt", 2, go.transform);
        m.CheckedObj = Enumerable.Range(1, 2).Select(k => Child(name + ".Checked " + k, go.transform)).ToList();
        m.FruitImage = Many<Image>(name + ".FruitImage", 2, go.transform);
        m.Fruitsprite = fruitSprites;
        // The juice is a separate, hidden root object; machine 1's juice has CashPrice 5 and
        // AddPrice 2.
        FruitClass juice = Add<FruitClass>("Juice " + (i + 1));
        juice.CashPrice = 5 * (i + 1);
        juice.AddPrice = 2 * (i + 1);
        juice.Exp = i + 1;
        juice.gameObject.SetActive(false);
        m.JuiceObj = juice;
        m.LockObj = lockObj;
        m.CanvasMachine = canvas;
        m.CanvasUpgrade = canvasUpgrade;
        m.StartButton = Add<Button>(name + ".StartButton", canvas.transform);
        m.UpgradeBtn = Add<Button>(name + ".UpgradeBtn", canvasUpgrade.transform);
        // Fill runs last, so it only adds placeholders for fields still null.
        return Fill(m);
    }

    /// <summary>
    /// Every scene builds its own Managers object. GameData, Configure and AudioManager each keep
    /// the first instance and destroy any later GameObject holding a copy.
    /// </summary>
    static void Managers()
    {
        GameObject go = new GameObject("Managers");
        go.AddComponent<GameData>();
        go.AddComponent<Configure>();
        AudioManager audio = go.AddComponent<AudioManager>();
        // The AudioSource is set before Fill so it is kept, while each clip becomes a placeholder
        // asset.
        audio.audioSource = go.AddComponent<AudioSource>();
        Fill(audio);
        go.AddComponent<LevelLoader>();
    }

    /// <summary>The offer popup, kept across scenes with its offer as a child.</summary>
    static void OfferPopup(bool ingame)
    {
        PopupIapControl iap = Add<PopupIapControl>("IapPopup");
        iap.Ingame = ingame;
        iap.PromoPopup = Fill(Add<IapPopupItem>("IapPopup.Offer", iap.transform));
        Button("IapPopup.Buy", iap.PromoPopup.BtnClick, iap.PromoPopup.transform);
        // Buy and Close sit under the offer; Buy calls the offer's BtnClick and Close calls the
        // popup's hideIapPopup.
        Button("IapPopup.Close", iap.hideIapPopup, iap.PromoPopup.transform);
    }

    static void Farmer(bool ingame)
    {
        PopupFarmer farmer = Add<PopupFarmer>("Farmer");
        farmer.Ingame = ingame;
        farmer.ListJuiceSprite = Sprites("Juice", 6);
        farmer.listBooster = Sprites("Booster", 5);
        farmer.TitleFarmer = Child("Farmer.TitleFarmer", farmer.transform, false);
        Fill(farmer);
    }

    static void Exit()
    {
        exitCheck exit = Add<exitCheck>("ExitCheck");
        // ExitCanvas is an active root object that holds the exit button.
        exit.ExitCanvas = Child("ExitCanvas", null);
        Button("ExitCanvas.Exit", exit.ExitClick, exit.ExitCanvas.transform);
    }

    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        // A null parent leaves the object at the root.
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    static GameObject Child(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>A button whose persistent onClick listener, as set in the inspector, is the given call.</summary>
    static Button Button(string name, UnityAction onClick, Transform parent = null)
    {
        Button b = Add<Button>(name, parent);
        b.onClick.AddListener(onClick);
        return b;
    }

    static Transform At(Transform t, float x, float y)
    {
        t.position = new Vector3(x, y, 0);
        return t;
    }

    static List<Sprite> Sprites(string prefix, int n)
    {
        // Names count from 1: Sprites("Cup", 15) gives "Cup 1" to "Cup 15".
        return Enumerable.Range(1, n).Select(i => new Sprite { name = prefix + " " + i }).ToList();
    }

    static List<T> Many<T>(string prefix, int n, Transform parent) where T : Component
    {
        return Enumerable.Range(1, n).Select(i => Add<T>(prefix + " " + i, parent)).ToList();
    }

    /// <summary>Gives each null object field of the component a blank placeholder, a child named
    /// "&lt;object&gt;.&lt;field&gt;", and each null list an empty one, as the editor serializes them.</summary>
    static T Fill<T>(T c) where T : Component
    {
        // Only public instance fields are visited.
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // Non-null values are kept, including every value-type field.
            if (f.GetValue(c) != null) continue;
            string name = c.gameObject.name + "." + f.Name;
            Type t = f.FieldType;
            // The order of checks matters. Transform takes the child's own transform.
            // RectTransform is matched before the general Component case, which adds a component
            // of the field's exact type. Other Unity objects become named assets, such as the
            // AudioClip "Managers.coinAdd". Only generic lists get an empty instance, so arrays
            // and strings stay null.
            if (t == typeof(GameObject)) f.SetValue(c, Child(name, c.transform));
            else if (t == typeof(Transform)) f.SetValue(c, Child(name, c.transform).transform);
            else if (t == typeof(RectTransform)) f.SetValue(c, Child(name, c.transform).AddComponent<RectTransform>());
            else if (typeof(Component).IsAssignableFrom(t)) f.SetValue(c, Child(name, c.transform).AddComponent(t));
            else if (typeof(UnityEngine.Object).IsAssignableFrom(t)) f.SetValue(c, CreateAsset(t, name));
            else if (typeof(IList).IsAssignableFrom(t) && t.IsGenericType) f.SetValue(c, Activator.CreateInstance(t));
        }
        return c;
    }

    static object CreateAsset(Type t, string name)
    {
        // Activator needs a public parameterless constructor on the asset type.
        var asset = (UnityEngine.Object)Activator.CreateInstance(t);
        asset.name = name;
        return asset;
    }
}
