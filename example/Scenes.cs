// The host's part of the Unity player: builds the scenes Main and FightScene in code, as the
// scene files would lay them out, with every public field wired.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using DG.Tweening.Core;
using TomatoPlugin;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds both scenes in code through Build, which Program installs as the engine's scene builder;
/// any name other than Main builds the fight scene. Add&lt;T&gt; adds a component, runs an optional
/// wire callback for references the scene sets by hand and, for types from the game's assembly,
/// calls Fill. Fill reflects over public fields: it creates a child object, component or Sprite for
/// each null reference and grows List fields to the sizes in counts. Make creates those children
/// and goes back through Add, so nested game components are filled as well. MainScene and
/// FightScene then reparent, position and extend the generated objects where the game code expects
/// a particular hierarchy.
/// </summary>
public static class Scenes
{
    /// <summary>How many entries a list field holds, by field name (the code indexes them).</summary>
    static readonly Dictionary<string, int> counts = new Dictionary<string, int>
    {
        ["ci_list_1"] = 2, ["ci_list_2"] = 3, ["ci_list_3"] = 4, ["player_tiList"] = 5, ["AI_tiList"] = 5,
        ["player_xianshi_sydList"] = 3, ["player_tishi_sydList"] = 3, ["AI_xianshi_sydList"] = 3, ["xianshi_sydList"] = 3,
        ["ai_duicuoList"] = 2, ["player_duicuoList"] = 2, ["ti_spriteList"] = 3, ["diaoList"] = 4, ["spr_list"] = 3,
        ["coinLabList"] = 3, ["miaoshu_suc"] = 2, ["miaoshu_fail"] = 2, ["back"] = 2, ["next"] = 1, ["reStart"] = 2,
        ["dwUIList"] = 2, ["quanbudaanList"] = 5, ["vedios"] = 4, ["parentNodes"] = 3, ["duanwei_reward_iconList"] = 2,
    };

    public static void Build(string scene)
    {
        // Any scene name other than Main builds the fight scene.
        if (scene == "Main") MainScene(); else FightScene();
    }

    static GameObject Go(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        // Active is applied after parenting; panels and prefab roots start hidden by passing false
        // here.
        go.SetActive(active);
        return go;
    }

    /// <summary>Adds a component, sets by <paramref name="wire"/> what the scene wires by hand, and fills its
    /// other empty public fields with new child objects (curLine stays unset, as in the scene).</summary>
    static T Add<T>(GameObject go, Action<T> wire = null) where T : Component, new()
    {
        var c = go.AddComponent<T>();
        // wire runs before Fill, so fields it sets are no longer null and Fill leaves them as they
        // are.
        wire?.Invoke(c);
        // Only game types are filled; engine components such as Image or Text keep their fields
        // untouched.
        if (typeof(T).Assembly == typeof(GameMgr).Assembly) Fill(c);
        return c;
    }

    /// <summary>
    /// Looks up the generic Add&lt;T&gt; by reflection and closes it over a runtime type, so
    /// reflected types get the same filling; the type must satisfy Add's Component and new()
    /// constraints or MakeGenericMethod throws.
    /// </summary>
    static Component Add(GameObject go, Type type) => (Component)typeof(Scenes).GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
        .First(m => m.Name == "Add" && m.IsGenericMethod).MakeGenericMethod(type).Invoke(null, new object[] { go, null });

    static T Ui<T>(string name, Transform parent, bool active = true, Action<T> wire = null) where T : Component, new() => Add(Go(name, parent, active), wire);

    static void Fill(Component c)
    {
        foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // Skips fields declared outside the game assembly (such as inherited engine fields),
            // fields marked HideInInspector, and curLine.
            if (f.DeclaringType.Assembly != typeof(GameMgr).Assembly || f.IsDefined(typeof(HideInInspector)) || f.Name == "curLine") continue;
            object v = f.GetValue(c);
            Type t = f.FieldType;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                // An existing list is kept and topped up; entries already present count toward the
                // target size.
                var list = (IList)(v ?? Activator.CreateInstance(t));
                // A list field missing from counts gets n = 0, so it ends up as an empty list.
                counts.TryGetValue(f.Name, out int n);
                // Entries are named by field name plus index, so ci_list_1 gets children
                // ci_list_10 and ci_list_11.
                for (int i = list.Count; i < n; i++) list.Add(Make(t.GetGenericArguments()[0], f.Name + i, c.transform));
                f.SetValue(c, list);
            }
            else if (v == null && (typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject) || t == typeof(Sprite)))
                f.SetValue(c, Make(t, f.Name, c.transform));
        }
    }

    static object Make(Type t, string name, Transform parent)
    {
        // Sprites are plain objects and get no GameObject.
        if (t == typeof(Sprite)) return new Sprite { name = name };
        GameObject go = Go(name, parent);
        if (t == typeof(GameObject)) return go;
        // Transform-typed fields receive the new object's own transform instead of a new
        // component.
        if (typeof(Transform).IsAssignableFrom(t)) return go.transform;
        // Other component types go back through Add, so a game component created here gets its own
        // fields filled.
        return Add(go, t);
    }

    /// <summary>
    /// Sets the world position; FightScene uses this to lay out the balloon slots.
    /// </summary>
    static void Place(Transform t, float x, float y) => t.position = new Vector3(x, y);

    /// <summary>The full-screen blocker and the tip template every scene's UI root holds.</summary>
    static void MaskAndTips(Transform root)
    {
        GameObject mask = Go("Mask", root, false);
        // A 720 by 1280 rectangle centered at (360, 640) covers a screen of that size from the
        // origin.
        Place(mask.transform, 360, 640);
        ((RectTransform)mask.transform).sizeDelta = new Vector2(720, 1280);
        mask.AddComponent<Image>();
        Ui<TiShiTips>("Tips", root, false);
    }

    /// <summary>
    /// An inactive root keeps prefab templates out of the active hierarchy while the game clones
    /// them.
    /// </summary>
    static GameObject Prefabs() => Go("Prefabs", null, false);

    static void MainScene()
    {
        // The managers are created first, before any UI that may refer to them.
        Add<GameMgr>(Go("GameMgr"));
        Add<SDKMgr>(Go("SDKMgr"));
        Add<PlatformControl>(Go("PlatformControl"));
        Transform prefabs = Prefabs().transform;
        Transform canvas = Go("Canvas").transform;

        var main = Ui<MainUI>("MainUI", canvas);
        // roleUI was created by Fill; the bubble template is appended to its list.
        main.roleUI.siKaoPrefabList.Add(QiPao(prefabs));
        var set = Ui<SetUI>("SetUI", canvas, false);
        // Fill only creates the sliders, so their change listeners are wired here.
        set.music.onValueChanged.AddListener(set.OnMusicChange);
        set.sound.onValueChanged.AddListener(set.OnSoundChange);
        Ui<InputName>("InputName", canvas, false);
        RewardIcons(Ui<DuanWeiUI>("DuanWeiUI", canvas, false));
        Ui<ShopUI>("ShopUI", canvas, false, s => s.shopItemPrefab = ShopItem(prefabs));
        // The level item template is made under prefabs inside wire, so Fill does not create a
        // separate one.
        var select = Ui<GuanQiaSelectUI>("GuanQiaSelectUI", canvas, false, s => s.levelItemPrefab = Ui<LevelItemUI>("LevelItem", prefabs).gameObject);
        select.content.gameObject.AddComponent<GridLayoutGroup>();
        Ui<BuyOkUI>("BuyOkUI", canvas, false);
        // The two TiShiUI panels differ only in their content text.
        Ui<TiShiUI>("TiShiUI", canvas, false).content = "通过第{0}关后开放书写模式";
        Ui<TiShiUI>("TiShiUI2", canvas, false).content = "金币或段位不足!";
        Ui<CompareUI>("CompareUI", canvas, false);
        var loading = Ui<Loading>("Loading", canvas);
        loading.loadingInterval = 3;
        Add<Image>(Go("bg", loading.transform));
        Add<Text>(Go("tip", loading.transform)).text = "加载中...";
        MaskAndTips(canvas);
    }

    /// <summary>A role bubble: a text over an image that grows in.</summary>
    static GameObject QiPao(Transform parent)
    {
        GameObject go = Go("QiPao", parent);
        GameObject body = Go("body", go.transform);
        // QiPaoItem sits on the child body, and the scale tween on the same child grows the bubble
        // to full size.
        var item = Add<QiPaoItem>(body);
        item.delay = 1;
        var grow = body.AddComponent<DOTweenAnimation>();
        grow.animationType = DOTweenAnimationType.Scale;
        grow.endValueV3 = Vector3.one;
        return go;
    }

    static GameObject ShopItem(Transform parent)
    {
        var item = Ui<ShopItemUI>("ShopItem", parent);
        GameObject price = Go("price", item.transform);
        // obj1 and obj2 were created by Fill under the item; they are moved under a shared price
        // node.
        item.obj1.transform.parent = price.transform;
        item.obj2.transform.parent = price.transform;
        // Builds obj2/icon/name: an Image with a Text child.
        Add<Text>(Go("name", Add<Image>(Go("icon", item.obj2.transform)).transform));
        return item.gameObject;
    }

    static void RewardIcons(DuanWeiUI ui)
    {
        // Gives each reward icon a root child holding an icon Image and a Text.
        foreach (var icon in ui.duanwei_reward_iconList)
        {
            GameObject root = Go("root", icon.transform);
            Add<Image>(Go("icon", root.transform));
            Add<Text>(Go("Text", root.transform));
        }
    }

    static void FightScene()
    {
        GameObject mgr = Go("FightSceneMgr");
        Transform prefabs = Prefabs().transform;
        Transform ui = Go("FightUIRoot").transform;
        // All fight managers share one object; the balloon template is wired before Fill runs.
        var fight = Add<FightSceneMgr>(mgr, f => f.qiQiuPrefab = QiQiu(prefabs));
        Add<RuleMgr>(mgr);
        Add<AI>(mgr);
        // The line template is placed under the fight UI root, the parent that its clones later
        // share.
        Add<DrawLineMgr>(mgr, d => d.lineTemplate = Line(ui));
        // Fill created both backgrounds under the manager object; they are moved under the UI
        // root.
        fight.shenxue_bg.transform.parent = ui;
        fight.beikao_bg.transform.parent = ui;
        Add<Player>(fight.shenxue_bg);
        // Thirteen slots per list in four columns 160 apart, starting at x = 120 and moving down
        // from y = 1000: slot 5 sits at (280, 840) and slot 12 at (120, 520). Both lists use the
        // same positions.
        for (int i = 0; i < 13; i++)
        {
            Place(fight.parentList_BeiKao.AddSlot(ui, "bk_slot" + i), 120 + 160 * (i % 4), 1000 - 160 * (i / 4));
            Place(fight.parentList_ShenXue.AddSlot(ui, "sx_slot" + i), 120 + 160 * (i % 4), 1000 - 160 * (i / 4));
        }
        Ui<BeiKaoUI>("BeiKaoUI", ui, false);
        // TishiTran is wired to a hidden TiShiTips child before Fill runs; that component's text
        // field is created by Fill.
        var shenxue = Ui<ShenXueUI>("ShenXueUI", fight.shenxue_bg.transform, true, s => s.TishiTran = Ui<TiShiTips>("TishiTran", s.transform, false).transform);
        shenxue.TishiTran.GetComponent<TiShiTips>().text.text = "金币不足!";
        // Moves the two, three and four word Texts of each list under their matching root.
        foreach (var pair in new[] { (shenxue.ci_list_1, shenxue.ci_list_1_root), (shenxue.ci_list_2, shenxue.ci_list_2_root), (shenxue.ci_list_3, shenxue.ci_list_3_root) })
            foreach (Text zi in pair.Item1) zi.transform.parent = pair.Item2.transform;
        foreach (Image icon in new[] { shenxue.player_duanweiIcon, shenxue.AI_duanweiIcon }) Add<Text>(Go("name", icon.transform));
        // Each time and score animation gets a local-move tween on its own object.
        foreach (ItemAnim anim in new[] { shenxue.player_timeAnim, shenxue.AI_timeAnim, shenxue.player_fenshuAnim, shenxue.AI_fenshuAnim })
            anim.gameObject.AddComponent<DOTweenAnimation>().animationType = DOTweenAnimationType.LocalMove;
        var over = Ui<GameOverUI>("GameOverUI", ui, false);
        foreach (var rankUI in over.dwUIList) RewardIcons(rankUI);
        // Each video transform gets an img child.
        foreach (var v in over.vedios) Go("img", v);
        // Each panel holds what its branch of GameOverUI.Refresh fills.
        GameObject[] panels = { over.successObj_beiKao, over.failObj_beikao, over.successObj_shenxue, over.failObj_shenxue };
        foreach (GameObject panel in panels) panel.SetActive(false);
        // Panel order is BeiKao success, BeiKao fail, ShenXue success, ShenXue fail, and video i
        // goes under panel i.
        for (int i = 0; i < 4; i++) over.vedios[i].parent = panels[i].transform;
        for (int i = 0; i < over.coinLabList.Count; i++)
            over.coinLabList[i].transform.parent = Go("coins", Go("reward", panels[i == 0 ? 0 : i + 1].transform).transform).transform;
        over.miaoshu_suc[0].transform.parent = panels[0].transform;
        over.miaoshu_suc[1].transform.parent = panels[2].transform;
        over.miaoshu_fail[0].transform.parent = panels[1].transform;
        over.miaoshu_fail[1].transform.parent = panels[3].transform;
        // The two rank displays belong only to the ShenXue result panels.
        over.dwUIList[0].transform.parent = panels[2].transform;
        over.dwUIList[1].transform.parent = panels[3].transform;
        // doubBut is not in counts, so Fill leaves it empty and the two buttons are added here.
        for (int i = 0; i < 2; i++)
        {
            GameObject but = Go("doubBut" + i, over.transform);
            but.AddComponent<Button>(); but.AddComponent<ButtonScale>(); but.AddComponent<Image>();
            over.doubBut.Add(but);
        }
        foreach (var answer in over.quanbudaanList) Add<Text>(Go("Text", answer.transform));
        Ui<CompareUI>("CompareUI", ui, false);
        MaskAndTips(ui);
        // The guide is created at the top level rather than under a UI root; its root starts
        // hidden and its hand moves under handRoot.
        var guide = Ui<Guide>("Guide", null);
        guide.root.SetActive(false);
        guide.hand.parent = Go("handRoot", guide.transform).transform;
    }

    static Transform AddSlot(this List<Transform> list, Transform parent, string name)
    {
        // Creates the slot, records it in the list and returns it so the caller can position it.
        Transform t = Go(name, parent).transform;
        list.Add(t);
        return t;
    }

    /// <summary>The balloon prefab: its image is the hit box, tagged QiQiu.</summary>
    static GameObject QiQiu(Transform parent)
    {
        GameObject go = Go("QiQiu", parent);
        // The balloon carries the QiQiu tag; its Image is the background and the BoxCollider2D its
        // hit box.
        go.tag = "QiQiu";
        var bg = go.AddComponent<Image>();
        go.AddComponent<BoxCollider2D>();
        var click = Add<ButtonClickScale>(go);
        // bg and btclickScale are wired to the components just added, so Fill does not create
        // duplicates.
        var q = Add<QiQiu>(go, b => { b.bg = bg; b.btclickScale = click; });
        // hightKuang was created by Fill; it gets an Image and starts hidden until the balloon is
        // selected.
        q.btclickScale.hightKuang.AddComponent<Image>();
        q.btclickScale.hightKuang.SetActive(false);
        return go;
    }

    static UIMeshLineItem Line(Transform parent)
    {
        var item = Ui<UIMeshLineItem>("Line", parent, false);
        // With raycastTarget off, the drawn line does not catch pointer events meant for the
        // balloons beneath it.
        Ui<UIMeshLine>("line", item.transform).raycastTarget = false;
        return item;
    }
}
