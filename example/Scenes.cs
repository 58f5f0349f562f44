/*
 * Builds each scene in code when Engine loads its build index. Register maps indices to builder
 * methods, and each builder makes objects with Obj and Add, lets Wire fill the remaining
 * serialized fields with named children, then hangs buttons, event triggers and extra children on
 * them. Order inside a builder matters: a field set before Wire is kept, and a field that Wire
 * creates can only be used after it. Panels are switched off last, once their children exist.
 * Objects start at the scene root unless given a parent, and the names given here are the ones
 * Host's Find looks up.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Unity's part: the scenes by build index, built from the objects that the scripts look up or are
/// wired to. Each object is named after the field that holds it, or the name that the scripts
/// Find; a button that no field holds is named after the method it calls. Sprites, clips and
/// curves are blank placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene(0, "Loading", Loading);
        Engine.RegisterScene(1, "MainMenu", MainMenu);
        Engine.RegisterScene(2, "Adventure", Adventure);
        Engine.RegisterScene(4, "Shop", Shop);
        Engine.RegisterScene(5, "Spin", Spin);
        // Levels 1 to 30 of each world: world 1 at indices 6 to 35, world 2 at 37 to 66, world 3
        // at 70 to 99; e.g. W2L5 is 41. GamePlayControl reads the world and level back from these
        // W{world}L{level} names.
        for (int level = 1; level <= 30; level++)
        {
            Engine.RegisterScene(level + 5, "W1L" + level, Level);
            Engine.RegisterScene(level + 36, "W2L" + level, Level);
            Engine.RegisterScene(level + 69, "W3L" + level, Level);
        }
        // Endless and PreLoadEndless sit at 68 and 69, between worlds 2 and 3; 69 is the index
        // Host still lets load at GameMode 0.
        Engine.RegisterScene(68, "Endless", Level);
        Engine.RegisterScene(69, "PreLoadEndless", () => Wire(Add<PreLoadEndless>("PreLoadEndless")));
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        // The parent is set before the position, so x and y are world coordinates even for a
        // child; the object is switched on or off last.
        go.transform.parent = parent == null ? null : parent.transform;
        go.transform.position = new Vector3(x, y);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Makes a new object under the given name and returns only the component; its gameObject leads
    /// back to the object.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0) where T : Component, new()
    {
        return Obj(name, parent, x, y).AddComponent<T>();
    }

    /// <summary>
    /// Always a root object with a BoxCollider2D, so callers resize that box or add a second
    /// collider.
    /// </summary>
    static GameObject Tagged(string name, string tag, float x, float y, int layer = 0)
    {
        GameObject go = Obj(name, null, x, y);
        go.tag = tag;
        go.layer = layer;
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    /// <summary>
    /// Host's click reaches the action through this Button's onClick.
    /// </summary>
    static void OnClick(GameObject go, UnityAction action)
    {
        go.AddComponent<Button>().onClick.AddListener(action);
    }

    static GameObject Btn(string name, GameObject parent, UnityAction action)
    {
        GameObject go = Obj(name, parent);
        OnClick(go, action);
        return go;
    }

    /// <summary>
    /// Used at the end of builders, after each panel's children are attached. Those children are
    /// then inactive in hierarchy, and Host refuses to act on them until the panel is shown.
    /// </summary>
    static void Off(params GameObject[] objects)
    {
        foreach (GameObject go in objects)
        {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// Reparents existing objects, often ones Wire made under a behaviour, under a panel or button
    /// instead.
    /// </summary>
    static void Move(GameObject parent, params GameObject[] children)
    {
        foreach (GameObject go in children)
        {
            go.transform.parent = parent.transform;
        }
    }

    /// <summary>
    /// Names run from 1, e.g. Light1 to Light5, and each starts inactive; Sprites and Clips number
    /// from 0.
    /// </summary>
    static List<GameObject> Objs(string name, GameObject parent, int count)
    {
        return Enumerable.Range(1, count).Select(n => Obj(name + n, parent, 0, 0, false)).ToList();
    }

    static List<Sprite> Sprites(string name, int count)
    {
        return Enumerable.Range(0, count).Select(n => new Sprite(name + n)).ToList();
    }

    static List<AudioClip> Clips(string name, int count)
    {
        return Enumerable.Range(0, count).Select(n => new AudioClip(name + n, 0.3f)).ToList();
    }

    /// <summary>
    /// Wire matches these by exact type, so a field declared with any other type, even a related
    /// one, is not filled from this list.
    /// </summary>
    static readonly System.Type[] wired = { typeof(Text), typeof(Image), typeof(Slider), typeof(ScrollRect), typeof(Button), typeof(ParticleSystem), typeof(AudioSource), typeof(LineRenderer), typeof(Animator) };

    /// <summary>
    /// Fills each empty serialized field of a behaviour: an object, UI part, sound source or effect
    /// becomes a child named after the field; a sprite, clip or material a placeholder.
    /// </summary>
    static T Wire<T>(T c) where T : Component
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            // Private fields count only with SerializeField. A field already set is skipped, so a
            // caller sets its own value before Wire to keep it.
            if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(c) != null)
            {
                continue;
            }
            if (f.FieldType == typeof(GameObject))
            {
                f.SetValue(c, Obj(f.Name, c.gameObject));
            }
            else if (f.FieldType == typeof(Transform))
            {
                f.SetValue(c, Obj(f.Name, c.gameObject).transform);
            }
            else if (wired.Contains(f.FieldType))
            {
                // Calls AddComponent<T> by reflection, with the field's type, on a new child named
                // after the field; e.g. GamePlayControl's Image field bar becomes a child bar with
                // an Image.
                f.SetValue(c, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(f.FieldType).Invoke(Obj(f.Name, c.gameObject), null));
            }
            else if (f.FieldType == typeof(Sprite))
            {
                f.SetValue(c, new Sprite(f.Name));
            }
            else if (f.FieldType == typeof(AudioClip))
            {
                // Clips whose field name starts with clip get 120 seconds; any other clip gets
                // 0.3.
                f.SetValue(c, new AudioClip(f.Name, f.Name.StartsWith("clip") ? 120 : 0.3f));
            }
            else if (f.FieldType == typeof(PhysicsMaterial2D))
            {
                f.SetValue(c, new PhysicsMaterial2D(f.Name));
            }
        }
        // Fields of other types, such as lists, numbers or other behaviours, stay as they were.
        // The component is returned so a builder can add, wire and keep it in one expression.
        return c;
    }

    /// <summary>Build index 0: the lasting managers, then the menu is loaded.</summary>
    static void Loading()
    {
        // The ten audio sources go on the manager's own object, and the two clip lists are set
        // before Wire, which leaves them alone and fills only the rest.
        SoundManager sound = Add<SoundManager>("SoundManager");
        sound.audioSrc = Enumerable.Range(0, 10).Select(n => sound.gameObject.AddComponent<AudioSource>()).ToList();
        sound.banDay = Clips("banDay", 4);
        sound.manHurt = Clips("manHurt", 7);
        Wire(sound);
        Wire(Add<BGMusic>("BGMusic"));
        Wire(Add<EffectManager>("EffectManager"));
        // AdsManager is not wired; its fields keep their declared values.
        Add<AdsManager>("AdsManager");
        Manager manager = Add<Manager>("Manager");
        // FBManagerEvent and OneSignalScript share Manager's object, and FBManagerEvent's Start
        // marks that whole object to outlive scene loads.
        manager.gameObject.AddComponent<FBManagerEvent>();
        manager.gameObject.AddComponent<OneSignalScript>();
        Wire(Add<LoadingMainMenu>("LoadingMainMenu"));
    }

    static void MainMenu()
    {
        // Wire makes the panels as children of MainMenuControl, so they exist for the Move and Btn
        // calls below.
        MainMenuControl menu = Wire(Add<MainMenuControl>("MainMenuControl"));
        GameObject root = menu.gameObject;
        // The three hide markers move into the settings panel and are shown or hidden with it.
        Move(menu.PanelSetting, menu.SoundHide, menu.MusicHide, menu.ParticleHide);
        Btn("SoundClick", menu.PanelSetting, menu.SoundClick);
        Btn("MusicClick", menu.PanelSetting, menu.MusicClick);
        Btn("ParticleClick", menu.PanelSetting, menu.ParticleClick);
        Btn("CloseSetting", menu.PanelSetting, menu.CloseSetting);
        Btn("ExitGame", menu.PanelExit, menu.ExitGame);
        Btn("NotExit", menu.PanelExit, menu.NotExit);
        Btn("CloseComingSoon", menu.PanelComingSoon, menu.CloseComingSoon);
        // ComingSoon has no method of its own; its listener only opens the panel.
        Btn("ComingSoon", root, () => menu.PanelComingSoon.SetActive(true));
        Btn("ShowPanelSetting", root, menu.ShowPanelSetting);
        Btn("LoadAdventure", root, menu.LoadAdventure);
        Btn("ShopClick", root, menu.ShopClick);
        Btn("ShowSpin", root, menu.ShowSpin);
        Btn("btnExitClick", root, menu.btnExitClick);
        Btn("ContinueClick", root, menu.ContinueClick);
        Btn("EndLessClick", root, menu.EndLessClick);
        Btn("RateStar", root, menu.RateStar);
        // Closed after their buttons are attached. So CloseSetting, for one, is inactive, and Host
        // refuses click CloseSetting until ShowPanelSetting opens the panel.
        Off(menu.PanelSetting, menu.PanelExit, menu.PanelComingSoon);
    }

    static void Adventure()
    {
        // SelectWorldControl is not wired; only its two trial buttons are made.
        SelectWorldControl select = Add<SelectWorldControl>("SelectWorldControl");
        Btn("TryW2", select.gameObject, select.TryW2);
        Btn("TryW3", select.gameObject, select.TryW3);
    }

    static void Shop()
    {
        ShopManager shop = Add<ShopManager>("ShopManager");
        GameObject root = shop.gameObject;
        // GiftSpine, the three five-object lists and the icons are set before Wire so it keeps
        // them. Light1 to 5, Collected1 to 5 and gift1 to 5 start inactive.
        shop.GiftSpine = Obj("GiftSpine", root, 0, 0, false);
        shop.GiftSpine.AddComponent<SkeletonAnimation>();
        shop.Light = Objs("Light", root, 5);
        shop.Collected = Objs("Collected", root, 5);
        shop.gift = Objs("gift", root, 5);
        // Paired by position: gift1 calls ClickCollect1, and so on through gift5 and
        // ClickCollect5.
        UnityAction[] collect = { shop.ClickCollect1, shop.ClickCollect2, shop.ClickCollect3, shop.ClickCollect4, shop.ClickCollect5 };
        for (int n = 0; n < 5; n++)
        {
            OnClick(shop.gift[n], collect[n]);
        }
        shop.icon = Sprites("icon", 6);
        Wire(shop);
        // The spend line starts empty; ShopManager.ViewCollect fills it from 1$ on.
        shop.Line.fillAmount = 0;
        // btnCoin, btnItem and btnHero are made by Wire, so their Buttons can only be added after
        // it.
        OnClick(shop.btnCoin.gameObject, shop.ShowPanelCoin);
        OnClick(shop.btnItem.gameObject, shop.ShowPanelItem);
        OnClick(shop.btnHero.gameObject, shop.ShowPanelHero);
        Btn("BackClick", root, shop.BackClick);

        // IAPManager shares the shop's object. Its Batman button is put on the shop's btnBuyBatman
        // object before Wire, so both managers refer to one object and Wire makes only the other
        // buy buttons.
        IAPManager iap = shop.gameObject.AddComponent<IAPManager>();
        iap.btnBuyBatMan = shop.btnBuyBatman.AddComponent<Button>();
        Wire(iap);
        // The coin page's items, including the buy buttons Wire made under IAPManager, move into
        // PanelCoin.
        Move(shop.PanelCoin, shop.btnLeft, shop.btnRight, shop.ScrollCoin.gameObject, iap.btnBuy200Coin.gameObject, iap.btnBuy300Coin.gameObject, iap.btnBuy500Coin.gameObject, iap.btnBuy1000Coin.gameObject, iap.btnBuy5000Coin.gameObject);
        Btn("RestorePurchases", shop.PanelCoin, iap.RestorePurchases);
        // The arrows use Hold, so Host's press and release drive them, not click.
        Hold(shop.btnLeft, shop.OnMouseDownLeft, shop.OnMouseup);
        Hold(shop.btnRight, shop.OnMouseDownRight, shop.OnMouseup);

        Btn("BuyMagnet", shop.PanelItem, shop.BuyMagnet);
        Btn("BuyArmor", shop.PanelItem, shop.BuyArmor);
        Btn("BuyHealth", shop.PanelItem, shop.BuyHealth);
        Btn("BuyPacket", shop.PanelItem, shop.BuyPacket);

        // All twelve hero buttons move into PanelHero and close with it.
        Move(shop.PanelHero, shop.btnBuyDemon, shop.btnTryDemon, shop.btnActiveDemon, shop.btnUnActiveDemon, shop.btnBuyBatman, shop.btnTryBatman, shop.btnActiveBatman, shop.btnUnActiveBatman, shop.btnBuySpider, shop.btnTrySpider, shop.btnActiveSpiderman, shop.btnUnActiveSpiderman);
        OnClick(shop.btnBuyDemon, shop.BuyDemon);
        OnClick(shop.btnTryDemon, shop.TryDemon);
        OnClick(shop.btnActiveDemon, shop.ActiveDemon);
        OnClick(shop.btnUnActiveDemon, shop.UnActiveDemon);
        OnClick(shop.btnTryBatman, shop.TryBatMan);
        OnClick(shop.btnActiveBatman, shop.ActiveBatMan);
        OnClick(shop.btnUnActiveBatman, shop.UnActiveBatMan);
        OnClick(shop.btnBuySpider, shop.BuySpiderMan);
        OnClick(shop.btnTrySpider, shop.TrySpider);
        OnClick(shop.btnActiveSpiderman, shop.ActiveSpiderMan);
        OnClick(shop.btnUnActiveSpiderman, shop.UnActiveSpider);
        Off(shop.btnActiveDemon, shop.btnUnActiveDemon, shop.btnActiveBatman, shop.btnUnActiveBatman, shop.btnActiveSpiderman, shop.btnUnActiveSpiderman,
            shop.imgActiveDemon, shop.imgActiveBatman, shop.imgActiveSpider, shop.StatusDemon.gameObject, shop.StatusBatMan.gameObject, shop.StatusSpider.gameObject);

        Btn("OKConfirm", shop.PanelConfirm, shop.OKConfirm);
        Btn("GoBuyMoreCoin", shop.PanelNotEnough, shop.GoBuyMoreCoin);
        Btn("NoBuyMoreCoin", shop.PanelNotEnough, shop.NoBuyMoreCoin);
        // PanelCoin is left open, so the coin page is the one showing at start.
        Off(shop.PanelHero, shop.PanelItem, shop.PanelConfirm, shop.PanelNotEnough);
    }

    /// <summary>Pointer down and up on an object call two methods, as an EventTrigger does.</summary>
    static void Hold(GameObject go, UnityAction down, UnityAction up)
    {
        // Each entry's callback ignores its event data and calls the matching method.
        EventTrigger trigger = go.AddComponent<EventTrigger>();
        foreach (EventTriggerType id in new[] { EventTriggerType.PointerDown, EventTriggerType.PointerUp })
        {
            EventTrigger.Entry entry = new EventTrigger.Entry { eventID = id };
            // call is declared inside the loop, so each listener keeps its own method rather than
            // the last one assigned.
            UnityAction call = id == EventTriggerType.PointerDown ? down : up;
            entry.callback.AddListener(e => call());
            trigger.triggers.Add(entry);
        }
    }

    static void Spin()
    {
        SpinManager spin = Wire(Add<SpinManager>("SpinManager"));
        SpinWheel wheel = Add<SpinWheel>("SpinWheel");
        // Four sprites, prizes 0 to 10 and two curves, linear and ease-in-out, are set before Wire
        // so it leaves them.
        wheel.SpriteObject = Sprites("SpriteObject", 4);
        wheel.prize = Enumerable.Range(0, 11).ToList();
        wheel.animationCurves = new List<AnimationCurve> { AnimationCurve.Linear(0, 0, 1, 1), AnimationCurve.EaseInOut(0, 0, 1, 1) };
        Wire(wheel);
        OnClick(spin.btnFreeSpin, spin.WatchVideoSpin);
        Btn("Back", spin.gameObject, spin.Back);
        Btn("GoShop", spin.gameObject, spin.GoShop);
        Btn("Spin", wheel.gameObject, wheel.Spin);
        // BackToSpin sits in PanelEffect, which starts off, so it can be clicked only after
        // PanelEffect is shown.
        Btn("BackToSpin", spin.PanelEffect, wheel.BackToSpin);
        Off(spin.PanelEffect, spin.disableFreeSpin);
    }

    /// <summary>One layout serves every level: the stickman, the rope, the controls and one of each thing he meets.</summary>
    static void Level()
    {
        GameObject man = Obj("Stickman");
        StickmanBehavior smb = man.AddComponent<StickmanBehavior>();
        smb.force = 30;
        smb.skins = new List<GameObject> { Obj("Skin", man), Obj("Demon", man), Obj("Batman", man), Obj("Spider", man) };
        // The magnet starts off under the stickman, with a collider of radius 3;
        // GamePlayControl.UseMagnet turns it on through CollisionStickman.instance.MagnetCoin.
        GameObject magnet = Obj("MagnetCoin", man, 0, 0, false);
        magnet.AddComponent<MagnetCoin>();
        magnet.AddComponent<CircleCollider2D>().radius = 3;
        // Each body part is put on layer 9, the layer GamePlayControl.Revival restores, with a 0.3
        // by 0.4 box and a CollisionStickman whose 80 full health matches GamePlayControl's 80;
        // the hinge is returned for the caller to keep.
        System.Func<string, GameObject, float, float, HingeJoint2D> part = (name, parent, x, y) =>
        {
            GameObject go = Obj(name, parent, x, y);
            go.layer = 9;
            go.AddComponent<Rigidbody2D>();
            go.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.4f);
            CollisionStickman cs = go.AddComponent<CollisionStickman>();
            cs.stickMan = man;
            cs.MagnetCoin = magnet;
            cs.fullHealth = 80;
            return go.AddComponent<HingeJoint2D>();
        };
        // Body1 and Head are not held by StickmanBehavior; Body1 is kept for the loop below.
        GameObject body1 = part("Body1", man, 0, 0.6f).gameObject;
        part("Head", man, 0, 1.2f);
        smb.body2 = part("Body2", man, 0, 0);
        smb.hand1 = part("Hand1", man, 0.3f, 0.7f);
        // Each arm chains Hand, hand joint and end piece: Hand1 to RightHand to cn2, Hand2 to
        // LeftHand to cn1. The end pieces' bodies become Raycastttt's connect points.
        smb.rightHand = part("RightHand", smb.hand1.gameObject, 0.5f, 0.9f);
        Rigidbody2D cn2 = part("cn2", smb.rightHand.gameObject, 0.6f, 1.1f).GetComponent<Rigidbody2D>();
        GameObject hand2 = part("Hand2", man, -0.3f, 0.7f).gameObject;
        smb.leftHand = part("LeftHand", hand2, -0.5f, 0.9f);
        Rigidbody2D cn1 = part("cn1", smb.leftHand.gameObject, -0.6f, 1.1f).GetComponent<Rigidbody2D>();
        smb.leftFemoral = part("LeftFemoral", man, -0.15f, -0.5f);
        smb.leftFoot = part("LeftFoot", smb.leftFemoral.gameObject, -0.2f, -1);
        smb.rightFemoral = part("RightFemoral", man, 0.15f, -0.5f);
        smb.rightFoot = part("RightFoot", smb.rightFemoral.gameObject, 0.2f, -1);
        // Runs after every part exists, so each CollisionStickman in the scene, Body1's own
        // included, gets body1.
        foreach (CollisionStickman cs in Object.FindObjectsOfType<CollisionStickman>())
        {
            cs.body1 = body1;
        }

        // The wall spans x -4 to 2 at y 4.5 to 5.5: the aims up and up-left reach it, up-right misses.
        GameObject wall = Tagged("wall", "wall", -1, 5, 8);
        wall.GetComponent<BoxCollider2D>().size = new Vector2(6, 1);
        // GamePlayControl.Start finds this wall by its tag and keeps this DistanceJoint2D as
        // walldis, which Revival switches back on.
        wall.AddComponent<DistanceJoint2D>();
        Raycastttt ray = Add<Raycastttt>("Raycastttt");
        // The aim points hang under the stickman: tf1 at (0,1), then tf2 to tf4 one unit higher at
        // x 0, -1 and 1.
        ray.tf1 = Obj("tf1", man, 0, 1).transform;
        ray.tf2 = Obj("tf2", man, 0, 2).transform;
        ray.tf3 = Obj("tf3", man, -1, 2).transform;
        ray.tf4 = Obj("tf4", man, 1, 2).transform;
        ray.wall = wall;
        ray.connect1 = cn1;
        ray.connect2 = cn2;
        Wire(Add<LineRender>("LineRender")).lineDrawSpeed = 1;
        // bound1 lies below the level at y -10 and bound2 above it at y 15, each with its own
        // collider.
        Add<Bound>("bound1", null, 0, -10).gameObject.AddComponent<BoxCollider2D>();
        Add<Bound>("bound2", null, 0, 15).gameObject.AddComponent<BoxCollider2D>();
        Tagged("ground", "ground", 0, -6, 12);

        GamePlayControl gpc = Add<GamePlayControl>("GamePlayControl");
        gpc.cam = Obj("cam");
        // gpc.wall is also looked up by tag in GamePlayControl.Start, which finds this same
        // object.
        gpc.cam.AddComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>();
        gpc.wall = wall;
        // Wire makes the panels, control buttons and health bar that the lines below use.
        Wire(gpc);
        GameObject ui = gpc.gameObject;
        Btn("WatchRevival", gpc.PanelRevival, gpc.WatchRevival);
        Btn("NoRevival", gpc.PanelRevival, gpc.NoRevival);
        Move(gpc.PanelWin, gpc.btnX2Coin);
        OnClick(gpc.btnX2Coin, gpc.WatchX2Coin);
        // Each end panel gets its own Home and Replay. Host's Find picks whichever is active, e.g.
        // click Home with PanelLose showing reaches the one in PanelLose.
        foreach (GameObject panel in new[] { gpc.PanelWin, gpc.PanelLose, gpc.PanelPause })
        {
            Btn("Home", panel, gpc.Home);
            Btn("Replay", panel, gpc.Replay);
        }
        Btn("Resume", gpc.PanelPause, gpc.Resume);
        Btn("Pause", ui, gpc.Pause);
        // Btn returns the new button, so each hide marker becomes its child.
        Move(Btn("UseMagnet", ui, gpc.UseMagnet), gpc.hideMagnet);
        Move(Btn("UseArmor", ui, gpc.UseArmor), gpc.hideArmor);
        Move(Btn("UseHealth", ui, gpc.UseHealth), gpc.hideHealth);
        Wire(gpc.btnSwing.AddComponent<EventSwing>());
        Wire(gpc.btnLeft.AddComponent<EventLeft>());
        Wire(gpc.btnRight.AddComponent<EventRight>());
        // GamePlayControl.Start listens for BtRestartExit through EventDispatcher and replays the
        // level when it comes.
        Wire(Add<EventRestart>("btnRestart", ui));
        foreach (int direction in new[] { -1, 1 })
        {
            ButtonPhysicsSimple aim = Wire(Add<ButtonPhysicsSimple>(direction < 0 ? "AimLeft" : "AimRight", ui));
            // direction is private and not serialized, so it is set by reflection: -1 for AimLeft,
            // 1 for AimRight.
            typeof(ButtonPhysicsSimple).GetField("direction", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(aim, direction);
        }
        Off(gpc.PanelRevival, gpc.PanelWin, gpc.PanelLose, gpc.PanelPause);

        PanelGetItem items = Wire(Add<PanelGetItem>("PanelGetItem", ui));
        items.ThisPanel = items.gameObject;
        OnClick(items.btnMagnet1, items.WatchToGetMagnetClick);
        OnClick(items.btnMagnet2, items.BuyMagnet);
        OnClick(items.btnAmror1, items.WatchToGetArmorClick);
        OnClick(items.btnAmror2, items.BuyArmor);
        OnClick(items.btnHealth1, items.WatchToGetHealthClick);
        OnClick(items.btnHealth2, items.BuyHealth);
        Btn("BtnCloseClick", items.gameObject, items.BtnCloseClick);
        // The three texts start off.
        Off(items.txt1, items.txt2, items.txt3);
        // Handed over during the scene build because GamePlayControl.Start either opens this panel
        // or calls its BtnCloseClick.
        gpc.panelGetItem = items;

        for (int n = 1; n <= 4; n++)
        {
            // coin1 to coin4 lie in a row at x 3 to 6 on y 0.
            Tagged("coin" + n, "coin", 2 + n, 0);
        }
        Tagged("star", "star", 3, 2);
        Tagged("Finish", "finish", 10, 0);
        Tagged("outCamera", "outCamera", 0, 20);
        GameObject fan = Tagged("fan", "fan", -3, -2);
        fan.AddComponent<Renderer>();
        fan.AddComponent<Fan>();
        // Saws are tagged cua, the three world-3 saws as well.
        GameObject saw = Tagged("saw", "cua", 4, -2);
        saw.AddComponent<Renderer>();
        saw.AddComponent<Saw>();
        Tagged("Saw1W3", "cua", -2, 3).AddComponent<Saw1W3>();
        Tagged("Saw11W3", "cua", 2, 3).AddComponent<Saw11W3>();
        Tagged("Saw21W3", "cua", 5, 3).AddComponent<Saw21W3>();
        // LineLaze and RayLaze are children at the laser's own spot; Ray is set before Wire so it
        // is kept.
        GameObject laser = Obj("laser", null, 6, -3);
        laser.AddComponent<Renderer>();
        LineLaze lineLaze = Add<LineLaze>("LineLaze", laser, 6, -3);
        lineLaze.Ray = Add<RayLaze>("RayLaze", laser, 6, -3).gameObject;
        Wire(lineLaze);
        // Flame.Sound checks this Renderer's visibility. Hit starts at y 6.67, where the burn
        // marker is parked when no part is inside the flame.
        GameObject flame = Tagged("flame", "Flame", -5, -2);
        flame.AddComponent<Renderer>();
        flame.AddComponent<Flame>().Hit = Obj("Hit", null, -5, 6.67f);
        Tagged("fish", "Untagged", 7, -5, 14).AddComponent<Rigidbody2D>();
        Tagged("fish2", "Untagged", 8, -5, 18).AddComponent<Rigidbody2D>();
        // trap does not fall: its gravity scale is 0.
        Tagged("trap", "trap", 8, 3).AddComponent<Rigidbody2D>().gravityScale = 0;
        Shark shark = Add<Shark>("Shark", null, 12, -5);
        // The shark's body is frozen. sharkBite, tagged shark, is made at the root by Tagged and
        // then moved under it, beside mouth.
        shark.gameObject.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        shark.mouth = Obj("mouth", shark.gameObject, 12.5f, -4.5f);
        Move(shark.gameObject, Tagged("sharkBite", "shark", 12.5f, -4.5f));
        // The ball keeps Tagged's box collider and adds a circle of radius 0.61. truc gets its
        // Animator before Wire(b), so that component is kept.
        GameObject ball = Tagged("ball", "Untagged", -8, 0);
        ball.AddComponent<CircleCollider2D>().radius = 0.61f;
        ball.AddComponent<Rigidbody2D>();
        Ball b = ball.AddComponent<Ball>();
        b.truc = Obj("truc", ball);
        b.truc.AddComponent<Animator>();
        Wire(b);
        GameObject box = Tagged("box", "box", -6, -4);
        box.AddComponent<Rigidbody2D>();
        // Wire fills BoxSound's fields with children under box.
        Wire(box.AddComponent<BoxSound>());
    }
}
