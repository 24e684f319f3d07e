/*
 * Keeps references to the panels of the scene that is loaded: Init searches under "Canvas" in the
 * main scene, and InitFightScene searches under "FightUIRoot" in the fight scene. Each one must
 * run after its scene is loaded, because GameObject.Find only sees active objects. The last one
 * run sets root, which OpenMask, CloseMask and GetOneTips search for direct children named "Mask"
 * and "Tips". References set by the other init stay as they were, while compareUI is set by both.
 */
using UnityEngine;

/// <summary>
/// 界面管理 每个场景加载后找到本场景的界面
/// </summary>
public class UIMgr : Single<UIMgr>
{
    public MainUI mainUI;
    public SetUI setUI;
    public InputName inputName;
    public DuanWeiUI duanweiUI;
    public ShopUI shopUI;
    public GuanQiaSelectUI guanQiaSelectUI;
    public BuyOkUI buyOkUI;
    public TiShiUI tishiUI;
    public TiShiUI tishiUI2;
    public CompareUI compareUI;

    public BeiKaoUI beikaoUI;
    public ShenXueUI shenxueUI;
    public GameOverUI gameOverUI;
    public Transform _FightUIRoot;

    /// <summary>
    /// 当前场景的遮罩和提示模板
    /// </summary>
    Transform root;

    /// <summary>
    /// 主场景
    /// </summary>
    public void Init()
    {
        root = GameObject.Find("Canvas").transform;
        mainUI = root.GetComponentInChildren<MainUI>(true);
        setUI = root.GetComponentInChildren<SetUI>(true);
        inputName = root.GetComponentInChildren<InputName>(true);
        duanweiUI = root.GetComponentInChildren<DuanWeiUI>(true);
        shopUI = root.GetComponentInChildren<ShopUI>(true);
        guanQiaSelectUI = root.GetComponentInChildren<GuanQiaSelectUI>(true);
        buyOkUI = root.GetComponentInChildren<BuyOkUI>(true);
        // Takes the first two TiShiUI found, including inactive ones, in hierarchy order, so their
        // order under the Canvas decides which becomes tishiUI and which tishiUI2.
        TiShiUI[] tishis = root.GetComponentsInChildren<TiShiUI>(true);
        tishiUI = tishis[0];
        tishiUI2 = tishis[1];
        compareUI = root.GetComponentInChildren<CompareUI>(true);
    }

    /// <summary>
    /// 战斗场景
    /// </summary>
    public void InitFightScene()
    {
        // Sets root and _FightUIRoot together, so later mask and tip calls use the fight scene.
        root = _FightUIRoot = GameObject.Find("FightUIRoot").transform;
        beikaoUI = root.GetComponentInChildren<BeiKaoUI>(true);
        shenxueUI = root.GetComponentInChildren<ShenXueUI>(true);
        gameOverUI = root.GetComponentInChildren<GameOverUI>(true);
        compareUI = root.GetComponentInChildren<CompareUI>(true);
    }

    public void OpenMask()
    {
        root.Find("Mask").gameObject.SetActive(true);
    }

    public void CloseMask()
    {
        root.Find("Mask").gameObject.SetActive(false);
    }

    /// <summary>
    /// 用本场景的模板创建一个提示
    /// </summary>
    public TiShiTips GetOneTips()
    {
        // The clone goes under the template's parent with unit scale and zero local position, so
        // it sits at the parent's centre; the template keeps its own state, and the caller shows
        // the clone with TiShiTips.Open.
        Transform template = root.Find("Tips");
        Transform tips = Object.Instantiate(template.gameObject).transform;
        tips.parent = template.parent;
        tips.localScale = Vector3.one;
        tips.localPosition = Vector3.zero;
        return tips.GetComponent<TiShiTips>();
    }
}
